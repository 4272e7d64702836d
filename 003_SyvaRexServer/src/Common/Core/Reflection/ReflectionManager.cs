using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using SyvaRex.Server.Common.Core.Utils;
using log4net;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Attributes;
using System.Data;

namespace SyvaRex.Server.Common.Core.Reflection
{
    /// <summary>
    /// This class implements the Singleton pattern.
    /// </summary>
    public class ReflectionManager
    {
        /// <summary>
        /// Singleton helper for loading types, creating instances and reading property values by
        /// reflection.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(ReflectionManager));

        private static readonly Type[] _NoClasses = new Type[0];
        private static ReflectionManager _Instance;

        private ReflectionManager()
        {
        }

        public static ReflectionManager GetInstance()
        {
            // Lazy creation without locking; concurrent first calls may each build an instance,
            // which is harmless since the class holds no state.
            if (_Instance == null)
            {
                _Instance = new ReflectionManager();
            }
            return _Instance;
        }

        /// <summary>
        /// Invokes a public static parameterless method; an unresolved type or missing method ends
        /// in NullReferenceException.
        /// </summary>
        public void InvokeMethod(string moduleRegisterClassName, string assemblyName, string methodName)
        {
            Type type = this.TypeFromAssembly(moduleRegisterClassName, assemblyName);
            MethodInfo method = type.GetMethod(methodName);
            method.Invoke(null, new object[0]);
        }

        /// <summary>
        /// Expects "Class, Assembly"; any other shape returns a null type and the call then fails.
        /// </summary>
        public object InvokeObjectConstructor(string assemblyQualifiedName)
        {
            Type type = this.TypeFromAssembly(assemblyQualifiedName);
            ConstructorInfo constructor = this.GetDefaultConstructor(type);
            // A null constructor, returned for abstract types or types without a no-arg
            // constructor, throws NullReferenceException here.
            return constructor.Invoke(null);
        }

        public object InvokeObjectConstructor(Type clazz)
        {
            ConstructorInfo constructor = this.GetDefaultConstructor(clazz);
            return constructor.Invoke(null);
        }

        /// <summary>
        /// True when Equals(object) is declared below System.Object; an ambiguous match means
        /// several overloads exist and is taken as overridden.
        /// </summary>
        public bool OverridesEquals(Type clazz)
        {
            try
            {
                MethodInfo equalsMethod = clazz.GetMethod("Equals", new Type[] { typeof(object) });
                return equalsMethod != null && !equalsMethod.DeclaringType.Equals(typeof(object));
            }
            catch (AmbiguousMatchException)
            {
                return true;
            }
        }

        public Type ClassForName(string name)
        {
            // Throws when the name cannot be resolved instead of returning null.
            return System.Type.GetType(name, true);
        }

        public Type TypeFromAssembly(string className, string assemblyName)
        {
            try
            {
                // Resolves first through the normal type lookup, then loads the named assembly and
                // searches it by class name.
                Type type = System.Type.GetType(className + ", " + assemblyName);
                if (type == null)
                {
                    Assembly assembly = Assembly.Load(assemblyName);
                    if (assembly != null)
                    {
                        type = assembly.GetType(className);
                    }
                }
                return type;
            }
            catch (Exception e)
            {
                // Any load failure is logged and reported as null, so callers must check the
                // result.
                if (_Log.IsErrorEnabled)
                {
                    _Log.Error("" + className + ", " + assemblyName + " could not be loaded.", e);
                }
                return null;
            }
        }

        public Type TypeFromAssembly(string assemblyQualifiedName)
        {
            // Only a two-part name is accepted; a full assembly-qualified name with Version or
            // Culture parts has more commas and returns null.
            string[] nameParts = assemblyQualifiedName.Split(',');
            if (nameParts.Length != 2)
            {
                return null;
            }
            // The assembly part still carries the leading space after the comma, for example "A.B,
            // Lib" gives " Lib".
            return this.TypeFromAssembly(nameParts[0], nameParts[1]);
        }

