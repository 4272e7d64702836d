/*
 * Builds DataTables by reflection and fills or updates their rows from objects, and sets display
 * formats on grid columns. A schema comes either from an embedded XML layout, whose rows give each
 * column's name, type and expression, or from a type's ordered properties. Rows are filled by
 * reading, for each column, the public property of the same name. Enum objects have their Name
 * localized before they are stored. In CreateDataRow and UpdateDataRow, DateTime.MinValue and the
 * SQL Server minimum date become DBNull. One shared instance is created lazily and can be replaced
 * for tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Controls.Core.TableControl.Utils {
    /**
     * DataTable utility class.
     */

    public class DataTableUtils : IDataTableUtils {
        /// <summary>
        /// These are the column names expected in the layout table. Only FieldName, DataType and
        /// ColumnExpression are read within this class.
        /// </summary>
        public static string FieldName = "FieldName";
        public static string Caption = "Caption";
        public static string Width = "Width";
        public static string VisibleIndex = "VisibleIndex";
        public static string DataType = "DataType";
        public static string ColumnExpression = "ColumnExpression";
        public static string Tag = "Tag";
        public static string ReadOnly = "ReadOnly";
        public static string FormatType = "FormatType";
        public static string FormatString = "FormatString";
        public static string SortIndex = "SortIndex";
        public static Color ColumnReadOnlyColor = Color.WhiteSmoke;

        /// <summary>
        /// Backs GetInstance. SetTestingInstance overwrites it, so later callers receive the
        /// substitute.
        /// </summary>
        private static IDataTableUtils _Instance;

        /// <summary>
        /// Constructor of DataTableUtils class.
        /// </summary>
        public DataTableUtils() {
        }

        /// <summary>
        /// Singleton of DataTableUtils class.
        /// </summary>
        public static IDataTableUtils GetInstance() {
            // The instance is created on the first call and reused afterwards.
            if(_Instance == null) {
                _Instance = new DataTableUtils();
            }
            return _Instance;
        }

        /// <summary>
        /// Passing null here makes the next GetInstance call create a fresh DataTableUtils.
        /// </summary>
        public static void SetTestingInstance(IDataTableUtils newInstance) {
            _Instance = newInstance;
        }

        /// <summary>
        /// Return a DataTable from a xml example: "ResidentLayout.xml".
        /// </summary>
        public DataTable GetDataTableFromXmlFile(String xmlFilName) {
            // TrimEnd strips any trailing run of the characters '.', 'x', 'm' and 'l', not the
            // literal suffix. So "ResidentLayout.xml" gives "ResidentLayout", but "Model.xml"
            // gives "Mode".
            DataTable table = new DataTable(xmlFilName.TrimEnd('.','x','m','l'));
            // Each row of the loaded layout becomes one column of the new table, in row order.
            DataTable dataTable = AssemblyReader.GetXML(xmlFilName);

            foreach(DataRow tableRow in dataTable.Rows) {
                DataColumn column = new DataColumn();
                column.ColumnName = (string)tableRow[FieldName];
                // The DataType cell must hold a name that Type.GetType can resolve, such as
                // "System.String". Because of the direct casts, a DBNull in any of the three cells
                // makes the cast throw.
                column.DataType = System.Type.GetType((string)tableRow[DataType]);
                column.Expression = (string)tableRow[ColumnExpression];
                table.Columns.Add(column);
            }
            return table;
        }

        /// <summary>
        /// Return a DataTable from a typeof(object).
        /// </summary>
        public DataTable GetDataTableFromType(Type type) {
            // The table is named after the type's short name, and columns follow the ascending
            // keys returned by CollectionUtils.SortProperties.
            DataTable table = new DataTable(type.Name);
            SortedDictionary<int, EntityAttributesData> sortedProperties = CollectionUtils.SortProperties(type);

            foreach(KeyValuePair<int, EntityAttributesData> prop in sortedProperties) {
                EntityAttributesData data = prop.Value;

                PropertyInfo property = data.PropertyInfo;
                DataColumn column = new DataColumn();
                string name = property.Name;

                column.ColumnName = name;

                Type propertyType = property.PropertyType;
                
                // DataColumn does not accept Nullable<T>, so the underlying type is used; an int?
                // property becomes an Int32 column that holds DBNull for null values.
                if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition().Equals(typeof (Nullable<>))) {
                    Type nullableType = propertyType;
                    NullableConverter nullableConverter = new NullableConverter(nullableType);
                    column.DataType = nullableConverter.UnderlyingType;
                } else
                    column.DataType = propertyType;

                table.Columns.Add(column);

                // The Id column becomes the primary key unless the type's owner type derives from
                // GenericBaseDTO. That key is what UpdateDataRow's Rows.Find relies on. The owner
                // type is recomputed for each property, but the result is the same every time.
                Type ownerType = EntityUtils.GetInstance().GetOwnerType(type);
                bool isDto = ownerType != null ? typeof (SyvaRex.Server.Data.Core.DTO.GenericBaseDTO).IsAssignableFrom(ownerType) : false;
                if("Id".Equals(name) && !isDto)
                    table.PrimaryKey = new DataColumn[] { column };
            }
            return table;
        }

        /// <summary>
        /// Same as the overload above, except that the caller supplies the property order and
        /// subset instead of SortProperties.
        /// </summary>
        public DataTable GetDataTableFromType(Type type, SortedDictionary<int, EntityAttributesData> sortedPropertiesDictionary) {
            DataTable table = new DataTable(type.Name);

            foreach(KeyValuePair<int, EntityAttributesData> prop in sortedPropertiesDictionary) {
                EntityAttributesData data = prop.Value;

                PropertyInfo property = data.PropertyInfo;
                DataColumn column = new DataColumn();
                string name = property.Name;

                column.ColumnName = name;

                Type propertyType = property.PropertyType;

                if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition().Equals(typeof (Nullable<>))) {
                    Type nullableType = propertyType;
                    NullableConverter nullableConverter = new NullableConverter(nullableType);
                    column.DataType = nullableConverter.UnderlyingType;
                } else
                    column.DataType = propertyType;

                table.Columns.Add(column);

                Type ownerType = EntityUtils.GetInstance().GetOwnerType(type);
                bool isDto = ownerType != null ? typeof (SyvaRex.Server.Data.Core.DTO.GenericBaseDTO).IsAssignableFrom(ownerType) : false;
                if("Id".Equals(name) && !isDto)
                    table.PrimaryKey = new DataColumn[] { column };
            }
            return table;
        }

        /// <summary>
        /// A null list or table does nothing. Each item's own runtime type is used, so mixed types
        /// are allowed, and a null item throws at GetType. AcceptChanges after the loop leaves the
        /// new rows Unchanged rather than Added.
        /// </summary>
        public void FillDataTableWithRows(ref DataTable table, IList list) {
            if(list != null && table != null) {
                for(int i = 0; i < list.Count; i++) {
                    object instance = list[i];
                    Type type = instance.GetType();

                    DataRow row = CreateDataRow(table, instance, type);
                    table.Rows.Add(row);
                }
                // close table bindings
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// Same as the non-generic overload, but the items are read from a typed list.
        /// </summary>
        public void FillDataTableWithRows<T>(ref DataTable table, IList<T> list) {
            if(list != null && table != null) {
                for(int i = 0; i < list.Count; i++) {
                    T instance = list[i];
                    table.Rows.Add(CreateDataRow(table, instance, instance.GetType()));
                }
                // close data table bindings
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// Looks up a public property by exact column name for each column. Columns without a match
        /// keep the new row's default value, and null values become DBNull. The row is returned
        /// unattached, so the caller must add it to the table.
        /// </summary>
        public DataRow CreateDataRow(DataTable table, Object data, Type type) {
            DataRow row = table.NewRow();

            for(int i = 0; i < table.Columns.Count; i++) {
                PropertyInfo property = type.GetProperty(table.Columns[i].ColumnName);
                if(property != null) {
                    object value = property.GetValue(data, null);
                    if(value != null) {
                        // The displayed name of enum entities is localized dynamically.

                        if(value is EnumObject) {
                            // The localization key is the id's type full name with '.' and '+'
                            // replaced by '_', followed by '_' and the id's string form. For
                            // example, a type Ns.Owner+State with id Open gives
                            // "Ns_Owner_State_Open".
                            EnumObject e = (EnumObject) value;
                            object id = e.Id;
                            string enumName = id.GetType().FullName;
                            string propKey = enumName.Replace(".", "_").Replace("+", "_") + "_" + id;
                            // Name is set on the EnumObject instance itself, so the source object
                            // also sees the localized name, and that same object is stored in the
                            // row.
                            e.Name = SyvaRex.Client.Common.Utils.Enums.EnumManager.LocalizeEnumeration(propKey, SyvaRex.Server.Common.Core.Localization.LocalizationManager.CommonLocalizationResourceManager, SyvaRex.Server.Common.Core.Localization.LocalizationManager.LocalizationResourceManager);

                            row[i] = value;
                        } else if(value is DateTime?) {
                            // A boxed DateTime? is a plain boxed DateTime, so any non-null
                            // DateTime value reaches this branch.
                            DateTime? valueDate = (DateTime?) value;

                            if(valueDate == null)
                                row[i] = DBNull.Value;
                            else {
                                // DateTime.MinValue and DateTimeUtils.SqlServerMinDateValue are
                                // both stored as DBNull, and continue moves on to the next column.
                                if(valueDate.HasValue)
                                    if(valueDate.Value.Equals(DateTime.MinValue) || ((DateTime?)value).Value.Equals(DateTimeUtils.SqlServerMinDateValue)) {
                                        row[i] = DBNull.Value;
                                        continue;
                                    }
                                row[i] = value;
                            }
                        } else {
                            row[i] = value;
                        }
                    } else {
                        row[i] = DBNull.Value;
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// For each grid column, a custom format attribute on the property of the same name in
        /// dataType takes priority. Otherwise the FormatType maps to a standard .NET format string
        /// (g, D, d, t, N); None and unmapped values leave the existing format unchanged.
        /// </summary>
        public void Format(DataGridView table, Type dataType) {
            for(int i = 0; i < table.Columns.Count; i++) {
                DataGridViewColumn column = table.Columns[i];

                string customFormat = AttributeManager.Instance().CustomFormatAttributeValue(dataType, column.Name);
                CoreEnums.FormatType formatType = AttributeManager.Instance().FormatAttributeValue(dataType, column.Name);

                if(customFormat != null) {
                    column.DefaultCellStyle.Format = customFormat;
                }
                else {
                    switch(formatType) {
                        case CoreEnums.FormatType.None :
                            // Inside the switch, continue simply moves on to the next column.
                            continue;
                        case CoreEnums.FormatType.GeneralDateShortTime :
                            column.DefaultCellStyle.Format = "g";
                            continue;
                        case CoreEnums.FormatType.DateLong :
                            column.DefaultCellStyle.Format = "D";
                            continue;
                        case CoreEnums.FormatType.DateShort :
                            column.DefaultCellStyle.Format = "d";
                            continue;
                        case CoreEnums.FormatType.Time :
                            column.DefaultCellStyle.Format = "t";
                            continue;
                        case CoreEnums.FormatType.Numeric :
                            column.DefaultCellStyle.Format = "N";
                            continue;
                        default :
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Works like CreateDataRow, but dates get no special handling, so DateTime.MinValue is
        /// stored as is. A null data argument throws at GetType.
        /// </summary>
        public void AddDataRow(ref DataTable dataTable, object data) {

            Type dataType = data.GetType();
            DataRow dataRow = dataTable.NewRow();

            for(int x = 0; x < dataTable.Columns.Count; x++) {
                PropertyInfo propInfo = dataType.GetProperty(dataTable.Columns[x].ColumnName);

                if(propInfo != null) {
                    object value = propInfo.GetValue(data, null);
                    if(value != null) {
                        // The displayed name of enum entities is localized dynamically.

                        if(value is EnumObject) {
                            EnumObject e = (EnumObject) value;
                            // This prop change the name entry based on language.
                            // Retrieve the type from the PK.
                            object id = e.Id;
                            string enumName = id.GetType().FullName;
                            // Replace to keep the same convention with localization.
                            string propKey = enumName.Replace(".", "_").Replace("+", "_") + "_" + id;
                            e.Name = SyvaRex.Client.Common.Utils.Enums.EnumManager.LocalizeEnumeration(propKey, SyvaRex.Server.Common.Core.Localization.LocalizationManager.CommonLocalizationResourceManager, SyvaRex.Server.Common.Core.Localization.LocalizationManager.LocalizationResourceManager);
                        }

                        dataRow[x] = value;
                    } else {
                        dataRow[x] = DBNull.Value;
                    }
                }
            }
            // AcceptChanges commits every pending change in the table, not only this row.
            dataTable.Rows.Add(dataRow);
            // close data table bindings.
            dataTable.AcceptChanges();
        }

        /// <summary>
        /// Finds the row through the Id property and Rows.Find. This needs a primary key on the
        /// table, as set by GetDataTableFromType for non-DTO owners, and an Id property on newData.
        /// </summary>
        public void UpdateDataRow(ref System.Data.DataTable dataTable, object newData) {
            // select row based on pk
            Type dataType = newData.GetType();
            PropertyInfo propInfo = dataType.GetProperty("Id");
            object pKValue = propInfo.GetValue(newData, null);
            DataRow dataRow = dataTable.Rows.Find(pKValue);

            // If no row has that key, nothing is changed and AcceptChanges is not called.
            if(dataRow != null) {
                for(int x = 0; x < dataTable.Columns.Count; x++) {
                    PropertyInfo propInfoNew = dataType.GetProperty(dataTable.Columns[x].ColumnName);
                    if(propInfoNew != null) {
                        object value = propInfoNew.GetValue(newData, null);
                        if(value != null) {
                            // The displayed name of enum entities is localized dynamically.
                            if(value is EnumObject) {
                                EnumObject e = (EnumObject) value;
                                // This prop change the name entry based on language.
                                // Retrieve the type from the PK.
                                object id = e.Id;
                                string enumName = id.GetType().FullName;
                                // Replace to keep the same convention with localization.
                                string propKey = enumName.Replace(".", "_").Replace("+", "_") + "_" + id;
                                ((EnumObject) value).Name = SyvaRex.Client.Common.Utils.Enums.EnumManager.LocalizeEnumeration(propKey, SyvaRex.Server.Common.Core.Localization.LocalizationManager.CommonLocalizationResourceManager, SyvaRex.Server.Common.Core.Localization.LocalizationManager.LocalizationResourceManager);
                                // The matched row is overwritten column by column using the same
                                // enum, date and null rules as CreateDataRow.
                                dataRow[x] = value;
                            } else if(value is DateTime?) {
                                DateTime? valueDate = (DateTime?) value;

                                if(valueDate == null)
                                    dataRow[x] = DBNull.Value;
                                else {
                                    if(valueDate.HasValue)
                                        if(valueDate.Value.Equals(DateTime.MinValue) || ((DateTime?)value).Value.Equals(DateTimeUtils.SqlServerMinDateValue)) {
                                            dataRow[x] = DBNull.Value;
                                            continue;
                                        }
                                    dataRow[x] = value;
                                }
                            } else {
                                dataRow[x] = value;
                            }
                        } else {
                            dataRow[x] = DBNull.Value;
                        }
                    }
                }
                // close data table bindings.
                dataTable.AcceptChanges();
            }
        }
    }
}
