namespace SyvaRex.Server.Data.Core.Components
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a entity id that conforms by two primary keys.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PairIdComponent
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PairIdComponent"/> class.
        /// </summary>
        public PairIdComponent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PairIdComponent"/> class.
        /// </summary>
        /// <param name="key1">The key1.</param>
        /// <param name="key2">The key2.</param>
        public PairIdComponent(object key1, object key2)
        {
            _Key1 = key1;
            _Key2 = key2;
        }

        #endregion

        #region Constants

        /// <summary>
        /// Name of the <see cref="Key1"/> property.
        /// </summary>
        public const string Key1Property = "Key1";

        /// <summary>
        /// Name of the <see cref="Key2"/> property.
        /// </summary>
        public const string Key2Property = "Key2";

        #endregion

        #region Fields

        /// <summary>
        /// Id key 1.
        /// </summary>
        protected object _Key1;

        /// <summary>
        /// Id key 2.
        /// </summary>
        protected object _Key2;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id key 1.
        /// </summary>
        /// <value>The Id key 1.</value>
        [DataMember]
        public virtual object Key1
        {
            get { return _Key1; }
            set { _Key1 = value; }
        }

        /// <summary>
        /// Gets or sets the Id key 2.
        /// </summary>
        /// <value>The Id key 2.</value>
        [DataMember]
        public virtual object Key2
        {
            get { return _Key2; }
            set { _Key2 = value; }
        }

        #endregion

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // XOR is order-insensitive, so (1,2) and (2,1) hash the same; Equals still tells them
            // apart.
            return (_Key1 == null ? 0 : _Key1.GetHashCode()) ^ (_Key2 == null ? 0 : _Key2.GetHashCode());
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Reference comparison via the object-typed operator, a fast path for the same
            // instance.
            if (this == obj) return true;

            // Any derived component is accepted as obj, so a pair can equal a longer key whose
            // first two keys match.
            var idComponent = obj as PairIdComponent;

            if (idComponent == null)
            {
                return false;
            }

            // Object.Equals treats two nulls as equal.
            if (!(Equals(_Key1, idComponent._Key1)))
            {
                return false;
            }

            if (!(Equals(_Key2, idComponent._Key2)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Comma-joined keys, e.g. 1 and 2 give "1,2"; a null key shows as empty text.
            return _Key1 + "," + _Key2;
        }
    }
}
