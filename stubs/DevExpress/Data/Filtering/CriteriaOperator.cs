// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Filter criteria are small predicate objects over row values; the grid views use
// them for the auto-filter row and show their text in the filter panel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// A filter condition over the values of a row, read through a function from field name to
    /// value.
    /// </summary>
    public abstract partial class CriteriaOperator
    {
        public abstract bool Fit(Func<string, object> getValue);

        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands)
        {
            List<CriteriaOperator> list = new List<CriteriaOperator>();
            foreach (CriteriaOperator operand in operands)
            {
                if (!ReferenceEquals(operand, null))
                    list.Add(operand);
            }
            if (list.Count == 0)
                return null;
            if (list.Count == 1)
                return list[0];
            return new GroupOperator(GroupOperatorType.And, list);
        }

        public static string ToString(CriteriaOperator criteria)
        {
            return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString();
        }

        internal static string Quote(object value)
        {
            if (value == null)
                return "null";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is DateTime)
                return "#" + ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "#";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public enum BinaryOperatorType
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual
    }

    /// <summary>
    /// Compares a field with a value.
    /// </summary>
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
        {
            PropertyName = propertyName;
            Value = value;
            OperatorType = type;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public BinaryOperatorType OperatorType { get; private set; }

        public override bool Fit(Func<string, object> getValue)
        {
            object left = getValue(PropertyName);
            if (left is DBNull)
                left = null;
            int comparison = Compare(left, Value);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: return comparison == 0;
                case BinaryOperatorType.NotEqual: return comparison != 0;
                case BinaryOperatorType.Greater: return comparison > 0;
                case BinaryOperatorType.Less: return comparison < 0;
                case BinaryOperatorType.GreaterOrEqual: return comparison >= 0;
                default: return comparison <= 0;
            }
        }

        private static int Compare(object left, object right)
        {
            if (left == null && right == null) return 0;
            if (left == null) return -1;
            if (right == null) return 1;
            if (left.GetType() != right.GetType())
            {
                try
                {
                    right = Convert.ChangeType(right, left.GetType(), CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    return string.Compare(left.ToString(), right.ToString(), StringComparison.CurrentCultureIgnoreCase);
                }
            }
            IComparable comparable = left as IComparable;
            if (comparable != null)
                return comparable.CompareTo(right);
            return left.Equals(right) ? 0 : 1;
        }

        public override string ToString()
        {
            string op;
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: op = "="; break;
                case BinaryOperatorType.NotEqual: op = "<>"; break;
                case BinaryOperatorType.Greater: op = ">"; break;
                case BinaryOperatorType.Less: op = "<"; break;
                case BinaryOperatorType.GreaterOrEqual: op = ">="; break;
                default: op = "<="; break;
            }
            return "[" + PropertyName + "] " + op + " " + Quote(Value);
        }
    }

    public enum FunctionOperatorType
    {
        StartsWith,
        Contains,
        EndsWith,
        IsNullOrEmpty
    }

    /// <summary>
    /// A text test on a field: starts with, contains, ends with (case-insensitive), or is empty.
    /// The text compared is the display text the getter gives.
    /// </summary>
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, string propertyName, string text)
        {
            OperatorType = type;
            PropertyName = propertyName;
            Text = text ?? string.Empty;
        }

        public FunctionOperatorType OperatorType { get; private set; }
        public string PropertyName { get; private set; }
        public string Text { get; private set; }

        public override bool Fit(Func<string, object> getValue)
        {
            object value = getValue(PropertyName);
            string text = value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
            switch (OperatorType)
            {
                case FunctionOperatorType.StartsWith:
                    return text.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith:
                    return text.EndsWith(Text, StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.Contains:
                    return text.IndexOf(Text, StringComparison.CurrentCultureIgnoreCase) >= 0;
                default:
                    return text.Length == 0;
            }
        }

        public override string ToString()
        {
            if (OperatorType == FunctionOperatorType.IsNullOrEmpty)
                return "IsNullOrEmpty([" + PropertyName + "])";
            return OperatorType + "([" + PropertyName + "], " + Quote(Text) + ")";
        }
    }

    public enum GroupOperatorType
    {
        And,
        Or
    }

    /// <summary>
    /// Several conditions joined with And or Or.
    /// </summary>
    public class GroupOperator : CriteriaOperator
    {
        private readonly List<CriteriaOperator> _Operands;

        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            _Operands = new List<CriteriaOperator>(operands);
        }

        public GroupOperatorType OperatorType { get; private set; }

        public IList<CriteriaOperator> Operands { get { return _Operands; } }

        public override bool Fit(Func<string, object> getValue)
        {
            foreach (CriteriaOperator operand in _Operands)
            {
                bool fit = operand.Fit(getValue);
                if (OperatorType == GroupOperatorType.And && !fit)
                    return false;
                if (OperatorType == GroupOperatorType.Or && fit)
                    return true;
            }
            return OperatorType == GroupOperatorType.And;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            string separator = OperatorType == GroupOperatorType.And ? " And " : " Or ";
            foreach (CriteriaOperator operand in _Operands)
            {
                if (text.Length > 0)
                    text.Append(separator);
                bool nested = operand is GroupOperator;
                text.Append(nested ? "(" + operand + ")" : operand.ToString());
            }
            return text.ToString();
        }
    }
}
