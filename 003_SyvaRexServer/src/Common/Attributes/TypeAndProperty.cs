using System;
using System.Reflection;

namespace SyvaRex.Server.Common.Attributes
{
	/// <summary>
	/// Value key made of a Type and a PropertyInfo. Two instances are equal when both members are
	/// equal by Object.Equals, so it can serve as a dictionary key.
	/// </summary>
	public class TypeAndProperty : IEquatable<TypeAndProperty>
	{
		/// <summary>
		/// Type of Property.
		/// </summary>
		private readonly Type _Type;

		/// <summary>
		/// Information about the Attribute Property.
		/// </summary>
		private readonly PropertyInfo _PropertyInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="TypeAndProperty"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="propertyInfo">The property info.</param>
		public TypeAndProperty (Type type, PropertyInfo propertyInfo)
		{
			_Type = type;
			_PropertyInfo = propertyInfo;
		}

		#region Public Properties

		/// <summary>
		/// Gets the type of Property.
		/// </summary>
		/// <value>Type of Property.</value>
		public Type Type { get { return _Type;} }

		/// <summary>
		/// Gets the information about the Attribute Property.
		/// </summary>
		/// <value>Information about the Attribute Property.</value>
		public PropertyInfo PropertyInfo { get { return _PropertyInfo; } }

		#endregion

		#region Public Methods

		#region IEquatable<TypeAndProperty> Members

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="typeAndProperty">The TypeAndProperty To Compare .</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(TypeAndProperty typeAndProperty)
		{
			// Null is never equal. The static Object.Equals calls below accept null members.
			if (typeAndProperty == null)
				return false;
			// Must compare also values because null == null when reinstantiating the 
			// component form assembly get type return different instances of 
			// component type and LookupQualification attribute
			return Equals(_Type, typeAndProperty._Type) && Equals(_PropertyInfo, typeAndProperty._PropertyInfo);
		}

		#endregion

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// Both members must be non-null here, although Equals allows nulls. Equal members give
			// equal hashes, as Equals requires. Example: type hash 10 and property hash 3 give 10
			// + 29 * 3 = 97. Overflow wraps in the default unchecked context.
			return _Type.GetHashCode() + 29 * _PropertyInfo.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The OBJ To Compare.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(Object obj)
        {
			// Same reference is a quick yes. Otherwise the "as" cast gives null for any other
			// type, and Equals then returns false.
			if (ReferenceEquals(this, obj))
				return true;
			return Equals(obj as TypeAndProperty);
        }

		#endregion
	}
}
