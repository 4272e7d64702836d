namespace SyvaRex.Client.Controls.Dx.Common.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraVerticalGrid.Rows;
        using SyvaRex.Client.Controls.Dx.Core.Controls;
        using SyvaRex.Client.Widgets.Dx.Layout;
        using SyvaRex.Server.Common.Attributes;
    using SyvaRex.Server.Common.Core.Collections;
    using SyvaRex.Server.Data.Core.Entity;

    /// <summary>
    /// DevExpress counterpart of the data widget helper, adding field creation for entity panels
    /// and vertical grid rows.
    /// </summary>
    public interface IDataWidgetUtils
    {
        Boolean IsModified(IGenericBaseEntity entity, TableLayoutControlCollection list);

        Boolean IsModified(IGenericBaseEntity entity, Object control, Type clazz, Boolean isModified);

        /// <summary>
        /// sumOfHeights is passed by reference and grows by each created field, so callers can size
        /// the panel from the final total.
        /// </summary>
        void CreateField(IContainer components, GenericEntityPanel panel, ref int sumOfHeights, Type propertyType, string controlName, int row);

        /// <summary>
        /// Grid variant returning a repository item rather than placing a control on a panel.
        /// </summary>
        RepositoryItem CreateRepositoryItemField(IContainer components, NcVGridControl panel, ref int sumOfHeights, Type propertyType, string controlName, int row);

        /// <summary>
        /// manyToOneDataSourcesMap supplies the lists that combo boxes bind to, keyed by property
        /// name.
        /// </summary>
        void CreateField(IContainer components, GenericEntityPanel panel, ref int sumOfHeights, PropertyInfo propertyInfo, int row, Type entityType, IDictionary<string, IList> manyToOneDataSourcesMap, EntityAttributesData attributesData);

        RepositoryItem CreateRepositoryItemField(IContainer components, NcVGridControl panel, ref int sumOfHeights, PropertyInfo propertyInfo, int row, Type entityType, IDictionary<string, IList> manyToOneDataSourcesMap, EntityAttributesData attributesData);

        void LoadData(Control control, Object value);

        /// <summary>
        /// 
        /// </summary>
        /// <remarks>
        /// 	<para>Grid cell generator.</para>
        /// 	<para>Works for the following fields:</para>
        /// 	<para>Strings, Byte[], Dates, 'Boolean', Numbers (int, Decimal, double), TextSources</para>
        /// </remarks>
        /// <param name="control"></param>
        /// <param name="value"></param>
        /// <param name="list"></param>
        void LoadData(Control control, object value, IList list);

        DictionaryMap<String, Object> ExtractData(Control.ControlCollection list, IGenericBaseEntity entity);

        /// <summary>
        /// Fills the map it receives by reference and also returns it, so rows can be gathered
        /// recursively into one map.
        /// </summary>
        DictionaryMap<String, Object> ExtractData(NcVGridControl grid, VGridRows list, IGenericBaseEntity entity, ref DictionaryMap<String, Object> map);

		/// <summary>
		/// 
		/// </summary>
		/// <param name="panel">Target control - Contains all controls that need to be loaded with data</param>
		/// <param name="propertyInfo">Information about the entity property that needs to be loaded</param>
		/// <param name="entity">The entity</param>
		/// <param name="manyToOneDataSourcesMap">A map consisting of collections of entities to be set as data sources to combo boxes</param>
		/// <param name="attributesData"> Grid, Mask and tooltip attributes data </param>
        void LoadData(GenericEntityPanel panel, PropertyInfo propertyInfo, IGenericBaseEntity entity,
                              IDictionary<string, IList> manyToOneDataSourcesMap,
                              EntityAttributesData attributesData);

        /// <summary>
        /// Vertical grid counterpart of the panel LoadData above.
        /// </summary>
        void LoadData(NcVGridControl panel, PropertyInfo propertyInfo, IGenericBaseEntity entity, IDictionary<string, IList> manyToOneDataSourcesMap, EntityAttributesData attributesData);
    }
}
