namespace SyvaRex.Server.Data.Core.Components
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a entity id that conforms by four primary keys.
    /// </summary>
    [Serializable]
    [DataContract]
    public class QuadIdComponent : TripleIdComponent, IEquatable<QuadIdComponent>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QuadIdComponent"/> class.
        /// </summary>
        public QuadIdComponent() { }

        /// <summary>
        /// Name of the <see cref="Key4"/> property.
        /// </summary>
        public const string Key4Property = "Key4";

        #endregion

        #region Fields

        /// <summary>
        /// Id key 4.
        /// </summary>
        protected object _Key4;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id key 4.
        /// </summary>
        /// <value>The Id key 4.</value>
        [DataMember]
        public object Key4
        {
            get { return _Key4; }
            set { _Key4 = value; }
        }

        #endregion

        #region IEquatable Members

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="quadIdComponent">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/>
        /// is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(QuadIdComponent quadIdComponent)
        {
            // A null argument, or an obj that is not a QuadIdComponent, ends up here as false.
            if (quadIdComponent == null)
            {
                return false;
            }

            // Keys are compared in order and stop at the first mismatch; null equals null.
            if (!(Equals(_Key1, quadIdComponent._Key1)))
            {
                return false;
            }

            if (!(Equals(_Key2, quadIdComponent._Key2)))
            {
                return false;
            }

            if (!(Equals(_Key3, quadIdComponent._Key3)))
            {
                return false;
            }

            if (!(Equals(_Key4, quadIdComponent._Key4)))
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
            // obj as QuadIdComponent yields null for other types, which the typed Equals rejects.
            if (this == obj) return true;

            return Equals(obj as QuadIdComponent);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Same 29-multiplier scheme as the three-key form, with one more step; it wraps on
            // overflow.
            int result = _Key1 != null ? _Key1.GetHashCode() : 0;
            result = 29 * result + (_Key2 != null ? _Key2.GetHashCode() : 0);
            result = 29 * result + (_Key3 != null ? _Key3.GetHashCode() : 0);
            result = 29 * result + (_Key4 != null ? _Key4.GetHashCode() : 0);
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
            // Comma-joined in key order, e.g. "1,2,3,4".
            return this._Key1 + "," + this._Key2 + "," + this._Key3 + "," + this._Key4;
        }
    }
}
