/*
 * Holds the layout of one row on a generic entity panel as a label name, a field name and a row
 * index. It is marked Serializable and has a parameterless constructor along with the full one.
 */
using System;
namespace SyvaRex.Client.Widgets.Core.Layout
{
    [Serializable]
    public class GenericEntityPanelRowLayout
    {
        private string _LabelName;
        private string _FieldName;
        private int _RowIndex;

        public GenericEntityPanelRowLayout()
        { }

        /// <summary>
        /// Nothing is checked: the names may be null and rowIndex may be any int, including a
        /// negative one.
        /// </summary>
        public GenericEntityPanelRowLayout(string labelName, string fieldName, int rowIndex)
        {
            _LabelName = labelName;
            _FieldName = fieldName;
            _RowIndex = rowIndex;
        }

        public string LabelName
        {
            get { return _LabelName; }
            set { _LabelName = value; }
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        public int RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }
    }
}
