/*
 * Converts form and request values into entity ids and property values by reflection, and builds
 * composite keys of two to eight parts. String ids go through GetIdValue, which chooses a parse
 * from the primary-key type that AttributeManager reports for the entity. ConvertEntityId,
 * GetIdValueByEntityType, the Id branch of ProcessUpdating, GetComposedId and CreateEntityId all
 * depend on it. CreateComposedPrimaryKey, GetComposedId and CreateEntityId pick the id component
 * class from the number of key parts and fill Key1 onward in order. One shared instance lives in a
 * static field; it is created on the first GetInstance call and can be swapped with
 * SetTestingInstance, so every caller that goes through GetInstance sees the substitute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using log4net;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Core.Utils
{
    /// <summary>
    /// Tools to allow reflection and string convertions related to entities.
    /// </summary>
    public class EntityUtils : IEntityUtils
    {
        /// <summary>
        /// Records format failures at Info level. ConvertEntityId and GetIdValueByEntityType log
        /// only the message, while GetIdValue logs the whole exception.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof (EntityUtils));
        /// <summary>
        /// Holds the instance that GetInstance returns. It stays null until the first GetInstance
        /// or SetTestingInstance call.
        /// </summary>
        private static IEntityUtils _Instance;

        #region Constructors

        #region Public

        public EntityUtils()
        {
        }

        /// <summary>
        /// Creates the instance lazily on the first call. After that, the same object is returned
        /// until SetTestingInstance replaces it.
        /// </summary>
        public static IEntityUtils GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new EntityUtils();
            }
            return _Instance;
        }

        /// <summary>
        /// Later GetInstance calls return newInstance. Passing null makes the next GetInstance
        /// build a fresh EntityUtils.
        /// </summary>
        public static void SetTestingInstance(IEntityUtils newInstance)
        {
            _Instance = newInstance;
        }

        #endregion

        #endregion

        #region Public Members

        #region Interface IEntityUtils Members

        /// <summary>
        /// Reads RootEntityTypeAttribute from the DTO type and returns null when the type does not
        /// carry it. ManyToManyDtoType takes precedence when it is set; otherwise the attribute's
        /// Value is cast to Type.
        /// </summary>
        public Type GetOwnerType(Type dToType)
        {
            var attrs = (RootEntityTypeAttribute) Attribute.GetCustomAttribute(dToType, typeof (RootEntityTypeAttribute));
            if (attrs == null)
            {
                return null;
            }

            var ownerType = attrs.ManyToManyDtoType;
            if (ownerType == null)
            {
                ownerType = (Type) attrs.Value;
            }
            return ownerType;
        }

        /// <summary>
        /// Null stays null. A string id is parsed into the entity's primary-key type through
        /// GetIdValue, and any other object is returned as is. For an int key, "42" becomes the
        /// boxed int 42, but "abc" comes back as null, because GetIdValue handles its own
        /// FormatException and returns null.
        /// </summary>
        public object ConvertEntityId(object id, Type entityType)
        {
            if (id == null)
            {
                return null;
            }
            Type idType = AttributeManager.Instance().PrimaryKeyTypeAttributeValue(entityType);
            
            try
            {
                if (id is string)
                {
                    return GetIdValue((string) id, idType);
                }
                return id;
            }
            catch (FormatException e)
            {
                _Log.Info(e.Message);
                return id;
            }
        }

        /// <summary>
        /// Scans the list in order and returns the first element whose Id equals id, or null if
        /// none does. Each element is cast to IGenericBaseEntity and its Id must be non-null,
        /// because Id.Equals is called on it. Equality is type-sensitive: a boxed int 5 does not
        /// equal a long 5 or the string "5", so a string id must first be converted to the key
        /// type.
        /// </summary>
        public IGenericBaseEntity FindEntityById(IList source, object id)
        {
            for (int i = 0; i < source.Count; i++)
            {
                object entity = source[i];

                var currentObject = (IGenericBaseEntity) entity;
                if (currentObject.Id.Equals(id))
                {
                    return currentObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads a public property by name, case-sensitively. For an unknown name GetProperty
        /// returns null, and the GetValue call then throws NullReferenceException.
        /// </summary>
        public object GetEntityValueByReflection(IGenericBaseEntity entity, string memberName)
        {
            // Use reflection to get instance Type
            Type t = entity.GetType();

            // Obtain info about Property to be retrieved
            PropertyInfo pi = t.GetProperty(memberName);

            // Get the entity property value
            return pi.GetValue(entity, null);
        }

        /// <summary>
        /// Same lookup as the IGenericBaseEntity overload, for any object. The compiler picks the
        /// overload from the static type of the argument.
        /// </summary>
        public object GetEntityValueByReflection(object entity, string memberName)
        {
            // Use reflection to get instance Type
            Type t = entity.GetType();

            // Obtain info about Property to be retrieved
            PropertyInfo pi = t.GetProperty(memberName);

            // Get the entity property value
            return pi.GetValue(entity, null);
        }

        /// <summary>
        /// Sets a property by name from a form value. An unknown name is ignored. Order matters:
        /// the Id conversion happens before the nullable and Guid handling; a read-only property is
        /// left unchanged.
        /// </summary>
        public void ProcessUpdating(IGenericBaseEntity entity, string name, object value)
        {
            // Use reflection to get instance Type
            Type t = entity.GetType();

            // Obtain info about Property to be retrieved
            PropertyInfo pi = t.GetProperty(name);
            if (pi == null)
            {
                return;
            }

            // Only the property named exactly Id gets key conversion. Its value is cast to string
            // and parsed to the registered key type, so "7" becomes int 7 for an int key. When no
            // key type is registered, the value passes through unchanged.
            if ("Id".Equals(pi.Name))
            {
                Type idType = AttributeManager.Instance().PrimaryKeyTypeAttributeValue(t);
                if (idType != null)
                {
                    value = GetIdValue((string) value, idType);
                }
            }

            Type propType = pi.PropertyType;
            // Read-only status comes from attribute metadata on the entity type, not from whether
            // the property has a setter.
            bool isReadOnly = AttributeManager.Instance().ReadOnlyObjectAttributeValue(t, pi.Name);
            // Nullable properties take any value through its string form; null or an empty string
            // clears the property.
            if (propType.IsGenericType && propType.GetGenericTypeDefinition().Equals(typeof (Nullable<>)) && !isReadOnly)
            {
                // NullableConverter needs the full Nullable<T> type. It converts the string form
                // through T's converter, so "12" on an int? property becomes 12.
                Type ut = propType;
                if (value == null || String.IsNullOrEmpty(value.ToString()))
                {
                    pi.SetValue(entity, null, null);
                    return;
                }
                var nc = new NullableConverter(ut);
                value = nc.ConvertFromString(value.ToString());
                
                pi.SetValue(entity, value, null);
                return;
            }

            // A Guid property is converted from the value's string form before the read-only
            // check. An unparsable string therefore throws here even for a property that would not
            // be written.
            if (propType.Equals(typeof (Guid)))
            {
                var gc = new GuidConverter();
                value = gc.ConvertFromString(value.ToString());
            }

            // Read-only properties are not written on this path. An enum property accepts a member
            // name or numeric string, parsed case-sensitively by Enum.Parse. Any other value goes
            // to SetValue unconverted, so it must already match the property type.
            if (!isReadOnly)
            {
                if (propType.IsEnum && value is string)
                {
                    pi.SetValue(entity, Enum.Parse(propType, (string) value), null);
                    return;
                }

                pi.SetValue(entity, value, null);
            }
        }

        /// <summary>
        /// Fills entity.Id from the named form values. With one key, every entry whose member
        /// carries the assigning-id attribute is written straight to Id, so the last such entry
        /// wins. With more keys, each entry's composite-key attribute names the slot it fills, from
        /// Key1 to Key8. Entries with no matching attribute are ignored.
        /// </summary>
        public void CreateComposedPrimaryKey(IGenericBaseEntity entity, int numberOfKeys,
                                             IEnumerable<KeyValuePair<string, object>> controlNameToValueMap)
        {
            // Looked up once here. The entity must expose a public Id property, or the SetValue
            // calls below fail.
            PropertyInfo idProperty = entity.GetType().GetProperty("Id");

            if (numberOfKeys == 1)
            {
                foreach (KeyValuePair<string, object> entry in controlNameToValueMap)
                {
                    string memberName = entry.Key;
                    object value = entry.Value;

                    bool isAssignedId = AttributeManager.Instance().AssigningIdAttributeValue(entity.GetType(), memberName);
                    
                    if (isAssignedId)
                    {
                        // A related entity contributes its Id rather than itself, so the key holds
                        // plain values, not entity objects.
                        object idProp = value is IGenericBaseEntity ? ((IGenericBaseEntity) value).Id : value;
                        idProperty.SetValue(entity, idProp, null);
                    }
                }

                return;
            }

            // Starts as a pair. The switch only replaces it for 3 to 8 keys, so a count of 2, or
            // any other count besides 1, yields a PairIdComponent.
            var idComponent = new PairIdComponent();
            switch (numberOfKeys)
            {
                case 3:
                    idComponent = new TripleIdComponent();
                    break;
                case 4:
                    idComponent = new QuadIdComponent();
                    break;
                case 5:
                    idComponent = new PenteIdComponent();
                    break;
                case 6:
                    idComponent = new ExieIdComponent();
                    break;
                case 7:
                    idComponent = new EftaIdComponent();
                    break;
                case 8:
                    idComponent = new OchtoIdComponent();
                    break;
            }

            foreach (KeyValuePair<string, object> entry in controlNameToValueMap)
            {
                string memberName = entry.Key;
                object value = entry.Value;
                
                string keyAttrValue = AttributeManager.Instance().CompositeCompositeIdAttributeValue(entity.GetType(), memberName);

                // Key3 and Key4 are set only when the component is a TripleIdComponent, and Key4
                // additionally only when it is a QuadIdComponent. Key5 to Key8 each need the
                // matching component class. A slot name the chosen component does not accept is
                // dropped without error.
                if ("Key1".Equals(keyAttrValue))
                {
                    idComponent.Key1 = value is IGenericBaseEntity ? ((IGenericBaseEntity) value).Id : value;
                }
                else if ("Key2".Equals(keyAttrValue))
                {
                    idComponent.Key2 = value is IGenericBaseEntity ? ((IGenericBaseEntity) value).Id : value;
                }
                else if (idComponent is TripleIdComponent && ("Key3".Equals(keyAttrValue) || "Key4".Equals(keyAttrValue)))
                {
                    if ("Key3".Equals(keyAttrValue))
                    {
                        ((TripleIdComponent) idComponent).Key3 = value is IGenericBaseEntity
                                                                     ? ((IGenericBaseEntity) value).Id
                                                                     : value;
                    }
                    else if (idComponent is QuadIdComponent && "Key4".Equals(keyAttrValue))
                    {
                        ((QuadIdComponent) idComponent).Key4 = value is IGenericBaseEntity
                                                                   ? ((IGenericBaseEntity) value).Id
                                                                   : value;
                    }
                }
                else if (idComponent is PenteIdComponent && "Key5".Equals(keyAttrValue))
                {
                    ((PenteIdComponent) idComponent).Key5 = value is IGenericBaseEntity
                                                                ? ((IGenericBaseEntity) value).Id
                                                                : value;
                }
                else if (idComponent is ExieIdComponent && "Key6".Equals(keyAttrValue))
                {
                    ((ExieIdComponent) idComponent).Key6 = value is IGenericBaseEntity
                                                               ? ((IGenericBaseEntity) value).Id
                                                               : value;
                }
                else if (idComponent is EftaIdComponent && "Key7".Equals(keyAttrValue))
                {
                    ((EftaIdComponent) idComponent).Key7 = value is IGenericBaseEntity
                                                               ? ((IGenericBaseEntity) value).Id
                                                               : value;
                }
                else if (idComponent is OchtoIdComponent && "Key8".Equals(keyAttrValue))
                {
                    ((OchtoIdComponent) idComponent).Key8 = value is IGenericBaseEntity
                                                                ? ((IGenericBaseEntity) value).Id
                                                                : value;
                }
            }
            // Id receives the whole component even if some slots matched no entry; this call
            // leaves those slots unset.
            idProperty.SetValue(entity, idComponent, null);
        }

        /// <summary>
        /// Same contract as ConvertEntityId. Null gives null, a string is parsed to the entity's
        /// key type, other objects pass through, and a caught FormatException is logged while the
        /// original id is returned.
        /// </summary>
        public object GetIdValueByEntityType(object id, Type entityType)
        {
            if (id != null)
            {
                Type idType = AttributeManager.Instance().PrimaryKeyTypeAttributeValue(entityType);
                try
                {
                    if (id is string)
                    {
                        return GetIdValue((string) id, idType);
                    }
                    return id;
                }
                catch (FormatException e)
                {
                    _Log.Info(e.Message);
                    return id;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares idType exactly against each supported type in turn. An unlisted type, string
        /// included, returns the text unchanged. A FormatException is logged and null is returned,
        /// so "x1" with int gives null. Other parse exceptions, such as OverflowException,
        /// propagate: "300" for byte throws. Numeric parses use the current culture's number
        /// format.
        /// </summary>
        public object GetIdValue(string id, Type idType)
        {
            object idValue = null;

            try
            {
                if (idType.Equals(typeof (int)))
                {
                    idValue = Int32.Parse(id);
                }
                else if (idType.Equals(typeof (short)))
                {
                    idValue = Int16.Parse(id);
                }
                else if (idType.Equals(typeof (Int64)))
                {
                    idValue = Int64.Parse(id);
                }
                else if (idType.Equals(typeof (float)))
                {
                    idValue = Single.Parse(id);
                }
                else if (idType.Equals(typeof (Int16)))
                {
                    idValue = Int16.Parse(id);
                }
                else if (idType.Equals(typeof (byte)))
                {
                    idValue = Byte.Parse(id);
                }
                else if (idType.Equals(typeof (decimal)))
                {
                    idValue = Decimal.Parse(id);
                }
                else if (idType.Equals(typeof (Double)))
                {
                    idValue = Double.Parse(id);
                }
                else if (idType.Equals(typeof (Guid)))
                {
                    var gc = new GuidConverter();
                    idValue = gc.ConvertFromString(id);
                }
                else if (idType.Equals(typeof (DateTime)))
                {
                    // DateTime keys are parsed with the current thread's culture, so the same
                    // day/month text can yield different dates under day-first and month-first
                    // cultures.
                    IFormatProvider culture = Thread.CurrentThread.CurrentCulture;
                    idValue = DateTime.Parse(id, culture);
                }
                else
                {
                    idValue = id;
                }
            }
            catch (FormatException e)
            {
                _Log.Info(e);
            }

            return idValue;
        }

        /// <summary>
        /// Builds a composite id from parallel string and type arrays, both in key order.
        /// ids.Length chooses the component class for 2 to 8 parts; null idTypes or any other
        /// length returns null. idTypes must be at least as long as ids. For example, {"5","A"}
        /// with {int, string} gives a PairIdComponent with Key1 = 5 and Key2 = "A". A part that
        /// fails to parse becomes null inside the component.
        /// </summary>
        public PairIdComponent GetComposedId(string[] ids, Type[] idTypes)
        {
            PairIdComponent idComponent = null;
            if (idTypes != null)
            {
                switch (ids.Length)
                {
                    case 2:
                        idComponent = new PairIdComponent();
                        idComponent.Key1 = GetIdValue(ids[0], idTypes[0]);
                        idComponent.Key2 = GetIdValue(ids[1], idTypes[1]);
                        break;
                    case 3:
                        idComponent = new TripleIdComponent();
                        idComponent.Key1 = GetIdValue(ids[0], idTypes[0]);
                        idComponent.Key2 = GetIdValue(ids[1], idTypes[1]);
                        ((TripleIdComponent) idComponent).Key3 = GetIdValue(ids[2], idTypes[2]);
                        break;
                    case 4:
                        idComponent = new QuadIdComponent();
                        idComponent.Key1 = GetIdValue(ids[0], idTypes[0]);
                        idComponent.Key2 = GetIdValue(ids[1], idTypes[1]);
                        ((QuadIdComponent) idComponent).Key3 = GetIdValue(ids[2], idTypes[2]);
                        ((QuadIdComponent) idComponent).Key4 = GetIdValue(ids[3], idTypes[3]);
                        break;
                    case 5:
                        idComponent = new PenteIdComponent();
                        idComponent.Key1 = GetIdValue(ids[0], idTypes[0]);
                        idComponent.Key2 = GetIdValue(ids[1], idTypes[1]);
                        ((PenteIdComponent) idComponent).Key3 = GetIdValue(ids[2], idTypes[2]);
                        ((PenteIdComponent) idComponent).Key4 = GetIdValue(ids[3], idTypes[3]);
                        ((PenteIdComponent)idComponent).Key5 = GetIdValue(ids[4], idTypes[4]);
                        break;
                    case 6:
                        idComponent = new ExieIdComponent();
                        idComponent.Key1 = GetIdValue(ids[0], idTypes[0]);
                        idComponent.Key2 = GetIdValue(ids[1], idTypes[1]);
                        ((ExieIdComponent)idComponent).Key3 = GetIdValue(ids[2], idTypes[2]);
                        ((ExieIdComponent)idComponent).Key4 = GetIdValue(ids[3], idTypes[3]);
                        ((ExieIdComponent)idComponent).Key5 = GetIdValue(ids[4], idTypes[4]);
                        ((ExieIdComponent)idComponent).Key6 = GetIdValue(ids[5], idTypes[5]);
                        break;
                    case 7:
                        idComponent = new EftaIdComponent();
                        idComponent.Key1 = GetIdValue(ids[0], idTypes[0]);
                        idComponent.Key2 = GetIdValue(ids[1], idTypes[1]);
                        ((EftaIdComponent)idComponent).Key3 = GetIdValue(ids[2], idTypes[2]);
                        ((EftaIdComponent)idComponent).Key4 = GetIdValue(ids[3], idTypes[3]);
                        ((EftaIdComponent)idComponent).Key5 = GetIdValue(ids[4], idTypes[4]);
                        ((EftaIdComponent)idComponent).Key6 = GetIdValue(ids[5], idTypes[5]);
                        ((EftaIdComponent)idComponent).Key7 = GetIdValue(ids[6], idTypes[6]);
                        break;
                    case 8:
                        idComponent = new OchtoIdComponent();
                        idComponent.Key1 = GetIdValue(ids[0], idTypes[0]);
                        idComponent.Key2 = GetIdValue(ids[1], idTypes[1]);
                        ((OchtoIdComponent)idComponent).Key3 = GetIdValue(ids[2], idTypes[2]);
                        ((OchtoIdComponent)idComponent).Key4 = GetIdValue(ids[3], idTypes[3]);
                        ((OchtoIdComponent)idComponent).Key5 = GetIdValue(ids[4], idTypes[4]);
                        ((OchtoIdComponent)idComponent).Key6 = GetIdValue(ids[5], idTypes[5]);
                        ((OchtoIdComponent)idComponent).Key7 = GetIdValue(ids[6], idTypes[6]);
                        ((OchtoIdComponent)idComponent).Key8 = GetIdValue(ids[7], idTypes[7]);
                        break;
                }
            }
            return idComponent;
        }

        /// <summary>
        /// Works like GetComposedId but reads the parts by position from an ordered dictionary.
        /// Each value goes through ToString before parsing, so non-string values round-trip through
        /// text. A count of 0, 1 or more than 8 returns null, so a single key is never wrapped
        /// here.
        /// </summary>
        public object CreateEntityId(IOrderedDictionary ids, Type[] idTypes)
        {
            if (ids.Count > 1)
            {
                if (ids.Count == 2)
                {
                    return new PairIdComponent {Key1 = GetIdValue(ids[0].ToString(), idTypes[0]), Key2 = GetIdValue(ids[1].ToString(), idTypes[1])};
                }
                if (ids.Count == 3)
                {
                    return new TripleIdComponent
                               {
                                   Key1 = GetIdValue(ids[0].ToString(), idTypes[0]),
                                   Key2 = GetIdValue(ids[1].ToString(), idTypes[1]),
                                   Key3 = GetIdValue(ids[2].ToString(), idTypes[2])
                               };
                }
                if (ids.Count == 4)
                {
                    return new QuadIdComponent
                               {
                                   Key1 = GetIdValue(ids[0].ToString(), idTypes[0]),
                                   Key2 = GetIdValue(ids[1].ToString(), idTypes[1]),
                                   Key3 = GetIdValue(ids[2].ToString(), idTypes[2]),
                                   Key4 = GetIdValue(ids[3].ToString(), idTypes[3])
                               };
                }
                if (ids.Count == 5)
                {
                    return new PenteIdComponent
                               {
                                   Key1 = GetIdValue(ids[0].ToString(), idTypes[0]),
                                   Key2 = GetIdValue(ids[1].ToString(), idTypes[1]),
                                   Key3 = GetIdValue(ids[2].ToString(), idTypes[2]),
                                   Key4 = GetIdValue(ids[3].ToString(), idTypes[3]),
                                   Key5 = GetIdValue(ids[4].ToString(), idTypes[4])
                               };
                }
                if (ids.Count == 6)
                {
                    return new ExieIdComponent
                    {
                        Key1 = GetIdValue(ids[0].ToString(), idTypes[0]),
                        Key2 = GetIdValue(ids[1].ToString(), idTypes[1]),
                        Key3 = GetIdValue(ids[2].ToString(), idTypes[2]),
                        Key4 = GetIdValue(ids[3].ToString(), idTypes[3]),
                        Key5 = GetIdValue(ids[4].ToString(), idTypes[4]),
                        Key6 = GetIdValue(ids[5].ToString(), idTypes[5])
                        };
                }
                if (ids.Count == 7)
                {
                    return new EftaIdComponent
                    {
                        Key1 = GetIdValue(ids[0].ToString(), idTypes[0]),
                        Key2 = GetIdValue(ids[1].ToString(), idTypes[1]),
                        Key3 = GetIdValue(ids[2].ToString(), idTypes[2]),
                        Key4 = GetIdValue(ids[3].ToString(), idTypes[3]),
                        Key5 = GetIdValue(ids[4].ToString(), idTypes[4]),
                        Key6 = GetIdValue(ids[5].ToString(), idTypes[5]),
                        Key7 = GetIdValue(ids[6].ToString(), idTypes[6])
                    };
                }
                if (ids.Count == 8)
                {
                    return new OchtoIdComponent
                    {
                        Key1 = GetIdValue(ids[0].ToString(), idTypes[0]),
                        Key2 = GetIdValue(ids[1].ToString(), idTypes[1]),
                        Key3 = GetIdValue(ids[2].ToString(), idTypes[2]),
                        Key4 = GetIdValue(ids[3].ToString(), idTypes[3]),
                        Key5 = GetIdValue(ids[4].ToString(), idTypes[4]),
                        Key6 = GetIdValue(ids[5].ToString(), idTypes[5]),
                        Key7 = GetIdValue(ids[6].ToString(), idTypes[6]),
                        Key8 = GetIdValue(ids[7].ToString(), idTypes[7])
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Only acts when the map yields null for type. It derives the key types from the runtime
        /// types of an existing composite id's parts and stores them. The id's class must match
        /// exactly, because GetType().Equals is used rather than is, and every part must be
        /// non-null so GetType can be called. An id of any other class stores null for type.
        /// </summary>
        [Obsolete]
        public void CreateManyToOneTypesMap(DictionaryMap<Type, Type[]> manyToOneTypesMap, Type type, object id)
        {
            Type[] idTypes = manyToOneTypesMap[type];
            if (idTypes == null)
            {
                if (id.GetType().Equals(typeof (PairIdComponent)))
                {
                    idTypes = new Type[2];
                    idTypes[0] = ((PairIdComponent) id).Key1.GetType();
                    idTypes[1] = ((PairIdComponent) id).Key2.GetType();
                }
                else if (id.GetType().Equals(typeof (TripleIdComponent)))
                {
                    idTypes = new Type[3];
                    idTypes[0] = ((TripleIdComponent) id).Key1.GetType();
                    idTypes[1] = ((TripleIdComponent) id).Key2.GetType();
                    idTypes[2] = ((TripleIdComponent) id).Key3.GetType();
                }
                else if (id.GetType().Equals(typeof (QuadIdComponent)))
                {
                    idTypes = new Type[4];
                    idTypes[0] = ((QuadIdComponent) id).Key1.GetType();
                    idTypes[1] = ((QuadIdComponent) id).Key2.GetType();
                    idTypes[2] = ((QuadIdComponent) id).Key3.GetType();
                    idTypes[3] = ((QuadIdComponent) id).Key4.GetType();
                }
                else if (id.GetType().Equals(typeof (PenteIdComponent)))
                {
                    idTypes = new Type[5];
                    idTypes[0] = ((PenteIdComponent) id).Key1.GetType();
                    idTypes[1] = ((PenteIdComponent) id).Key2.GetType();
                    idTypes[2] = ((PenteIdComponent) id).Key3.GetType();
                    idTypes[3] = ((PenteIdComponent) id).Key4.GetType();
                    idTypes[4] = ((PenteIdComponent)id).Key5.GetType();
                }
                else if (id.GetType().Equals(typeof(ExieIdComponent)))
                {
                    idTypes = new Type[6];
                    idTypes[0] = ((ExieIdComponent)id).Key1.GetType();
                    idTypes[1] = ((ExieIdComponent)id).Key2.GetType();
                    idTypes[2] = ((ExieIdComponent)id).Key3.GetType();
                    idTypes[3] = ((ExieIdComponent)id).Key4.GetType();
                    idTypes[4] = ((ExieIdComponent)id).Key5.GetType();
                    idTypes[5] = ((ExieIdComponent)id).Key6.GetType();
                }
                else if (id.GetType().Equals(typeof(EftaIdComponent)))
                {
                    idTypes = new Type[7];
                    idTypes[0] = ((EftaIdComponent)id).Key1.GetType();
                    idTypes[1] = ((EftaIdComponent)id).Key2.GetType();
                    idTypes[2] = ((EftaIdComponent)id).Key3.GetType();
                    idTypes[3] = ((EftaIdComponent)id).Key4.GetType();
                    idTypes[4] = ((EftaIdComponent)id).Key5.GetType();
                    idTypes[5] = ((EftaIdComponent)id).Key6.GetType();
                    idTypes[6] = ((EftaIdComponent)id).Key7.GetType();
                }
                else if (id.GetType().Equals(typeof(OchtoIdComponent)))
                {
                    idTypes = new Type[8];
                    idTypes[0] = ((OchtoIdComponent)id).Key1.GetType();
                    idTypes[1] = ((OchtoIdComponent)id).Key2.GetType();
                    idTypes[2] = ((OchtoIdComponent)id).Key3.GetType();
                    idTypes[3] = ((OchtoIdComponent)id).Key4.GetType();
                    idTypes[4] = ((OchtoIdComponent)id).Key5.GetType();
                    idTypes[5] = ((OchtoIdComponent)id).Key6.GetType();
                    idTypes[6] = ((OchtoIdComponent)id).Key7.GetType();
                    idTypes[7] = ((OchtoIdComponent)id).Key8.GetType();
                }
                manyToOneTypesMap.Put(type, idTypes);
            }
        }

        /// <summary>
        /// Stores a copy of idTypes for type only while the map yields null for it, so an existing
        /// entry is never overwritten. Only lists of 2, 3 or 4 types are copied. Null or any other
        /// count stores null, so a later call still sees null and tries again.
        /// </summary>
        public void CreateManyToOneTypesMap(DictionaryMap<Type, Type[]> manyToOneTypesMap, Type type,
                                            IList<Type> idTypes)
        {
            Type[] existingKeyTypes = manyToOneTypesMap[type];
            if (existingKeyTypes == null)
            {
                if (idTypes != null && idTypes.Count == 2)
                {
                    existingKeyTypes = new Type[2];
                    FillKeyTypes(existingKeyTypes, idTypes);
                }
                else if (idTypes != null && idTypes.Count == 3)
                {
                    existingKeyTypes = new Type[3];
                    FillKeyTypes(existingKeyTypes, idTypes);
                }
                else if (idTypes != null && idTypes.Count == 4)
                {
                    existingKeyTypes = new Type[4];
                    FillKeyTypes(existingKeyTypes, idTypes);
                }
                manyToOneTypesMap.Put(type, existingKeyTypes);
            }
        }

        /// <summary>
        /// Copies by index, so keyTypes must be at least as long as idTypes.
        /// </summary>
        private static void FillKeyTypes(Type[] keyTypes, IList<Type> idTypes)
        {
            for (int i = 0; i < idTypes.Count; i++)
            {
                keyTypes[i] = idTypes[i];
            }
        }

        /// <summary>
        /// Maps a DTO type to its root entity type and derives the title key from that. Unlike
        /// GetOwnerType, this method requires the DTO to carry RootEntityTypeAttribute; without it
        /// the cast result is null and the Value access throws.
        /// </summary>
        public string GetEntityTitleKey(Type dtoType)
        {
            var type = (Type) ((RootEntityTypeAttribute) Attribute.GetCustomAttribute(dtoType, typeof (RootEntityTypeAttribute))).Value;
            return GetEntityTitleKeyByEntityType(type);
        }

        /// <summary>
        /// Removes a trailing "Entity" from the type name, so CustomerEntity gives Customer. Names
        /// without that suffix are returned unchanged.
        /// </summary>
        public string GetEntityTitleKeyByEntityType(Type entityType)
        {
            if (entityType.Name.EndsWith("Entity"))
            {
                return entityType.Name.Substring(0, entityType.Name.Length - "Entity".Length);
            }
            return entityType.Name;
        }

        /// <summary>
        /// Assigns parentEntity to each many-to-one property of entity whose declared type is the
        /// parent's exact class or one of its base classes. Properties are visited in the order
        /// CollectionUtils.SortProperties returns. Nothing happens unless parentComponentExists is
        /// true and parentEntity is non-null. If several such properties accept the parent type,
        /// all of them receive it.
        /// </summary>
        public void SetParent(bool parentComponentExists, object parentEntity, IGenericBaseEntity entity) {
            if(parentComponentExists && parentEntity != null) {

                var sortedList = CollectionUtils.SortProperties(entity.GetType());
                foreach(EntityAttributesData entityData in sortedList.Values) {
                
                    PropertyInfo propertyInfo = entityData.PropertyInfo;
                    var manyToOnePropertyAttribute = (ManyToOnePropertyAttribute) AttributeManager.Instance().GetAttributeByPropertyName(
                            entity.GetType(), propertyInfo.Name, typeof(ManyToOnePropertyAttribute));
                
                    if(manyToOnePropertyAttribute != null) {
                        // IsSubclassOf follows class inheritance only, so a property typed as an
                        // interface the parent implements is not matched.
                        if(parentEntity.GetType().Equals(propertyInfo.PropertyType) ||
                           parentEntity.GetType().IsSubclassOf(propertyInfo.PropertyType)) {
                            propertyInfo.SetValue(entity, parentEntity, null);
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
