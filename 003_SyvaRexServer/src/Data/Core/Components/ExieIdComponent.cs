namespace SyvaRex.Server.Data.Core.Components
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a entity id that conforms by six primary keys.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ExieIdComponent : PenteIdComponent, IEquatable<ExieIdComponent>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExieIdComponent"/> class.
        /// </summary>
        public ExieIdComponent() { }

        #endregion

        /// <summary>
        /// Name of the <see cref="Key6"/> property.
        /// </summary>
        public const string Key6Property = "Key6";

        #region Fields

        /// <summary>
        /// Id key 6.
        /// </summary>
        protected object _Key6;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id key 6.
        /// </summary>
        /// <value>The Id key 6.</value>
        [DataMember]
        public object Key6
        {
            get { return _Key6; }
            set { _Key6 = value; }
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
        ///   <c>true</c> if the specified <see cref="System.Object"/>
        /// is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ExieIdComponent idComponent)
        {
            // A null argument, or a failed cast from Equals(object), returns false.
            if (idComponent == null)
            {
                return false;
            }

            // All six keys must match in order; null equals null.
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

            if (!(Equals(_Key6, idComponent._Key6)))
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
        ///   <c>true</c> if the specified <see cref="Object"/>
        /// is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Identity fast path, then the typed comparison.
            if (this == obj) return true;

            return Equals(obj as ExieIdComponent);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Each added key multiplies the running result by 29 before adding; order matters and
            // overflow wraps.
            int result = _Key1 != null ? _Key1.GetHashCode() : 0;
            result = 29 * result + (_Key2 != null ? _Key2.GetHashCode() : 0);
            result = 29 * result + (_Key3 != null ? _Key3.GetHashCode() : 0);
            result = 29 * result + (_Key4 != null ? _Key4.GetHashCode() : 0);
            result = 29 * result + (_Key5 != null ? _Key5.GetHashCode() : 0);
            result = 29 * result + (_Key6 != null ? _Key6.GetHashCode() : 0);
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
            // Comma-joined six keys.
            return this._Key1 + "," + this._Key2 + "," + this._Key3 + "," + this._Key4 + "," + this._Key5 + "," + this._Key6;
        }
    }
}
