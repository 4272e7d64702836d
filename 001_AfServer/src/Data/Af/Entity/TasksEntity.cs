/*
 * Holds one task record (description, completion flag, type, creation time, page number and
 * colour) as a serializable entity. Its attributes give the data layer sort order, lengths,
 * filtering and required flags. The Description, IsCompleted and TaskColor setters raise
 * PropertyChanged. EmptyTask builds a blank task for a given page.
 */
using System;
using System.ComponentModel;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Exceptions;
using Af.Server.Data.Enumerations;
using SyvaRex.Server.Data.Core.Entity;

namespace Af.Server.Data.Af.Entity
{
    [Serializable]
    [Default("Description")]
    [PrimaryKeyType(typeof(int))]
    public class TasksEntity : GenericBaseEntity,INotifyPropertyChanged
    {
        /// <summary>
        /// Name strings passed to NotifyPropertyChanged; each matches its property's name, so
        /// listeners comparing PropertyName see the same text.
        /// </summary>
        public const string TasksEntityName = "TasksEntity";
        public const string DescriptionProperty = "Description";
        public const string IsCompletedProperty = "IsCompleted";
        public const string TaskTypeProperty = "TaskType";
        public const string DateCreatedProperty = "DateCreated";
        public const string PageNumProperty = "PageNum";
        public const string TaskColorProperty = "TaskColor";


        private string _Description;

        private bool _IsCompleted;

        private int _TaskType;

        private DateTime _DateCreated;

        private int _PageNum;

        private int _TaskColor;

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field, so
        /// subscribers are not serialized with the entity and a deserialized copy starts with none.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Sort(1)]
        [Required]
        [FieldLength(500)]
        [FilterableField]
        [Visible]
        public virtual string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // The setter itself rejects null; any non-null string, including an empty one,
                // passes this check.
                if (value == null) throw new BusinessException("DescriptionRequired", "Description must not be null.");
				_Description = value; NotifyPropertyChanged(DescriptionProperty);
            }
        }

        [FilterableField]
        [Sort(2)]
        [FieldLength(2)]
        [Visible]
        [Required]
        public virtual bool IsCompleted
        {
            get
            {
                return _IsCompleted;
            }
            set
            {
				_IsCompleted = value; NotifyPropertyChanged(IsCompletedProperty);
            }
        }

        [Visible]
        [FieldLength(4)]
        [FilterableField]
        [Sort(3)]
        [Required]
        public virtual int TaskType
        {
            get
            {
                return _TaskType;
            }
            // Unlike IsCompleted and TaskColor, this setter raises no PropertyChanged, so bound
            // listeners are not told of changes; DateCreated and PageNum behave the same way.
            set
            {
                _TaskType = value;
            }
        }

        [FilterableField]
        [Required]
        [FieldLength(16)]
        [Visible]
        [Sort(4)]
        public virtual DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                _DateCreated = value;
            }
        }

        [FieldLength(4)]
        [FilterableField]
        [Visible]
        [Sort(5)]
        [Required]
        public virtual int PageNum
        {
            get
            {
                return _PageNum;
            }
            set
            {
                _PageNum = value;
            }
        }

        [Visible]
        [FilterableField]
        [Required]
        [Sort(6)]
        [FieldLength(4)]
        public virtual int TaskColor
        {
            get
            {
                return _TaskColor;
            }
            set
            {
                _TaskColor = value; NotifyPropertyChanged(TaskColorProperty);
            }
        }

		/// <summary>
		/// Returns a new task on the given page, stamped with the local current time, typed as
		/// CommonTask and with TaskColor 0xFFFFFF (16777215).
		/// </summary>
		public static TasksEntity EmptyTask(int pageNumber)
		{
			// The initializer runs the setters in order; no one has subscribed yet, so their
			// notifications reach no handler.
			var task = new TasksEntity(){Description = string.Empty,DateCreated = DateTime.Now,PageNum = pageNumber,TaskColor = 0xFFFFFF,TaskType = (int)AfEnumerations.TaskTypes.CommonTask};
		    return task;
		}
    }
}
