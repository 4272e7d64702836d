// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Reads filter text such as "[Town] = 'Oslo' And StartsWith([Name], 'A')" into
// the criteria objects the grid views filter their rows with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public abstract partial class CriteriaOperator
    {
        /// <summary>
        /// Reads filter text: [Field] compared with =, &lt;&gt;, &lt;, &gt;, &lt;=, &gt;=, Like, Is Null;
        /// StartsWith / Contains / EndsWith / IsNullOrEmpty; And, Or, Not and parentheses. Values are
        /// 'text', numbers, #yyyy-MM-dd#, True, False and null. Empty text gives null.
        /// </summary>
        public static CriteriaOperator Parse(string criteria)
        {
            if (string.IsNullOrEmpty(criteria) || criteria.Trim().Length == 0)
                return null;
            CriteriaParser parser = new CriteriaParser(criteria);
            CriteriaOperator result = parser.ParseOr();
            parser.ExpectEnd();
            return result;
        }
    }

    /// <summary>
    /// Negates a condition.
    /// </summary>
    public class NotOperator : CriteriaOperator
    {
        public NotOperator(CriteriaOperator operand)
        {
            Operand = operand;
        }

        public CriteriaOperator Operand { get; private set; }

        public override bool Fit(Func<string, object> getValue)
        {
            return !Operand.Fit(getValue);
        }

        public override string ToString()
        {
            return "Not (" + Operand + ")";
        }
    }

    /// <summary>
    /// Tests a field for null (or, negated, for a value).
    /// </summary>
    public class NullOperator : CriteriaOperator
    {
        public NullOperator(string propertyName, bool isNotNull)
        {
            PropertyName = propertyName;
            IsNotNull = isNotNull;
        }

        public string PropertyName { get; private set; }
        public bool IsNotNull { get; private set; }

        public override bool Fit(Func<string, object> getValue)
        {
            object value = getValue(PropertyName);
            bool isNull = value == null || value is DBNull;
            return IsNotNull ? !isNull : isNull;
        }

        public override string ToString()
        {
            return "[" + PropertyName + "] Is " + (IsNotNull ? "Not " : string.Empty) + "Null";
        }
    }

    /// <summary>
    /// A Like pattern test: % stands for any text, _ for one character (case-insensitive).
    /// </summary>
    public class LikeOperator : CriteriaOperator
    {
        private readonly Regex _Regex;

        public LikeOperator(string propertyName, string pattern)
        {
            PropertyName = propertyName;
            Pattern = pattern ?? string.Empty;
            StringBuilder regex = new StringBuilder("^");
            foreach (char c in Pattern)
            {
                if (c == '%')
                    regex.Append(".*");
                else if (c == '_')
                    regex.Append('.');
                else
                    regex.Append(Regex.Escape(c.ToString()));
            }
            regex.Append('$');
            _Regex = new Regex(regex.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        public string PropertyName { get; private set; }
        public string Pattern { get; private set; }

        public override bool Fit(Func<string, object> getValue)
        {
            object value = getValue(PropertyName);
            return value != null && !(value is DBNull) && _Regex.IsMatch(Convert.ToString(value, CultureInfo.CurrentCulture));
        }

        public override string ToString()
        {
            return "[" + PropertyName + "] Like " + Quote(Pattern);
        }
    }

    /// <summary>
    /// Reads filter text by recursive descent.
    /// </summary>
    internal class CriteriaParser
    {
        private readonly string _Text;
        private int _Position;

        public CriteriaParser(string text)
        {
            _Text = text;
        }

        private Exception Error(string message)
        {
            return new FormatException(message + " at position " + _Position + " of the filter '" + _Text + "'.");
        }

        private void SkipSpaces()
        {
            while (_Position < _Text.Length && char.IsWhiteSpace(_Text[_Position]))
                _Position++;
        }

        private bool TryKeyword(string keyword)
        {
            SkipSpaces();
            if (string.Compare(_Text, _Position, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int end = _Position + keyword.Length;
            if (char.IsLetter(keyword[keyword.Length - 1]) && end < _Text.Length && (char.IsLetterOrDigit(_Text[end]) || _Text[end] == '_'))
                return false;
            _Position = end;
            return true;
        }

        private void Expect(string symbol)
        {
            if (!TryKeyword(symbol))
                throw Error("'" + symbol + "' expected");
        }

        public void ExpectEnd()
        {
            SkipSpaces();
            if (_Position < _Text.Length)
                throw Error("Unexpected text");
        }

        public CriteriaOperator ParseOr()
        {
            List<CriteriaOperator> operands = new List<CriteriaOperator> { ParseAnd() };
            while (TryKeyword("Or") || TryKeyword("||"))
                operands.Add(ParseAnd());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands);
        }

        private CriteriaOperator ParseAnd()
        {
            List<CriteriaOperator> operands = new List<CriteriaOperator> { ParseNot() };
            while (TryKeyword("And") || TryKeyword("&&"))
                operands.Add(ParseNot());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands);
        }

        private CriteriaOperator ParseNot()
        {
            if (TryKeyword("Not") || TryKeyword("!"))
                return new NotOperator(ParseNot());
            return ParsePrimary();
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipSpaces();
            if (TryKeyword("("))
            {
                CriteriaOperator inner = ParseOr();
                Expect(")");
                return inner;
            }
            foreach (string name in new[] { "StartsWith", "Contains", "EndsWith", "IsNullOrEmpty" })
            {
                if (!TryKeyword(name))
                    continue;
                Expect("(");
                string field = ParseField();
                string argument = string.Empty;
                if (name != "IsNullOrEmpty")
                {
                    Expect(",");
                    argument = Convert.ToString(ParseValue(), CultureInfo.InvariantCulture);
                }
                Expect(")");
                FunctionOperatorType type = (FunctionOperatorType)Enum.Parse(typeof(FunctionOperatorType), name);
                return new FunctionOperator(type, field, argument);
            }
            string property = ParseField();
            if (TryKeyword("Is"))
            {
                bool not = TryKeyword("Not");
                Expect("Null");
                return new NullOperator(property, not);
            }
            if (TryKeyword("Like"))
                return new LikeOperator(property, Convert.ToString(ParseValue(), CultureInfo.InvariantCulture));
            BinaryOperatorType op;
            if (TryKeyword("<>") || TryKeyword("!="))
                op = BinaryOperatorType.NotEqual;
            else if (TryKeyword("<="))
                op = BinaryOperatorType.LessOrEqual;
            else if (TryKeyword(">="))
                op = BinaryOperatorType.GreaterOrEqual;
            else if (TryKeyword("=="))
                op = BinaryOperatorType.Equal;
            else if (TryKeyword("="))
                op = BinaryOperatorType.Equal;
            else if (TryKeyword("<"))
                op = BinaryOperatorType.Less;
            else if (TryKeyword(">"))
                op = BinaryOperatorType.Greater;
            else
                throw Error("An operator expected");
            object value = ParseValue();
            if (value == null && (op == BinaryOperatorType.Equal || op == BinaryOperatorType.NotEqual))
                return new NullOperator(property, op == BinaryOperatorType.NotEqual);
            return new BinaryOperator(property, value, op);
        }

        private string ParseField()
        {
            SkipSpaces();
            if (_Position >= _Text.Length || _Text[_Position] != '[')
                throw Error("A field name in [brackets] expected");
            int end = _Text.IndexOf(']', _Position);
            if (end < 0)
                throw Error("']' expected");
            string field = _Text.Substring(_Position + 1, end - _Position - 1);
            _Position = end + 1;
            return field;
        }

        private object ParseValue()
        {
            SkipSpaces();
            if (_Position >= _Text.Length)
                throw Error("A value expected");
            char c = _Text[_Position];
            if (c == '\'')
            {
                StringBuilder text = new StringBuilder();
                _Position++;
                while (true)
                {
                    if (_Position >= _Text.Length)
                        throw Error("Unclosed text");
                    char next = _Text[_Position++];
                    if (next == '\'')
                    {
                        if (_Position < _Text.Length && _Text[_Position] == '\'')
                        {
                            text.Append('\'');
                            _Position++;
                            continue;
                        }
                        break;
                    }
                    text.Append(next);
                }
                return text.ToString();
            }
            if (c == '#')
            {
                int end = _Text.IndexOf('#', _Position + 1);
                if (end < 0)
                    throw Error("'#' expected");
                string date = _Text.Substring(_Position + 1, end - _Position - 1);
                _Position = end + 1;
                return DateTime.Parse(date, CultureInfo.InvariantCulture);
            }
            if (TryKeyword("True"))
                return true;
            if (TryKeyword("False"))
                return false;
            if (TryKeyword("null") || TryKeyword("?"))
                return null;
            int start = _Position;
            while (_Position < _Text.Length && (char.IsDigit(_Text[_Position]) || _Text[_Position] == '.' || _Text[_Position] == '-'
                || _Text[_Position] == 'm' || _Text[_Position] == 'M' || _Text[_Position] == 'L'))
                _Position++;
            string number = _Text.Substring(start, _Position - start).TrimEnd('m', 'M', 'L');
            if (number.Length == 0)
                throw Error("A value expected");
            if (number.Contains("."))
                return decimal.Parse(number, NumberStyles.Number, CultureInfo.InvariantCulture);
            long integer = long.Parse(number, NumberStyles.Integer, CultureInfo.InvariantCulture);
            if (integer >= int.MinValue && integer <= int.MaxValue)
                return (int)integer;
            return integer;
        }
    }
}
