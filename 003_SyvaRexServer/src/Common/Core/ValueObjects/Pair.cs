/*
 * Serializable, mutable two-value holder with value equality over both components, so a Pair can
 * be used as a dictionary key as long as it is not changed while stored.
 */
using System;

namespace SyvaRex.Server.Common.Core.ValueObjects
{
    [Serializable]
    public class Pair<F, S>
    {
        private F _First;
        private S _Second;

        public Pair(F first, S second)
        {
            _First = first;
            _Second = second;
        }

        public F First
        {
            get
            {
                return _First;
            }
            set
            {
                _First = value;
            }
        }

        public S Second
        {
            get
            {
                return _Second;
            }
            set
            {
                _Second = value;
            }
        }

        public override bool Equals(object obj)
        {
            // For a class with no overloaded operator, == on these operands compares references.
            if (this == obj)
            {
                return true;
            }
            // The as cast needs the exact same closed generic type, so Pair<int,string> never
            // equals Pair<object,string>.
            Pair<F, S> that = obj as Pair<F, S>;
            if (that == null)
            {
                return false;
            }
            else
            {
                return
                    Equals(_First, that._First) &&
                    Equals(_Second, that._Second);
            }
        }

        /// <summary>
        /// Null components hash as 0; a first component with hash 5 and a second with hash 2 give 5
        /// + 29 * 2 = 63.
        /// </summary>
        public override int GetHashCode()
        {
            return (_First != null ? _First.GetHashCode() : 0) +
                (29 * (_Second != null ? _Second.GetHashCode() : 0));
        }
    }
}
