namespace SyvaRex.Server.Data.Core.Components
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a entity id that conforms by five primary keys.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PenteIdComponent : QuadIdComponent, IEquatable<PenteIdComponent>
    {
        /// <summary>
        /// Composite id of five keys; all keys start null.
        /// </summary>
        public PenteIdComponent() { }

        /// <summary>
        /// Name of the <see cref="Key5"/> property.
        /// </summary>
        public const string Key5Property = "Key5";

        #region Fields

        /// <summary>
        /// Id key 5.
        /// </summary>
        protected object _Key5;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id key 5.
        /// </summary>
        /// <value>The Id key 5.</value>
        [DataMember]
        public object Key5
        {
            get { return _Key5; }
            set { _Key5 = value; }
        }

        #endregion

        #region IEquatable Members

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="idComponent">
        /// The <see cref="System.Object"/> to compare with this instance.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the specified idComponent is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(PenteIdComponent idComponent)
        {
            // A null argument, or obj cast failing, returns false.
            if (idComponent == null)
            {
                return false;
            }

            // All five keys must match pairwise; two null keys count as equal.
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

            if (!(Equals(_Key4, idComponent._Key4)))
            {
                return false;
            }

            if (!(Equals(_Key5, idComponent._Key5)))
            {
                return false;
            }

            return true;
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
            // The same instance short-circuits; otherwise this defers to the typed comparison.
            if (this == obj) return true;

            return Equals(obj as PenteIdComponent);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Extends the 29-multiplier chain to the fifth key; arithmetic is unchecked and wraps.
            int result = _Key1 != null ? _Key1.GetHashCode() : 0;
            result = 29 * result + (_Key2 != null ? _Key2.GetHashCode() : 0);
            result = 29 * result + (_Key3 != null ? _Key3.GetHashCode() : 0);
            result = 29 * result + (_Key4 != null ? _Key4.GetHashCode() : 0);
            result = 29 * result + (_Key5 != null ? _Key5.GetHashCode() : 0);
            return result;
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Comma-joined five keys, e.g. "1,2,3,4,5".
            return this._Key1 + "," + this._Key2 + "," + this._Key3 + "," + this._Key4 + "," + this._Key5;
        }
    }
}
