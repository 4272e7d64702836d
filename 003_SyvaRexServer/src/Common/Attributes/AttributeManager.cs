/*
 * Reads custom attributes from entity classes and their properties through reflection and turns
 * them into plain answers for the rest of the server. Property-level methods pass a type, a
 * property name and an attribute type to GetAttributeByPropertyName, which finds the public
 * property and reads the attribute from it. Class-level methods call Attribute.GetCustomAttribute
 * on the type directly. Each accessor maps a missing attribute to a fixed fallback (null, false,
 * -1, FormatType.None or an empty string), so callers never receive an exception for an unmarked
 * member. Most accessors cast the result to ASimpleCustomAttribute and read its Value, while
 * others return the attribute object so callers can use its own members. Besides the lazily
 * created shared instance the class holds no state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SyvaRex.Server.Common.Attributes.Controls;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Enums;
using NHibernate.SqlCommand;

namespace SyvaRex.Server.Common.Attributes {
  public class AttributeManager {
    /// <summary>
    /// Shared instance, created by the first call to Instance and returned by every later call; the
    /// private constructor leaves Instance as the only way to obtain one.
    /// </summary>
    private static AttributeManager _Instance;

    private AttributeManager() {}

    public static AttributeManager Instance() {
      if ( _Instance == null ) {
        _Instance = new AttributeManager();
      }
      return _Instance;
    }

    /// <summary>
    /// Returns the stored sort value, or null when either the property or its SortAttribute is
    /// missing; the cast throws if the stored Value is not an int.
    /// </summary>
    public int? SortAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( SortAttribute ) );
      if ( attribute == null ) {
        return null;
      } else {
        return ( int ) attribute.Value;
      }
    }

    /// <summary>
    /// Returns the attribute object itself rather than its Value, so callers can read its own
    /// members; null when absent.
    /// </summary>
    public OrderByAttribute OrderByAttribute( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( OrderByAttribute ) );
      if ( attribute == null ) {
        return null;
      } else {
        return ( OrderByAttribute ) attribute;
      }
    }

    /// <summary>
    /// Returns the TypeAttribute's Value as a string, or null when the property or attribute is
    /// missing.
    /// </summary>
    public string TypeAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( TypeAttribute ) );
      if ( attribute == null ) {
        return null;
      } else {
        return ( string ) attribute.Value;
      }
    }

    /// <summary>
    /// Checks the class, not a property. The attribute must exist and also hold true, so an
    /// attribute set to false counts the same as no attribute.
    /// </summary>
    public bool AllowOnlyForSuperuserValue( Type type ) {
      var attribute = ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( type, typeof( AllowOnlyForSuperuserAttribute ) );
      return attribute != null && ( bool ) attribute.Value;
    }

    /// <summary>
    /// Requires both presence and a true Value. A property name that matches nothing also yields
    /// false, so a property counts as visible only when marked and set to true.
    /// </summary>
    public bool VisibleAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( VisibleAttribute ) );
      return attribute != null && ( bool ) attribute.Value;
    }

    /// <summary>
    /// Returns the Type stored in DatabaseTypeAttribute, or null.
    /// </summary>
    public Type DatabaseTypeAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( DatabaseTypeAttribute ) );

      if ( attribute == null ) {
        return null;
      } else {
        return ( Type ) attribute.Value;
      }
    }
    /// <summary>
    /// Like VisibleAttributeValue, presence alone is not enough; the Value must be true.
    /// </summary>
    public bool IsNonSortable( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( NonSortableAttribute ) );

      return attribute != null && ( bool ) attribute.Value;
    }

    public bool IsDefaultEnterEnabled( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( DefaultEnterEnabledAttribute ) );

      return attribute != null && ( bool ) attribute.Value;
    }

    /// <summary>
    /// Unlike the Visible or NonSortable checks, presence alone decides here and the attribute's
    /// Value is never read.
    /// </summary>
    public bool InlineEditEnabled( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( InlineEditAttribute ) );
      return attribute != null;
    }

    public string CustomFormatAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( CustomFormatAttribute ) );

      if ( attribute == null ) {
        return null;
      } else {
        return ( string ) attribute.Value;
      }
    }

    /// <summary>
    /// Class-level lookup that hands back the raw Value object uncast, null when the class has no
    /// DefaultAttribute.
    /// </summary>
    public object DefaultAttributeValue( Type type ) {
      var attribute = ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( type, typeof( DefaultAttribute ) );

      if ( attribute != null ) {
        return attribute.Value;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Checks the type passed in for EnumerationAttribute; presence alone decides.
    /// </summary>
    public bool IsEnumeration( Type propertyType ) {
      var attribute =
        ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( propertyType, typeof( EnumerationAttribute ) );

      return attribute != null;
    }

    public Type PrimaryKeyTypeAttributeValue( Type type ) {
      var attribute =
        ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( type, typeof( PrimaryKeyTypeAttribute ) );

      if ( attribute != null ) {
        return ( Type ) attribute.Value;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Returns the class-level attribute object, null when absent; PrimaryKeyTypeAttributeValue
    /// above returns only the Type held in its Value.
    /// </summary>
    public PrimaryKeyTypeAttribute PrimaryKeyTypeAttribute( Type type ) {
      var attribute =
        ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( type, typeof( PrimaryKeyTypeAttribute ) );

      return ( PrimaryKeyTypeAttribute ) attribute;
    }

    /// <summary>
    /// Returns the class-level where-condition string, or null when the class is unmarked.
    /// </summary>
    public string WhereConditionAttribute( Type type ) {
      var attribute =
        ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( type, typeof( WhereConditionAttribute ) );

      if ( attribute != null ) {
        return ( string ) attribute.Value;
      } else {
        return null;
      }
    }

    public string LayoutOrientationAttribute( Type type ) {
      var attribute =
        ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( type, typeof( LayoutOrientationAttribute ) );

      if ( attribute != null ) {
        return ( string ) attribute.Value;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Absence is reported as -1 rather than null, so callers must test for -1; a stored Value that
    /// is not an int makes the cast throw.
    /// </summary>
    public int FieldLengthAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( FieldLengthAttribute ) );

      if ( attribute != null ) {
        return ( int ) attribute.Value;
      } else {
        return -1;
      }
    }

    /// <summary>
    /// The nullable cast returns null both for an absent attribute and for a stored null Value.
    /// </summary>
    public int? EditControlWidth( Type type, string propertyName  ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( EditControlWidthAttribute ) );

      if ( attribute != null ) {
        return ( int? ) attribute.Value;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Reads the same EditControlWidthAttribute as EditControlWidth but returns its IsFixedWidth
    /// flag; no attribute means false.
    /// </summary>
    public bool IsFixedWidth( Type type, string propertyName ) {
      var attribute =
        (ASimpleCustomAttribute)GetAttributeByPropertyName( type, propertyName, typeof( EditControlWidthAttribute ) );

      return attribute != null && ((EditControlWidthAttribute)attribute).IsFixedWidth;
    }
    /// <summary>
    /// Returns the Value of the property's CompositeIdComponentAttribute as a string, or null.
    /// </summary>
    public string CompositeCompositeIdAttributeValue( Type type, string propertyName ) {

      var attribute = (ASimpleCustomAttribute)
                      GetAttributeByPropertyName( type, propertyName, typeof( CompositeIdComponentAttribute ) );

      if ( attribute != null ) {
        return ( string ) attribute.Value;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Presence of FilterableFieldAttribute alone decides; its settings are read by
    /// UseListBoxOnFilterableField.
    /// </summary>
    public bool FilterableFieldAttributeValue( Type type, string propertyName ) {

      var attribute = (ASimpleCustomAttribute)GetAttributeByPropertyName( type, propertyName, typeof(FilterableFieldAttribute) );

      return attribute != null;
    }

    public bool ListIndexAttribute( Type type, string propertyName ) {
      var attribute = ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( ListIndexAttribute ) );
      return attribute != null;
    }

    public OneToManyAttribute OneToManyAttribute( Type type, string propertyName ) {
      var attribute = ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName,
                                                                             typeof( OneToManyAttribute ) );

      if ( attribute == null ) {
        return null;
      } else {
        return ( OneToManyAttribute ) attribute;
      }
    }

    public ManyToOnePropertyAttribute ManyToOneAttribute( Type type, string propertyName ) {
      var attribute = ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName,
                                                                             typeof( ManyToOnePropertyAttribute ) );

      if ( attribute == null ) {
        return null;
      } else {
        return (ManyToOnePropertyAttribute) attribute;
      }
    }

    /// <summary>
    /// Shares FilterableFieldAttribute with FilterableFieldAttributeValue: that method reports
    /// presence, this one reports the UseListBoxOnGui flag, with false when absent.
    /// </summary>
    public bool UseListBoxOnFilterableField( Type type, string propertyName ) {

      var attribute = ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( FilterableFieldAttribute ) );
      if ( attribute == null ) {
        return false;
      } else {
        return ( (FilterableFieldAttribute) attribute ).UseListBoxOnGui;
      }
    } 
    public bool AssigningIdAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( AssigningIdAttribute ) );

      return attribute != null;
    }

    /// <summary>
    /// A missing FormatAttribute gives FormatType.None instead of null, so the result can be
    /// compared without a null check.
    /// </summary>
    public CoreEnums.FormatType FormatAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( FormatAttribute ) );

      if ( attribute != null ) {
        return ( CoreEnums.FormatType ) attribute.Value;
      } else {
        return CoreEnums.FormatType.None;
      }
    }

    public string MaskAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( MaskAttribute ) );

      if ( attribute != null ) {
        return ( string ) attribute.Value;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Casts straight to LogicalDeletionAttribute to read its PropertyName from the class-level
    /// attribute; null when the class lacks it.
    /// </summary>
    public string LogicalDeletionPropertyNameValue( Type type ) {
      var attribute = ( LogicalDeletionAttribute ) Attribute.GetCustomAttribute( type,
                                                                                 typeof( LogicalDeletionAttribute ) );

      if ( attribute != null ) {
        return attribute.PropertyName;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Companion to LogicalDeletionPropertyNameValue that reads DeletedValue from the same
    /// class-level attribute.
    /// </summary>
    public object LogicalDeletionDeletedValue( Type type ) {
      var attribute = ( LogicalDeletionAttribute ) Attribute.GetCustomAttribute( type,
                                                                                 typeof( LogicalDeletionAttribute ) );

      if ( attribute != null ) {
        return attribute.DeletedValue;
      } else {
        return null;
      }
    }


    public bool RequiredAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( RequiredAttribute ) );
      return attribute != null;
    }

    /// <summary>
    /// Class-level check; the overload taking a property name checks the same attribute on a single
    /// property.
    /// </summary>
    public bool ReadOnlyObjectAttributeValue( Type type ) {
      var attribute = ( ASimpleCustomAttribute ) Attribute.GetCustomAttribute( type, typeof( ReadOnlyObjectAttribute ) );
      return attribute != null;
    }

    public bool IsEditable( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( EditableAttribute ) );
      return attribute != null;
    }

    public bool ReadOnlyObjectAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( ReadOnlyObjectAttribute ) );
      return attribute != null;
    }

    /// <summary>
    /// Walks every cached property of the type and stops at the first one carrying
    /// RecordReadOnlyAttribute; a type with no cached properties gives false. Each cached name is
    /// resolved again through GetProperty in the overload, so a name GetProperty cannot find counts
    /// as unmarked.
    /// </summary>
    public bool RecordReadOnlyAttributeExists( Type type ) {
      var properties = PropertiesCache.GetCachedProperties(type);
      foreach ( var property in properties.Values ) {
        if ( RecordReadOnlyAttributeExists( type, property.Name ) ) {
          return true;
        }
      }
      return false;
    }

    public bool RecordReadOnlyAttributeExists( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( RecordReadOnlyAttribute ) );
      return attribute != null;
    }

    /// <summary>
    /// Returns RootPropertyNameOrAssociationPath rather than the base Value;
    /// RootPropertyNameAttribute below returns the whole attribute.
    /// </summary>
    public string RootPropertyNameAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( RootPropertyNameAttribute ) );
      if ( attribute != null ) {
        return ( (RootPropertyNameAttribute) attribute ).RootPropertyNameOrAssociationPath;
      } else {
        return null;
      }
    }

    public RootPropertyNameAttribute RootPropertyNameAttribute( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( RootPropertyNameAttribute ) );

      return attribute as RootPropertyNameAttribute;
    }

    /// <summary>
    /// The as-cast yields null when the property has no such attribute.
    /// </summary>
    public OneToManyCriteriaAttribute OneToManyCriteriaAttribute( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( OneToManyCriteriaAttribute ) );

      return attribute as OneToManyCriteriaAttribute;
    }

    public bool UseMemoFieldAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( UseMemoFieldAttribute ) );
      return attribute != null;
    }

    public bool UseHyperlinkFieldAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( UseHyperlinkFieldAttribute ) );
      return attribute != null;
    }

    public bool UseLookupAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( LookupAttribute ) );
      return attribute != null;
    }

    /// <summary>
    /// Returns the Type held in LookupAttribute's Value; UseLookupAttributeValue only tests
    /// presence.
    /// </summary>
    public Type LookupAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ASimpleCustomAttribute ) GetAttributeByPropertyName( type, propertyName, typeof( LookupAttribute ) );
      if ( attribute == null ) {
        return null;
      } else {
        return ( Type ) attribute.Value;
      }
    }

    /// <summary>
    /// Returns the attribute's Value as a string, while ManyToOneAttribute and
    /// ManyToOnePropertyAttribute return the attribute object instead.
    /// </summary>
    public string ManyToOnePropertyAttributeValue( Type type, string propertyName ) {
      var attribute =
        ( ManyToOnePropertyAttribute ) GetAttributeByPropertyName( type, propertyName,
                                                                   typeof( ManyToOnePropertyAttribute ) );

      if ( attribute != null ) {
        return ( string ) attribute.Value;
      } else {
        return null;
      }
    }

    public ManyToOnePropertyAttribute ManyToOnePropertyAttribute( Type type, string propertyName ) {
      var attribute =
        ( ManyToOnePropertyAttribute ) GetAttributeByPropertyName( type, propertyName,
                                                                   typeof( ManyToOnePropertyAttribute ) );

      return attribute;
    }

    public ManyToManyPropertyAttribute ManyToManyPropertyAttribute( Type type, string propertyName ) {
      var attribute =
        ( ManyToManyPropertyAttribute ) GetAttributeByPropertyName( type, propertyName,
                                                                    typeof( ManyToManyPropertyAttribute ) );

      return attribute;
    }

    /// <summary>
    /// Class-level SimpleExpressionEqAttribute supplies a property name and a value, which this
    /// method and the next read separately; both return null when the attribute is absent.
    /// </summary>
    public string SimpleExpressionEqAttributePropertyNameValue( Type type ) {
      var attribute =
        ( SimpleExpressionEqAttribute ) Attribute.GetCustomAttribute( type, typeof( SimpleExpressionEqAttribute ) );
      if ( attribute != null ) {
        return attribute.PropertyName;
      } else {
        return null;
      }
    }

    public object SimpleExpressionEqAttributeValue( Type type ) {
      var attribute =
        ( SimpleExpressionEqAttribute ) Attribute.GetCustomAttribute( type, typeof( SimpleExpressionEqAttribute ) );
      if ( attribute != null ) {
        return attribute.Value;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Central lookup for the property-level accessors. It resolves a public property by exact name
    /// with Type.GetProperty and reads the attribute from it. A name matching no public property
    /// yields null, a null name makes GetProperty throw ArgumentNullException, and a name matched
    /// by more than one property makes it throw AmbiguousMatchException.
    /// </summary>
    public Attribute GetAttributeByPropertyName( Type type, string propertyName, Type attributeType ) {
      Attribute attribute = null;

      PropertyInfo propertyInfo = type.GetProperty( propertyName );

      if ( propertyInfo != null ) {
        attribute = GetAttribute( propertyInfo, attributeType );
      }

      return attribute;
    }

    /// <summary>
    /// Attribute.GetCustomAttribute also searches inherited declarations. It returns null when
    /// nothing matches and throws AmbiguousMatchException when more than one matching attribute is
    /// found.
    /// </summary>
    private static Attribute GetAttribute( MemberInfo propertyInfo, Type attributeType ) {
      // Get the attribute
      Attribute attribute = Attribute.GetCustomAttribute( propertyInfo, attributeType );

      return attribute;
    }

    /// <summary>
    /// Reads the System.ComponentModel DefaultValueAttribute and renders it as text:
    /// DefaultValue(5) gives "5". A missing attribute and a null Value both give an empty string,
    /// so callers cannot tell these two cases apart.
    /// </summary>
    public string DefaultValueAttributeValue( Type type, string propertyName ) {
      var attribute = (DefaultValueAttribute)
                      Instance().GetAttributeByPropertyName( type, propertyName,
                                                             typeof( DefaultValueAttribute ) );
      if ( attribute != null ) {
        return attribute.Value != null ? attribute.Value.ToString() : string.Empty;
      }

      return string.Empty;
    }

    /// <summary>
    /// Class-level flag; presence alone decides.
    /// </summary>
    public bool IsLoadDetailCollectionsAtOnce( Type type ) {
      var attribute =
        ( ASimpleCustomAttribute )
        Attribute.GetCustomAttribute( type,
                                      typeof( LoadDetailCollectionsAtOnceAttribute ) );

      return attribute != null;
    }

    /// <summary>
    /// Prefers the property's CustomFormatAttribute and otherwise falls back to a two-digit day and
    /// month followed by a four-digit year, separated by dots.
    /// </summary>
    public string GetDateTimeFormat( Type type, string propertyName ) {
      var customFormat = CustomFormatAttributeValue( type, propertyName );
      if ( customFormat != null ) {
        return customFormat;
      }

      return "dd.MM.yyyy";
    }

    /// <summary>
    /// Collects every GuiControlAttribute declared directly on the class.
    /// GetCustomAttributes(false) skips base classes, and several matches are all kept. An unmarked
    /// class gives an empty list, never null.
    /// </summary>
    public List<GuiControlAttribute> GetGuiControlAttributes(Type type) {

      var guiControlAttributes = new List<GuiControlAttribute>();

      foreach ( var attribute in type.GetCustomAttributes(false) ) {

        if ( attribute is GuiControlAttribute ) {
          guiControlAttributes.Add((GuiControlAttribute) attribute);
        }
      }

      return guiControlAttributes;
    }
  }
}
