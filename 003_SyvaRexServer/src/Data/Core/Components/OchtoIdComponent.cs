namespace SyvaRex.Server.Data.Core.Components
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a entity id that conforms by eigth primary keys.
    /// </summary>
    [Serializable]
    [DataContract]
    public class OchtoIdComponent : EftaIdComponent, IEquatable<OchtoIdComponent>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OchtoIdComponent"/> class.
        /// </summary>
        public OchtoIdComponent() { }

        /// <summary>
        /// Name of the <see cref="Key8"/> property.
        /// </summary>
        public const string Key8Property = "Key8";

        #endregion

        #region Fields

        /// <summary>
        /// Id key 8.
        /// </summary>
        protected object _Key8;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id key 8.
        /// </summary>
        /// <value>The Id key 8.</value>
        [DataMember]
        public object Key8
        {
            get { return _Key8; }
            set { _Key8 = value; }
        }

        #endregion

        #region IEquatable Members

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="idComponent">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/>
        /// is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(OchtoIdComponent idComponent)
        {
            // A null argument or a failed cast yields false.
            if (idComponent == null)
            {
                return false;
            }

            // All eight keys must match pairwise; two null keys count as equal.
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

            if (!(Equals(_Key8, idComponent._Key8)))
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

            return Equals(obj as OchtoIdComponent);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The 29-multiplier chain runs over eight keys in order; overflow wraps.
            int result = _Key1 != null ? _Key1.GetHashCode() : 0;
            result = 29 * result + (_Key2 != null ? _Key2.GetHashCode() : 0);
            result = 29 * result + (_Key3 != null ? _Key3.GetHashCode() : 0);
            result = 29 * result + (_Key4 != null ? _Key4.GetHashCode() : 0);
            result = 29 * result + (_Key5 != null ? _Key5.GetHashCode() : 0);
            result = 29 * result + (_Key6 != null ? _Key6.GetHashCode() : 0);
            result = 29 * result + (_Key7 != null ? _Key7.GetHashCode() : 0);
            result = 29 * result + (_Key8 != null ? _Key8.GetHashCode() : 0);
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
            // Comma-joined eight keys.
            return _Key1 + "," + _Key2 + "," + _Key3 + "," + _Key4 + "," + _Key5 + "," + _Key6 + "," + _Key7 + "," +
                   _Key8;
        }
    }
}
