/*
 * Copies DataTable rows into new objects of type T. Each column is matched to a public property
 * with exactly the same name, case-sensitive. DBNull becomes null, and a column with no matching
 * writable property is skipped. A property with no matching column keeps the value the
 * parameterless constructor gave it. The single-row overloads take column names and positions from
 * the converter's own table, so the row passed in has to share that column layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace SyvaRex.Server.Data.Core.Entity
{
    public class DataRowToPocoConverter
    {
        private readonly DataTable _DataSource;

        public DataRowToPocoConverter(DataTable dataSource)
        {
            _DataSource = dataSource;
        }

        /// <summary>
        /// To Poco object list
        /// </summary>
        public List<T> ToPocoObjectList<T>() where T : new()
        {
            var result = new List<T>();
            // Converts every row in table order; an empty table gives an empty list.
            for (int i = 0; i <= _DataSource.Rows.Count - 1; i++)
            {
                T obj = new T();

                for (int j = 0; j <= _DataSource.Columns.Count - 1; j++)
                {
                    DataColumn dbCol = _DataSource.Columns[j];

                    // Properties are looked up again for every column of every row, so the cost
                    // grows with rows times columns times properties.
                    foreach (PropertyInfo pInfo in obj.GetType().GetProperties())
                    {
                        if (pInfo.Name == dbCol.ColumnName)
                        {
                            Object value = _DataSource.Rows[i][j];

                            // Replaces DBNull with null, so a reference or nullable property
                            // receives null rather than the DBNull object.
                            if (value.Equals(System.DBNull.Value))
                            {
                                value = null;
                            }

                            // A read-only property with the column's name ends the search for that
                            // column without an error and leaves the property untouched.
                            if (!pInfo.CanWrite)
                            {
                                break;
                            }

                            // Reflection does not convert between unrelated types, so a value that
                            // does not fit the property, such as a string for an int property,
                            // makes SetValue throw ArgumentException.
                            pInfo.SetValue(obj, value, null);
                            break;
                        }
                    }

                }
                result.Add(obj);
            }
            return result;
        }

        /// <summary>
        /// To Poco object
        /// </summary>
        public T ToPocoObject<T>(DataRow dataRow) where T : new()
        {
            T obj = new T();

            // Column j of the converter's table supplies the property name, and dataRow[j]
            // supplies the value, so both must refer to the same column.
            for (int j = 0; j <= _DataSource.Columns.Count - 1; j++)
            {
                DataColumn dbCol = _DataSource.Columns[j];

                foreach (PropertyInfo pInfo in obj.GetType().GetProperties())
                {
                    if (pInfo.Name == dbCol.ColumnName)
                    {
                        Object value = dataRow[j];

                        if (value.Equals(System.DBNull.Value))
                        {
                            value = null;
                        }

                        if (!pInfo.CanWrite)
                        {
                            break;
                        }

                        pInfo.SetValue(obj, value, null);
                        break;
                    }
                }

            }

            return obj;
        }

        /// <summary>
        /// To Poco object
        /// </summary>
        public T ToPocoObject<T>(DataRowView dataRow) where T : new()
        {
            T obj = new T();

            for (int j = 0; j <= _DataSource.Columns.Count - 1; j++)
            {
                DataColumn dbCol = _DataSource.Columns[j];

                foreach (PropertyInfo pInfo in obj.GetType().GetProperties())
                {
                    if (pInfo.Name == dbCol.ColumnName)
                    {
                        Object value = dataRow[j];

                        if (value.Equals(System.DBNull.Value))
                        {
                            value = null;
                        }

                        if (!pInfo.CanWrite)
                        {
                            break;
                        }

                        pInfo.SetValue(obj, value, null);
                        break;
                    }
                }

            }

            return obj;
        }
    }
}