        public object GetConstantValue(string typeName, string fieldName)
        {
            Type type = Type.GetType(typeName, false);
            if (type == null)
            {
                return null;
            }
            try
            {
                // A missing field gives null from GetField and the resulting exception is caught,
                // so absent types or fields both return null.
                FieldInfo field = type.GetField(fieldName);
                return field.GetValue(null);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public ConstructorInfo GetDefaultConstructor(Type type)
        {
            // Abstract classes and interfaces cannot be constructed, so null is returned before
            // looking for a constructor.
            if (this.IsAbstractClass(type))
            {
                return null;
            }

            try
            {
                // Includes non-public constructors, so a private no-arg constructor is found too.
                ConstructorInfo constructor = type.GetConstructor(
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null,
                    CallingConventions.HasThis,
                    _NoClasses, null);
                return constructor;
            }
            catch (Exception)
            {
                // Returns null when no matching constructor exists; this message is only reached
                // when the lookup itself throws.
                throw new Exception("Object class " + type.FullName + " must declare a default (no-arg) constructor");
            }
        }

        public bool IsAbstractClass(Type type)
        {
            return type.IsAbstract || type.IsInterface;
        }

        public bool SimpleTypeFilter(Type typeObj, object criteriaObj)
        {
            // TypeFilter callback; matches interfaces by full name text, so identically named
            // types from different assemblies also match.
            return typeObj.ToString() == criteriaObj.ToString();
        }

        public string CreateClassPlusAssemblyName(Type type)
        {
            // Yields "Namespace.Class, AssemblySimpleName", dropping version, culture and key
            // parts.
            return type.FullName + ", " + type.Assembly.FullName.Split(',')[0];
        }

        /// <summary>
        /// Returns a list of objects belonging to the same interface type
        /// </summary>
        /// <param name="systemObjectAssembliesEnumerator">contains information about the available assemblies
        /// to be loaded and looked for the system objects</param>
        /// <param name="exceptionSystemObjectList">contains a list of objects that should not be enumerated 
        /// as part of the system objects. The key is the Full Name; The value is the value object we want to 
        /// filter by.</param>
        /// <param name="systemObjectInterfaceList">a typed list of interfaces that we want to filter objects by</param>
        /// <param name="typesToCheckToEnumMap">a map keyed with Types and values with EnumValues to get objects by </param>
        /// <param name="systemObjectTypesUnknownValue">the value if no type from above can be found (Other) </param>
        /// <returns>a Dictionary Map with a key pair implemented by FullName+Assembly and the int value defined in the enum 
        /// and a value object which is the Type allocated to the key pair</returns>
        public DictionaryMap<Pair<string, int>, Type> GetCurrentSystemObjectsList(IDictionaryEnumerator systemObjectAssembliesEnumerator, 
            DictionaryMap<string, Type> exceptionSystemObjectList,
            IList<Type> systemObjectInterfaceList,
            DictionaryMap<Type, int> typesToCheckToEnumMap,
            int systemObjectTypesUnknownValue)
        {
            DictionaryMap<Pair<string, int>, Type> availableInterfaces = new DictionaryMap<Pair<string, int>, Type>();
            while (systemObjectAssembliesEnumerator.MoveNext())
            {
                // Only the enumerator keys are used, as assembly names; the values are ignored.
                string assemblyName = systemObjectAssembliesEnumerator.Key.ToString();
                Type[] types;
                try
                {
                    types = Assembly.Load(assemblyName).GetTypes();
                }
                catch (FileNotFoundException e)
                {
                    // Missing assemblies or types that fail to load skip that assembly and are
                    // logged at Info, so the scan continues.
                    _Log.Info(e.StackTrace);
                    continue;
                }
                catch (ReflectionTypeLoadException e)
                {
                    _Log.Info(e.StackTrace);
                    Exception[] loadException = e.LoaderExceptions;
                    foreach (Exception ex in loadException)
                    {
                        _Log.Info(ex.Message);
                    }
                    continue;
                }

                foreach (Type type in types)
                {
                    // Indexer lookup returning null is how absence is detected; types listed here
                    // are left out entirely.
                    Type exceptionType = exceptionSystemObjectList[type.FullName];
                    if (exceptionType == null) // not in the exception list 
                    {
                        foreach (Type interfaceType in systemObjectInterfaceList)
                        {
                            //get all the classes that implements/inherits the interfaces 
                            Type[] implInterfaces = type.FindInterfaces(new TypeFilter(SimpleTypeFilter), interfaceType.FullName);

                            //check if every interface have the key it is looking for in the enums list 
                            //if one is found, then we don't need to keep checking for others 
                            if (implInterfaces.Length > 0)
                            {
                                // Each type is registered at most once per enum value; the key
                                // pairs class name with that value.
                                string fullNameAndAssembly = this.CreateClassPlusAssemblyName(type);
                                bool isEnumValueTypeFound = false;
                                foreach (KeyValuePair<Type, int> enumValueO in typesToCheckToEnumMap)
                                {
                                    Pair<string, int> typePair = new Pair<string, int>(fullNameAndAssembly, enumValueO.Value);
                                    if (!availableInterfaces.ContainsKey(typePair))
                                    {
                                        //check for specific value types 
                                        if (interfaceType.Equals(enumValueO.Key))
                                        {
                                            availableInterfaces.Add(new Pair<string, int>(fullNameAndAssembly, enumValueO.Value), type);
                                            isEnumValueTypeFound = true;
                                            break; //exit loop through all the enums 
                                        }
                                    }
                                }//foreach enumValueO
                                if (isEnumValueTypeFound)
                                {
                                    break;// exit loop through all the interfaces
                                }

                                //check for generic value types 
                                Pair<string, int> otherTypePair = new Pair<string, int>(fullNameAndAssembly, systemObjectTypesUnknownValue);
                                if (!availableInterfaces.ContainsKey(otherTypePair))
                                {
                                    availableInterfaces.Add(otherTypePair, type);
                                }

                            }//if length>0                        
                        }//foreach interfaceType
                    }//if exceptionType
                }//for system object toggles list 
            }//while system object toggle list

            return availableInterfaces;

        }

        /// <summary>
        /// Public instance property only; a missing name leaves property null and throws
        /// NullReferenceException.
        /// </summary>
        public object GetEntityValueByReflection(object data, string memberName)
        {
            Type EntityType = data.GetType();
            PropertyInfo property = EntityType.GetProperty(memberName);
            return property.GetValue(data, null);
        }

        /// <summary>
        /// This operation will create a dictionary based on the type and type.properties. 
        /// It will find nested objects and add them recursively with the system objects 
        /// nested settings
        /// </summary>
        /// <param name="classType">Top class to search </param>
        /// <param name="currentApplicationSettings">
        /// a map of SystemObejcts and respective properties and values</param>
        /// <param name="assignableInterfaceType">type of interface to be assignable by 
        /// one of the properties of the current object 
        /// Ex.: SystemObjectInterface so it can create a recursive dictionary of 
        /// system objects connected by this level interface property
        /// </param>
        public DictionaryMap<Type, DictionaryMap<string, string>> GetPropertyNamesAndDefaultValuesList(Type classType,
            DictionaryMap<Type, DictionaryMap<string, string>> currentApplicationSettings,
            Type assignableInterfaceType)
        {
            DictionaryMap<string, string> currentClassDefaultValueProperties = new DictionaryMap<string, string>();
            // Adding the same class twice throws if DictionaryMap rejects duplicate keys, so a
            // type reached by two properties, or a property cycle, fails or recurses without end.
            currentApplicationSettings.Add(classType, currentClassDefaultValueProperties);
            foreach (PropertyInfo property in classType.GetProperties())
            {
                // Properties whose type implements the given interface are described recursively
                // as their own class entry instead of as a value.
                if (assignableInterfaceType.IsAssignableFrom(property.PropertyType))
                {
                    Type containedType = property.PropertyType;
                    this.GetPropertyNamesAndDefaultValuesList(containedType, currentApplicationSettings, assignableInterfaceType);
                }
                else
                {
                    string propertyDefaultValueAttribute =
                        AttributeManager.Instance().DefaultValueAttributeValue(classType, property.Name);

                    currentClassDefaultValueProperties.Add(property.Name, propertyDefaultValueAttribute);
                }
            }
            return currentApplicationSettings;
        }


        /// <summary>
        /// Keys are "FullTypeName.PropertyName"; nested objects add their own entries to the same
        /// map, and null values are stored as empty strings.
        /// </summary>
        public DictionaryMap<string, string> GetPropertyNamesAndValuesList(object anyObject,
            DictionaryMap<string, string> currentMap,
            Type assignableInterfaceType)
        {
            foreach (PropertyInfo property in anyObject.GetType().GetProperties())
            {
                if (assignableInterfaceType.IsAssignableFrom(property.PropertyType))
                {
                    // A null nested value adds no entries.
                    object nestedValue = property.GetValue(anyObject, null);
                    if (nestedValue != null)
                    {
                        this.GetPropertyNamesAndValuesList(nestedValue, currentMap, assignableInterfaceType);
                    }
                }
                else
                {
                    object value = property.GetValue(anyObject, null);
                    string stringValue = value == null ? String.Empty : value.ToString();
                    currentMap.Add(anyObject.GetType().FullName + "." + property.Name, stringValue);
                }
            }
            return currentMap;
        }

    }
}
