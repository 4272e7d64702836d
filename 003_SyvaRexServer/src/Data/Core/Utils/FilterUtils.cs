/*
 * Converts a filter description between a FilterDescription object and its XML form. ProcessXML
 * copies the root's version and operator attributes and turns each property child into one
 * FilterItem, keyed by property name. ParseXmlDoc does the reverse, writing a filterDescription
 * root with version 2.0 and one property element per item that has values. Values appear as enum
 * names, entity ids, from/to dates, a period name or plain text. The private writers share one
 * convention: the element being filled is the root's last child, so a property element must be
 * appended before its values are added.
 */
using System;
using System.Collections;
using System.Xml;
using log4net;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Common.Core.Collections;
using System.Collections.Generic;
using System.Threading;

namespace SyvaRex.Server.Data.Core.Utils
{
    public class FilterUtils
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof (FilterUtils));

        /// <summary>
        /// Parses the XML text into a new FilterDescription, choosing how to read each item's
        /// values by case. Enum types get EnumObject values, and types that have a primary key type
        /// get converted ids. Other types with nested value elements get date intervals or periods,
        /// and items holding only text get a value converted by ValueByTypeConverter. Text that is
        /// not well-formed XML throws from LoadXml.
        /// </summary>
        public static FilterDescription ProcessXML(string xmlText)
        {
            FilterDescription filterDescription = new FilterDescription();
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document does not fetch external resources such as a DTD or
            // entities that the input text references.
            doc.XmlResolver = null;
            doc.LoadXml(xmlText);
            XmlNodeList nodes = doc.ChildNodes;

            // Operator and version come from the first document-level node, which is the root
            // element unless the text starts with an XML declaration or a comment.
            SetOperator(nodes, filterDescription);
            
            foreach(XmlNode n in nodes)
            {
                XmlNodeList itemChildren = n.ChildNodes;
                foreach(XmlNode item in itemChildren)
                {
                    // The item's first child, used below as the text of items that hold plain text
                    // rather than nested value elements.
                    XmlNode xmlValue = item.FirstChild;
                    XmlAttributeCollection itemAttributes = item.Attributes;

                    FilterItem filterItem = new FilterItem();
                    SetFilterItemPropertyTypeAndName(itemAttributes, filterItem);
                    XmlNodeList valueList = item.ChildNodes;
                    // For <property name="Code" type="...">abc</property>, valueList holds one
                    // text node with no children, so the later branch converts "abc". For
                    // <property ...><v>5</v></property>, the v element has a text child and takes
                    // the nested path.
                    if(valueList.Count > 0)
                    {
                        if(filterItem.PropertyType.IsEnum)
                        {
                            AddEnumerationValues(filterItem, valueList);
                        }
                        else
                        {
                            // A non-null primary key type marks the property as an entity
                            // reference, so its nested values are parsed as ids. Otherwise, nested
                            // values are read as date bounds or a period.
                            Type idType = AttributeManager.Instance().PrimaryKeyTypeAttributeValue(filterItem.PropertyType);
                            foreach(XmlNode xmlNode in valueList)
                                if(xmlNode != null && xmlNode.HasChildNodes)
                                {
                                    foreach(XmlNode value in xmlNode.ChildNodes)
                                    {
                                        if(idType != null)
                                        {
                                            AddManyToOneId(filterItem, idType, value);
                                        }
                                        else
                                        {
                                            // The enclosing element's name (from, to or period)
                                            // decides how the text is used.
                                            AddDateIntervalOrPeriod(filterItem, xmlNode, value);
                                        }
                                        _Log.Info("Id: " + value.Value);
                                    }
                                }
                                else if(xmlNode != null)
                                {
                                    // Empty or missing text becomes null before conversion.
                                    string value = (xmlValue != null) && !string.IsNullOrEmpty(xmlValue.Value) ? xmlValue.Value : null;
                                    filterItem.Values.Add(ValueByTypeConverter.GetValue(filterItem.PropertyType, value));
                                }
                        }
                    }
                    else
                    {
                        // An item with no child nodes at all, such as an empty property element,
                        // gets one value converted from null.
                        string value = (xmlValue != null) && !string.IsNullOrEmpty(xmlValue.Value) ? xmlValue.Value : null;
                        filterItem.Values.Add(ValueByTypeConverter.GetValue(filterItem.PropertyType, value));
                    }

                    FilterItem oldFilterItem;
                    // TryGetValue leaves oldFilterItem null when the name is new. When a property
                    // name repeats, the new item is dropped and the first item is only marked
                    // ContainsBlanks. An item without a name attribute has a null key, which the
                    // dictionary rejects with an exception.
                    filterDescription.Properties.TryGetValue(filterItem.PropertyName, out oldFilterItem);
                    if(oldFilterItem != null)
                    {
                        oldFilterItem.ContainsBlanks = true;
                    }
                    else
                    {
                        filterDescription.Properties.Add(filterItem.PropertyName, filterItem);
                    }
                }
            }

            return filterDescription;
        }

        /// <summary>
        /// Stores the "(NonBlanks)" and "(Blanks)" markers as plain strings. Any other text becomes
        /// an id of idType through EntityUtils.GetIdValue.
        /// </summary>
        private static void AddManyToOneId(FilterItem item, Type idType, XmlNode value)
        {
            if(value.Value != null && value.Value.Equals("(NonBlanks)") || value.Value.Equals("(Blanks)"))
            {
                item.Values.Add(value.Value);
            }
            else
            {
                item.Values.Add(EntityUtils.GetInstance().GetIdValue(value.Value, idType));
            }
        }

        /// <summary>
        /// Chooses by the name of the enclosing element. A from element starts a DateInterval with
        /// only a start date. A to element completes the first value or starts an interval with
        /// only an end date. A period element adds the interval that DateIntervalUtils computes for
        /// the named Interval. Dates are parsed in the current thread culture, which must match the
        /// culture used when ParseXmlDoc wrote them. Other element names add nothing.
        /// </summary>
        private static void AddDateIntervalOrPeriod(FilterItem item, XmlNode xmlNode, XmlNode value)
        {
            IFormatProvider culture = Thread.CurrentThread.CurrentCulture;
            if(xmlNode.Name.Equals("from"))
            {
                item.Values.Add(new DateInterval(DateTime.Parse(value.Value,culture), null));
            }
            else if(xmlNode.Name.Equals("to"))
            {
                // When a from element came first, Values[0] is its DateInterval and this end date
                // completes it; the cast assumes the first value is a DateInterval.
                if(item.Values.Count > 0)
                {
                    DateInterval ii = (DateInterval)item.Values[0];
                    ii.ToDate = DateTime.Parse(value.Value,culture);
                }
                else
                {
                    item.Values.Add(new DateInterval(null, DateTime.Parse(value.Value,culture)));
                }
            }
            else if(xmlNode.Name.Equals("period"))
            {
                string periodString = value.Value;
                try
                {
                    CoreEnums.Interval interval = (CoreEnums.Interval)(Enum.Parse(typeof (CoreEnums.Interval), periodString));
                    item.Values.Add(DateIntervalUtils.GetDateIntervalBySettingMsToZero(interval));
                }
                catch(Exception e)
                {
                    // A name that is not an Interval member is written to the console, and no
                    // value is added.
                    Console.WriteLine(e);
                }
            }
        }

        /// <summary>
        /// Copies the type attribute, resolved to a Type by ReflectionManager.ClassForName, and the
        /// name attribute onto the item. Other attributes are only logged, and a missing attribute
        /// leaves its property null.
        /// </summary>
        private static void SetFilterItemPropertyTypeAndName(XmlAttributeCollection attributes, FilterItem item)
        {
            string attName;
            foreach(XmlAttribute att in attributes)
            {
                attName = att.Name;
                if(attName.Equals("type"))
                {
                    item.PropertyType = ReflectionManager.GetInstance().ClassForName(att.Value);
                }
                else if(attName.Equals("name"))
                {
                    item.PropertyName = att.Value;
                }
                _Log.Debug("Type and name:" + attName + " " + att.Value);
            }
        }

        /// <summary>
        /// Only the version and operator attributes are read; others are ignored.
        /// </summary>
        private static void SetOperator(XmlNodeList nodes, FilterDescription filterDescription)
        {
            string attributeName;
            XmlAttributeCollection filterDescriptionAttributes = nodes[0].Attributes;
            foreach(XmlAttribute attribute in filterDescriptionAttributes)
            {
                attributeName = attribute.Name;
                if(attributeName.Equals("version"))
                {
                    filterDescription.Version = attribute.Value;
                }
                else if(attributeName.Equals("operator"))
                {
                    // Compared after ToUpper, so "or" and "Or" give Or, while any other text, such
                    // as "xor", gives And.
                    filterDescription.Operator = (attribute.Value.ToUpper().Equals("OR")) ? SearchOperator.Or : SearchOperator.And;
                }
            }
        }

        /// <summary>
        /// Each value element with children yields one EnumObject per child, with Id and Name both
        /// set to the child's text. For example, &lt;v0&gt;A&lt;/v0&gt;&lt;v1&gt;B&lt;/v1&gt; gives
        /// two objects named A and B. Value elements without children are skipped.
        /// </summary>
        private static void AddEnumerationValues(FilterItem item, XmlNodeList valueNodes)
        {
            foreach(XmlNode xmlNode in valueNodes)
                if(xmlNode != null && xmlNode.HasChildNodes)
                {
                    foreach(XmlNode enumNode in xmlNode.ChildNodes)
                    {
                        string idName = enumNode.Value;
                        EnumObject eObj = new EnumObject();
                        eObj.Id = idName;
                        eObj.Name = idName;
                        item.Values.Add(eObj);
                    }
                }
        }

        /// <summary>
        /// Builds the XML form of a filter description, the inverse of ProcessXML. The periods map
        /// is looked up by the property's type and name, and a period that is not a DateInterval is
        /// written in place of the item's dates. Properties with an empty Values list produce no
        /// element, and plain-typed properties write only their first value.
        /// </summary>
        public static XmlDocument ParseXmlDoc(FilterDescription filterDescription, DictionaryMap<PropertyInfoLight, object> periods)
        {
            Dictionary<string, FilterItem> properties = filterDescription.Properties;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<filterDescription/>");
            XmlAttribute attributeOperator = doc.CreateAttribute("operator");
            attributeOperator.Value = filterDescription.Operator.ToString();
            XmlAttribute attributeVersion = doc.CreateAttribute("version");
            // Written as "2.0" whatever Version the description holds.
            attributeVersion.Value = "2.0";

            doc.DocumentElement.SetAttributeNode(attributeVersion);
            doc.DocumentElement.SetAttributeNode(attributeOperator);

            foreach(KeyValuePair<string, FilterItem> entry in properties)
            {
                string propertyName = entry.Key;
                FilterItem filterItem = entry.Value;
                Type propertyType = filterItem.PropertyType;
                IList values = filterItem.Values;
                object period = periods[new PropertyInfoLight(propertyType, propertyName)];
                if(values.Count > 0)
                {
                    // Enum and entity properties produce the same output: a property element
                    // followed by v or v0..vn elements holding enum ids or entity ids.
                    if(propertyType.IsEnum)
                    {
                        CreatePropertyElement(doc, propertyType, propertyName);
                        HandleManyToOne(doc, values);
                    }
                    else if(typeof (IGenericBaseEntity).IsAssignableFrom(propertyType))
                    {
                        CreatePropertyElement(doc, propertyType, propertyName);
                        HandleManyToOne(doc, values);
                    }
                    else if(propertyType.Equals(typeof (DateTime)))
                    {
                        HandleDateTimeComponents(doc, values, period, propertyType, propertyName);
                    }
                    else if(propertyType.Equals(typeof (DateTime?)))
                    {
                        HandleNullableDateTimeComponents(doc, values, period, propertyType, propertyName);
                    }
                    else
                    {
                        object value = values[0];
                        // Null values and empty strings write nothing, not even the property
                        // element. Any other value is written with ToString.
                        if (!(value is string && string.IsNullOrEmpty((string)value)))
                        {
                            if (value != null)
                            {
                                XmlElement propertyElement = CreatePropertyElement(doc, propertyType, propertyName);

                                XmlText valueContent = doc.CreateTextNode(value.ToString());
                                // CreatePropertyElement has already appended this element, so
                                // appending it again leaves it as the last child, which LastChild
                                // then returns to receive the text.
                                doc.DocumentElement.AppendChild(propertyElement);
                                XmlNode lastChild = doc.DocumentElement.LastChild;
                                lastChild.AppendChild(valueContent);
                            }
                        }
                    }
                }
            }
            return doc;
        }

        /// <summary>
        /// Produces the same output as HandleDateTimeComponents; for a Nullable&lt;DateTime&gt;,
        /// the HasValue checks agree with the null checks.
        /// </summary>
        private static void HandleNullableDateTimeComponents(XmlDocument doc, IList values, object period, Type propertyType, String propertyName)
        {
            if((period == null) || (period is DateInterval))
            {
                if(values[0] is DateInterval)
                {
                    DateInterval dateInterval = (DateInterval)values[0];
                    if((dateInterval.FromDate != null) || (dateInterval.ToDate != null))
                    {
                        CreatePropertyElement(doc, propertyType, propertyName);
                    }

                    if((dateInterval.FromDate != null) && dateInterval.FromDate.HasValue)
                    {
                        DateTime fromDate = dateInterval.FromDate.Value;

                        XmlElement fromElement = doc.CreateElement("from");
                        AddTextAsValue(doc, fromDate, fromElement);
                    }
                    if((dateInterval.ToDate != null) && dateInterval.ToDate.HasValue)
                    {
                        DateTime toDate = dateInterval.ToDate.Value;

                        XmlElement toElement = doc.CreateElement("to");
                        AddTextAsValue(doc, toDate, toElement);
                    }
                }
            }
            else
            {
                CreatePropertyElement(doc, propertyType, propertyName);

                XmlElement periodElement = doc.CreateElement("period");
                AddTextAsValue(doc, period, periodElement);
            }
        }

        /// <summary>
        /// With no period, or a DateInterval as period, writes the first value's interval as from
        /// and to elements. The property element is created only when at least one bound is set. A
        /// first value that is not a DateInterval writes nothing. Dates are written with
        /// DateTime.ToString in the current culture. For example, an interval with only FromDate
        /// set yields a property element holding a single from element.
        /// </summary>
        private static void HandleDateTimeComponents(XmlDocument doc, IList values, object period, Type propertyType, String propertyName)
        {
            if((period == null) || (period is DateInterval))
            {
                if(values[0] is DateInterval)
                {
                    DateInterval dateInterval = (DateInterval)values[0];
                    if((dateInterval.FromDate != null) || (dateInterval.ToDate != null))
                    {
                        CreatePropertyElement(doc, propertyType, propertyName);
                    }

                    if(dateInterval.FromDate != null)
                    {
                        DateTime fromDate = dateInterval.FromDate.Value;

                        XmlElement fromElement = doc.CreateElement("from");
                        AddTextAsValue(doc, fromDate, fromElement);
                    }
                    if(dateInterval.ToDate != null)
                    {
                        DateTime toDate = dateInterval.ToDate.Value;

                        XmlElement toElement = doc.CreateElement("to");
                        AddTextAsValue(doc, toDate, toElement);
                    }
                }
            }
            else
            {
                // Any other period object, such as an Interval enum value, is written with
                // ToString inside a period element, and the stored values are ignored. ProcessXML
                // reads it back with Enum.Parse.
                CreatePropertyElement(doc, propertyType, propertyName);

                XmlElement periodElement = doc.CreateElement("period");
                AddTextAsValue(doc, period, periodElement);
            }
        }

        /// <summary>
        /// Writes a single value as &lt;v&gt; and several as &lt;v0&gt;, &lt;v1&gt; and so on; ids
        /// 5 and 7 give &lt;v0&gt;5&lt;/v0&gt;&lt;v1&gt;7&lt;/v1&gt;. ProcessXML reads every child
        /// that has content, so it accepts either naming. The values go into the root's last child,
        /// so the caller must have just appended the property element.
        /// </summary>
        private static void HandleManyToOne(XmlDocument doc, IList values)
        {
            if(values.Count > 1)
            {
                for(int i = 0; i < values.Count; i++)
                {
                    object id = values[i];
                    XmlElement valueElement = doc.CreateElement("v" + i);
                    AddIdOrEnumAsValue(doc, id, valueElement);
                }
            }
            else
            {
                object id = values[0];
                XmlElement valueElement = doc.CreateElement("v");
                AddIdOrEnumAsValue(doc, id, valueElement);
            }
        }

        /// <summary>
        /// EnumObject values are written by their Id, which AddEnumerationValues sets from the enum
        /// name when reading. Other values, such as entity ids, are written with their own
        /// ToString.
        /// </summary>
        private static void AddIdOrEnumAsValue(XmlDocument doc, object id, XmlNode valueElement)
        {
            EnumObject eo = null;
            if(id is EnumObject)
            {
                eo = (EnumObject)id;
            }

            if(eo != null)
            {
                AddTextAsValue(doc, eo.Id, valueElement);
            }
            else
            {
                AddTextAsValue(doc, id, valueElement);
            }
        }

        /// <summary>
        /// Appends valueElement to the root's last child, which must be the current property
        /// element. It then finds valueElement again as that element's last child and puts
        /// obj.ToString() into it as text, so a null obj throws.
        /// </summary>
        private static void AddTextAsValue(XmlDocument doc, object obj, XmlNode valueElement)
        {
            XmlText newValue;
            newValue = doc.CreateTextNode(obj.ToString());
            doc.DocumentElement.LastChild.AppendChild(valueElement);
            XmlNode child = doc.DocumentElement.LastChild.LastChild;
            child.AppendChild(newValue);
        }

        /// <summary>
        /// Writes the type as class plus assembly name from ReflectionManager, so ProcessXML can
        /// resolve it again through ClassForName. The element is appended to the root as its last
        /// child before being returned.
        /// </summary>
        private static XmlElement CreatePropertyElement(XmlDocument doc, Type propertyType, string propertyName)
        {
            XmlElement propertyElement = doc.CreateElement("property");

            XmlAttribute propertyNameAttribute = doc.CreateAttribute("name");
            propertyNameAttribute.Value = propertyName;
            XmlAttribute propertyTypeAttribute = doc.CreateAttribute("type");
            string nsQualifiedClass = ReflectionManager.GetInstance().CreateClassPlusAssemblyName(propertyType);
            propertyTypeAttribute.Value = nsQualifiedClass;
            propertyElement.SetAttributeNode(propertyNameAttribute);
            propertyElement.SetAttributeNode(propertyTypeAttribute);
            doc.DocumentElement.AppendChild(propertyElement);
            return propertyElement;
        }
    }
}
