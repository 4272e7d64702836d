namespace SyvaRex.Server.Data.Core.Components
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a entity id that conforms by seven primary keys.
    /// </summary>
    [Serializable]
    [DataContract]
    public class EftaIdComponent : ExieIdComponent, IEquatable<EftaIdComponent>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EftaIdComponent"/> class.
        /// </summary>
        public EftaIdComponent() { }

        /// <summary>
        /// Name of the <see cref="Key7"/> property.
        /// </summary>
        public const string Key7Property = "Key7";

        #endregion

        #region Fields

        /// <summary>
        /// Id key 7.
        /// </summary>
        protected object _Key7;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id key 7.
        /// </summary>
        /// <value>The Id key 7.</value>
        [DataMember]
        public object Key7
        {
            get { return _Key7; }
            set { _Key7 = value; }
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
        public bool Equals(EftaIdComponent idComponent)
        {
            // A null argument or a failed cast yields false.
            if (idComponent == null)
            {
                return false;
            }

            // Seven keys are compared pairwise in order; the first mismatch returns false.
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

            if (!(Equals(_Key7, idComponent._Key7)))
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

            return Equals(obj as EftaIdComponent);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The 29-multiplier chain runs over all seven keys in order, in unchecked int
            // arithmetic.
            int result = _Key1 != null ? _Key1.GetHashCode() : 0;
            result = 29 * result + (_Key2 != null ? _Key2.GetHashCode() : 0);
            result = 29 * result + (_Key3 != null ? _Key3.GetHashCode() : 0);
            result = 29 * result + (_Key4 != null ? _Key4.GetHashCode() : 0);
            result = 29 * result + (_Key5 != null ? _Key5.GetHashCode() : 0);
            result = 29 * result + (_Key6 != null ? _Key6.GetHashCode() : 0);
            result = 29 * result + (_Key7 != null ? _Key7.GetHashCode() : 0);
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
            // Comma-joined seven keys.
            return this._Key1 + "," + this._Key2 + "," + this._Key3 + "," + this._Key4 + "," + this._Key5 + "," +
                   this._Key6 + "," + this._Key7;
        }
    }
}
