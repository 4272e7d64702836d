/*
 * Declares DataTable helpers: building a table from an XML file name or a Type, adding or updating
 * rows from objects, and formatting a DataGridView.
 */
namespace SyvaRex.Client.Controls.Core.TableControl.Utils
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Windows.Forms;
	using SyvaRex.Server.Common.Attributes;

	public interface IDataTableUtils
	{
		DataTable GetDataTableFromXmlFile(String xmlFilName);

		DataTable GetDataTableFromType(Type type);

		DataTable GetDataTableFromType(Type type, SortedDictionary<Int32, EntityAttributesData> sortedPropertiesDictionary);

		/// <summary>
		/// The table is passed by ref, here and in AddDataRow and UpdateDataRow, so the
		/// implementation may replace the caller's DataTable; other references to the old instance
		/// would not see that change.
		/// </summary>
		void FillDataTableWithRows(ref DataTable table, IList list);

		void FillDataTableWithRows<T>(ref DataTable table, IList<T> list);

		void Format(DataGridView table, Type dataType);

		void AddDataRow(ref DataTable dataTable, object data);

		void UpdateDataRow(ref DataTable dataTable, object newData);

		DataRow CreateDataRow(DataTable dataTable, object data, Type type);
	}
}
