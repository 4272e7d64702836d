/*
 * Stores a Currency in NHibernate as one string column holding its Code. On read, NullSafeGet
 * takes the string under the first column name and resolves it through Currency.GetCurrencyByCode.
 * On write, NullSafeSet writes Code. A database NULL and a null Currency map to each other.
 * IsMutable is false and SetPropertyValue throws, so NHibernate can only replace a Currency whole,
 * never set its Code. Copies for the cache are fresh instances made by DeepCopy.
 */
using System;
using NHibernate;
using NHibernate.Engine;
using NHibernate.UserTypes;
using System.Data.Common;
using NHibernate.Util;
using NHibernate.Type;

namespace SyvaRex.Server.Business.MoneyArchetype
{
    public class CurrencyUserType : ICompositeUserType
    {
        /// <summary>
        /// The property index is ignored because PropertyNames declares a single property, so index
        /// 0 is always Code.
        /// </summary>
        public Object GetPropertyValue(object component, int property)
        {
            Currency mycmp = (Currency)component;
            return mycmp.Code;
        }

        public void SetPropertyValue(object component, int property, object value)
        {
            throw new InvalidOperationException("Currency is an immutable object. SetPropertyValue isn't supported.");
        }
        
        public bool Equals(object x, object y)
        {
            // A reference check comes first, so two nulls count as equal. Only after the null
            // checks does it defer to Currency's own Equals.
            if (x == y)
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            return x.Equals(y);
        }

        public int GetHashCode(object x)
        {
            return x.GetHashCode();
        }

        public object NullSafeGet(DbDataReader dr, string[] names, ISessionImplementor session, object owner)
        {
            if (dr == null)
            {
                return null;
            }

            var code = names[0];
            // NHibernate's string type yields null for a database NULL, which falls through to the
            // null return below.
            var codeObj = NHibernateUtil.String.NullSafeGet(dr, code, session, owner);

            if (codeObj != null)
            {
                var code2 = codeObj.ToString();
                return Currency.GetCurrencyByCode(code2);
            }

            return null;
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, bool[] settable, ISessionImplementor session)
        {
            // A null Currency writes a null parameter, which matches the null handling in
            // NullSafeGet.
            NHibernateUtil.String.NullSafeSet(cmd, value == null ? null : ((Currency)value).Code, index, session);
        }

        public object DeepCopy(object value)
        {
            // A new Currency is built from the Code, so Disassemble and Assemble give the
            // second-level cache an instance separate from the entity's.
            return value == null ? null : new Currency(((Currency)value).Code);
        }

        public object Disassemble(object value, ISessionImplementor session)
        {
            return this.DeepCopy(value);
        }

        public object Assemble(object cached, ISessionImplementor session, object owner)
        {
            return this.DeepCopy(cached);
        }

        public object Replace(object original, object target, ISessionImplementor session, object owner)
        {
            // Returning the original is enough on merge because the value is immutable and needs
            // no copying into the target.
            return original;
        }

        public string[] PropertyNames
        {
            get { return new string[] { "Code"}; }
        }

        public IType[] PropertyTypes
        {
            get { return new IType[] { NHibernateUtil.String }; }
        }

        public Type ReturnedClass
        {
            get { return typeof(Currency); }
        }

        public bool IsMutable
        {
            get { return false; }
        }
    }
}
