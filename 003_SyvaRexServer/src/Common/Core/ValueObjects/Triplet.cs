/*
 * Extends Pair with a third value. Two triplets are equal when the object is a Triplet of the same
 * type arguments, the Pair part matches through base.Equals, and the third values match through
 * Object.Equals. The hash adds 29 times the third value's hash to the Pair hash.
 */
using System;
using System.ServiceModel;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Common.Core.ValueObjects
{
    public class Triplet<F, S, T> : Pair<F, S>
    {
        private T _Third;

        public Triplet(F first, S second, T third)
            : base(first, second)
        {
            _Third = third;
        }
        public T Third
        {
            get { return _Third; }
            set { _Third = value; }
        }

        /// <summary>
        /// Test if  value  are sames
        /// </summary>
        /// <returns>
        /// True if it's same else false
        /// </returns>

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            // An `is` test is used rather than an exact type test, so an instance of a subclass
            // also passes here.
            if (!(obj is Triplet<F, S, T>))
            {
                return false;
            }
            if (!base.Equals(obj))
            {
                return false;
            }

            Triplet<F, S, T> d = (Triplet<F, S, T>)obj;

            return Object.Equals(_Third, d._Third);
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            // A null third adds 0. For example, a base hash of 10 and a third hash of 3 give 10 +
            // 29·3 = 97. Overflow wraps in the default unchecked context.
            hash = hash + 29 * (_Third != null ? _Third.GetHashCode() : 0);
            return hash;
        }
    }
}
