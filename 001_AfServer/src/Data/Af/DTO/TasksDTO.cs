/*
 * Carries one task's description, completion flag, type, creation date, page number and colour as
 * a serializable data object. Its RootEntityType attribute ties it to TasksEntity. Each property
 * stores its value in a private backing field that the constructor fills. Each property's
 * RootPropertyName attribute reuses one of the name constants declared here.
 */
using System;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using Af.Server.Data.Af.Entity;

namespace Af.Server.Data.Af.DTO
{
    [Serializable]
    [RootEntityType(typeof(TasksEntity))]
    public class TasksDTO : GenericBaseDTO
    {
        public const string TasksDTOName = "TasksDTO";
        public const string DataKeyNames = "";
        
        /// <summary>
        /// Every property's RootPropertyName attribute takes one of these constants rather than a
        /// literal, so renaming a property means changing its constant too.
        /// </summary>
        public const string DescriptionPropertyName = "Description";
        public const string IsCompletedPropertyName = "IsCompleted";
        public const string TaskTypePropertyName = "TaskType";
        public const string DateCreatedPropertyName = "DateCreated";
        public const string PageNumPropertyName = "PageNum";
        public const string TaskColorPropertyName = "TaskColor";
        
        private string _Description;
        private bool _IsCompleted;
        private int _TaskType;
        private DateTime _DateCreated;
        private int _PageNum;
        private int _TaskColor;
       
        /// <summary>
        /// Id is not declared here and comes from GenericBaseDTO. The other six arguments go
        /// straight into the backing fields, bypassing the virtual setters.
        /// </summary>
        public TasksDTO(int id, string description, bool isCompleted, int taskType, DateTime dateCreated, int pageNum, int taskColor)
        {
            Id = id;
            _Description = description;
            _IsCompleted = isCompleted;
            _TaskType = taskType;
            _DateCreated = dateCreated;
            _PageNum = pageNum;
            _TaskColor = taskColor;
        }

        /// <summary>
        /// The Sort values run from 1 to 6 in declaration order, so inserting a property means
        /// renumbering the ones after it.
        /// </summary>
        [Visible, Sort(1)]
        [RootPropertyName(DescriptionPropertyName)]
        public virtual string Description
        {
            get { return _Description; }
            set { _Description = value; }

        }

        [Visible, Sort(2)]
        [RootPropertyName(IsCompletedPropertyName)]
        public virtual bool IsCompleted
        {
            get { return _IsCompleted; }
            set { _IsCompleted = value; }

        }

        [Visible, Sort(3)]
        [RootPropertyName(TaskTypePropertyName)]
        public virtual int TaskType
        {
            get { return _TaskType; }
            set { _TaskType = value; }

        }

        [Visible, Sort(4)]
        [RootPropertyName(DateCreatedPropertyName)]
        public virtual DateTime DateCreated
        {
            get { return _DateCreated; }
            set { _DateCreated = value; }
        }

        [Visible, Sort(5)]
        [RootPropertyName(PageNumPropertyName)]
        public virtual int PageNum
        {
            get { return _PageNum; }
            set { _PageNum = value; }
        }

        [Visible, Sort(6)]
        [RootPropertyName(TaskColorPropertyName)]
        public virtual int TaskColor
        {
            get { return _TaskColor; }
            set { _TaskColor = value; }
        }
    }
}
