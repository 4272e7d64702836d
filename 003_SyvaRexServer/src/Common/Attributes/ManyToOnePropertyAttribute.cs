/*
 * Marks a property as a many-to-one reference and carries the related property name, an optional
 * editable type with its root property name, and a flag for list-shaped parents. Both static
 * helpers run the same test: a one-to-many child is being edited, the attribute is found on the
 * property, and the parent entity's type equals the property's type or derives from it. When the
 * test passes, the field is hidden and instead filled with that parent.
 */
using System;
using System.Reflection;

namespace SyvaRex.Server.Common.Attributes
{
	/// <summary>
	/// ManyToOnePropertyAttribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,Inherited=true,AllowMultiple=false)]
	public class ManyToOnePropertyAttribute : ASimpleCustomAttribute 
	{
		private string _PropertyName;
		private readonly Type _EditableType;
		private readonly string _EditableRootManyTonePropertyName;
		private readonly bool _RefersToListDataStructure;

		public ManyToOnePropertyAttribute(string propertyName) 
			: base(propertyName) 
		{
			_PropertyName = propertyName;
		}

		/// <summary>
		/// Only this constructor sets EditableType and EditableRootManyTonePropertyName; the other
		/// two constructors leave them null.
		/// </summary>
		public ManyToOnePropertyAttribute(string propertyName,
			Type editableType, 
			string editableRootManyTonePropertyName) : base(propertyName) 
		{
			_EditableType = editableType;
			_EditableRootManyTonePropertyName = editableRootManyTonePropertyName;
			_PropertyName = propertyName;
		}



		/// <summary>
		/// Chains to the one-argument constructor so _PropertyName is set before the flag;
		/// GetParentProperty picks the property whose attribute was built with this flag set to
		/// true.
		/// </summary>
		public ManyToOnePropertyAttribute(string propertyName, bool refersToListDataStructure) 
			: this(propertyName) 		
		{
			_RefersToListDataStructure = refersToListDataStructure;
		}

		
		
		public bool RefersToListDataStructure 
		{
			get
			{
				return _RefersToListDataStructure;
			}
		} // end of RefersToListDataStructure

		public string PropertyName
		{
			get { return _PropertyName; }
			// Settable because FindDtoProperties overwrites it with the DTO property name before
			// grouping the attribute.
			set { _PropertyName = value; }
		}
		public Type EditableType
		{
			get { return _EditableType; }
		}

		public string EditableRootManyTonePropertyName
		{
			get { return _EditableRootManyTonePropertyName;}
		}

		/// <summary>
		/// Returns false only when every part of the test holds; otherwise the field stays visible.
		/// An interface-typed property never matches, since IsSubclassOf does not consider
		/// interfaces.
		/// </summary>
		public static bool IsManyToOneEditFieldVisible(Type entityType, PropertyInfo property, object parentEntity,
		                                               bool isEditOneToManyChild)
		{
			ManyToOnePropertyAttribute myAttribute = 
				(ManyToOnePropertyAttribute) AttributeManager.Instance().GetAttributeByPropertyName(entityType, property.Name, typeof (ManyToOnePropertyAttribute));
				if( isEditOneToManyChild && myAttribute != null && parentEntity != null)
				{
					if( parentEntity.GetType().Equals(property.PropertyType)
						|| parentEntity.GetType().IsSubclassOf(property.PropertyType))
					{
						return false;
					}
				}
			return true;
		}

		/// <summary>
		/// Looks the attribute up on the entity's runtime type. Returns false after assigning
		/// parentEntity to the property through reflection; true means the property was left
		/// untouched.
		/// </summary>
		public static bool ManyToOneEditFieldSetValue(ref SyvaRex.Server.Data.Core.Entity.IGenericBaseEntity entity, PropertyInfo property, object parentEntity, bool isEditOneToManyChild)
		{
			ManyToOnePropertyAttribute myAttribute =
				(ManyToOnePropertyAttribute)AttributeManager.Instance().GetAttributeByPropertyName(entity.GetType(), property.Name, typeof(ManyToOnePropertyAttribute));
			if (isEditOneToManyChild && myAttribute != null && parentEntity != null)
			{
				if (parentEntity.GetType().Equals(property.PropertyType)
					|| parentEntity.GetType().IsSubclassOf(property.PropertyType))
				{
					property.SetValue(entity, parentEntity, null);
					return false;
				}
			}
			return true;
		}

	} // end of ManyToOnePropertyAttribute
}
