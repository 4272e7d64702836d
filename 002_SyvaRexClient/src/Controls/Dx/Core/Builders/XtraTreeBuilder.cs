/*
 * Sets up a DevExpress TreeList's columns from a column-definition table that
 * AssemblyReader.GetXML reads from the named file. Rows are applied in ascending VisibleIndex
 * order. Each row finds the column by field name, adds it if it is missing, then copies visible
 * index, caption, width, read-only flag and format onto it. After every row is applied, columns
 * left with VisibleIndex -1 are kept out of the customization form. The static helpers turn the
 * type names stored in the table into DevExpress enum values, and unknown names fall back to None.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using SyvaRex.Client.Common.Core.Builders;
using SyvaRex.Client.Controls.Core.TableControl.Utils;
using SyvaRex.Server.Common.Core.Utils;
using TreeList = DevExpress.XtraTreeList.TreeList;

namespace SyvaRex.Client.Controls.Dx.Core.Builders
{
    /// <summary>
    /// Builder class for Xtra TreeList.
    /// </summary>
    public class XtraTreeBuilder : ITreeBuilder
    {
        public void Build(String xmlFilName, Control treeList)
        {
            System.Data.DataTable columns = AssemblyReader.GetXML(xmlFilName);
            // The empty filter keeps every current row, and sorting on VisibleIndex fixes the
            // order in which the rows are applied.
            System.Data.DataView columnsView = new System.Data.DataView(columns, "", "VisibleIndex", System.Data.DataViewRowState.CurrentRows);

            for (int i = 0; i <= columnsView.Count - 1; i++)
            {
                // The control must be a TreeList, or the cast throws. The field-name lookup yields
                // null when no column is bound to that field yet.
                TreeListColumn c = ((TreeList)treeList).Columns[(String)columnsView[i][DataTableUtils.FieldName]];

                // A missing column is added for the field and then read back by the same name, so
                // the settings below reach the new column.
                if(c == null)
                {
                    ((TreeList)treeList).Columns.AddField((String)columnsView[i][DataTableUtils.FieldName]);
                    c = ((TreeList)treeList).Columns[(String)columnsView[i][DataTableUtils.FieldName]];
                }

                if (c != null)
                {
                    // Every listed field must hold a value in each row. The string casts and
                    // Convert calls throw on DBNull rather than skipping the row.
                    c.VisibleIndex = Convert.ToInt32(columnsView[i][DataTableUtils.VisibleIndex]);
                    c.Caption = (String)columnsView[i][DataTableUtils.Caption];
                    c.Width = Convert.ToInt32(columnsView[i][DataTableUtils.Width]);
                    c.OptionsColumn.ReadOnly = Convert.ToBoolean(columnsView[i][DataTableUtils.ReadOnly]);
                    // GetFormatType maps unknown or empty names to FormatType.None, so such
                    // columns get no formatting type.
                    c.Format.FormatType = GetFormatType((String)columnsView[i][DataTableUtils.FormatType]);
                    c.Format.FormatString = (String)columnsView[i][DataTableUtils.FormatString];
                }
            }

            // This runs after the loop, so columns this call added and columns the table never
            // mentioned are both checked.
            HideInvisibleColumns((TreeList)treeList);
        }

        /// <summary>
        /// "None", any unlisted name and null all give SummaryItemType.None, because a null string
        /// falls through to the default branch.
        /// </summary>
        public static SummaryItemType GetSummaryItemType(String type)
        {
            switch (type)
            {
                case "Average": return SummaryItemType.Average;
                case "Count": return SummaryItemType.Count;
                case "Custom": return SummaryItemType.Custom;
                case "Max": return SummaryItemType.Max;
                case "Min": return SummaryItemType.Min;
                case "None": return SummaryItemType.None;
                case "Sum": return SummaryItemType.Sum;
                default: return SummaryItemType.None;
            }
        }

        public static FormatType GetFormatType(String type)
        {
            switch (type)
            {
                case "Numeric": return FormatType.Numeric;
                case "Custom": return FormatType.Custom;
                case "DateTime": return FormatType.DateTime;
                default: return FormatType.None;
            }
        }

        /// <summary>
        /// Columns with VisibleIndex -1 stay in the Columns collection but are no longer offered in
        /// the customization form, so the user cannot bring them back from there.
        /// </summary>
        public static void HideInvisibleColumns(TreeList treeList)
        {
            foreach (TreeListColumn c in treeList.Columns)
            {
                if (c.VisibleIndex == -1)
                {
                    c.OptionsColumn.ShowInCustomizationForm = false;
                }
            }
        }

        public void Build()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
