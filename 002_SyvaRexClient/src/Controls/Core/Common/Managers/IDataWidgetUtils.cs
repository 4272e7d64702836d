namespace SyvaRex.Client.Controls.Core.Common.Managers
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
        using SyvaRex.Server.Common.Core.Collections;
        using SyvaRex.Server.Data.Core.Entity;

    /// <summary>
    /// Moves values between entities and the controls that edit them.
    /// </summary>
    public interface IDataWidgetUtils
    {
        /// <summary>
        /// Compares the entity against the values held in every control of the layout collection.
        /// </summary>
        Boolean IsModified(IGenericBaseEntity entity, TableLayoutControlCollection list);

        /// <summary>
        /// The isModified argument carries the state gathered so far, letting callers chain checks
        /// across controls.
        /// </summary>
        Boolean IsModified(IGenericBaseEntity entity, Object control, Type clazz, Boolean isModified);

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

        /// <summary>
        /// Maps control names to the values they hold.
        /// </summary>
        DictionaryMap<String, Object> ExtractData(Control.ControlCollection list, IGenericBaseEntity entity);

		/// <summary>
		/// Writes values back onto the entity, keyed by control name, the same shape ExtractData
		/// returns.
		/// </summary>
		void UpdateEntity(IGenericBaseEntity entity, DictionaryMap<String, Object> controlNameToValueMap);
    }
}
