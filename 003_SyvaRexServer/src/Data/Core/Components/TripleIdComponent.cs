namespace SyvaRex.Server.Data.Core.Components
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a entity id that conforms by three primary keys.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TripleIdComponent : PairIdComponent
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="TripleIdComponent"/> class.
        /// </summary>
        public TripleIdComponent() { }

        #endregion

        /// <summary>
        /// Name of the <see cref="Key3"/> property.
        /// </summary>
        public const string Key3Property = "Key3";

        #region Fields

        /// <summary>
        /// Id key 3.
        /// </summary>
        protected object _Key3;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id key 3.
        /// </summary>
        /// <value>The Id key 3.</value>
        [DataMember]
        public virtual object Key3
        {
            get { return _Key3; }
            set { _Key3 = value; }
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object"/>
        ///    is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;

            // Derived types pass this cast too, so only the first three keys are compared.
            var idComponent = obj as TripleIdComponent;

            if (idComponent == null)
            {
                return false;
            }

            if (!(Equals(_Key1, idComponent._Key1)))
            {
                return false;
            }

            if (!(Equals(_Key2, idComponent._Key2)))
            {
                return false;
            }

            if (!(Equals(_Key3, idComponent._Key3)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Polynomial hash with multiplier 29 runs in unchecked int arithmetic, so overflow
            // wraps. Unlike XOR it depends on key order: keys hashing to 1,2,3 give (1*29+2)*29+3
            // = 902.
            int result = _Key1 != null ? _Key1.GetHashCode() : 0;
            result = 29 * result + (_Key2 != null ? _Key2.GetHashCode() : 0);
            result = 29 * result + (_Key3 != null ? _Key3.GetHashCode() : 0);
            return result;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Comma-joined in key order, e.g. "1,2,3".
            return this._Key1 + "," + this._Key2 + "," + this._Key3;
        }
    }
}
