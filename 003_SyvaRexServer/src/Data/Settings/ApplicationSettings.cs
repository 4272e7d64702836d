using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.Core.Settings;

namespace SyvaRex.Server.Data.Settings
{
	[Serializable]
	[DataContract]
    public class ApplicationSettings : BaseApplicationSettings
	{
		#region Fields

        /// <summary>
        /// DataContractSerializer creates objects without running field initializers. A group
        /// missing from serialized data therefore stays null, not a new instance.
        /// </summary>
        private Security _Security = new Security();
        private GenericTableFormSettings _GenericTableFormSettings = new GenericTableFormSettings();
		private SearchFilterSettings _SearchFilterSettings = new SearchFilterSettings();
		/// <summary>
		/// Both flags start true on new objects. A member missing from DataContract data leaves
		/// them false.
		/// </summary>
		private bool _DisableGenericEntityFormLayoutChanges = true;
		private bool _IncludeProjectVersionInApplicationDataFolderName = true;

		#endregion Fields

		/// <summary>
		/// Gets or sets the security settings.
		/// </summary>
		/// <value>The security.</value>
		[DataMember]
		[Description("Security settings group.")]
		public Security Security
		{
			get { return _Security; }
			set { _Security = value; }
		}

		/// <summary>
		/// Gets or sets the generic table form settings.
		/// </summary>
		/// <value>The generic table form settings.</value>
		[Description("GenericTableForm settings group.")]
		[DataMember]
		public GenericTableFormSettings GenericTableFormSettings
		{
			get { return _GenericTableFormSettings; }
			set { _GenericTableFormSettings = value; }
		}

		/// <summary>
		/// Gets or sets the search filter settings.
		/// </summary>
		/// <value>The search filter settings.</value>
		[Description("SearchFilter settings group.")]
		[DataMember]
		public SearchFilterSettings SearchFilterSettings
		{
			get { return _SearchFilterSettings; }
			set { _SearchFilterSettings = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [disable generic entity form layout changes].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [disable generic entity form layout changes]; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		[Description("Set this property to 'True' if you don't want users change the default GenericEntityForm layout.")]
		[DefaultValue(false)]
		public bool DisableGenericEntityFormLayoutChanges
		{
			get { return _DisableGenericEntityFormLayoutChanges; }
			set { _DisableGenericEntityFormLayoutChanges = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [include project version in application data folder name].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [include project version in application data folder name]; otherwise, <c>false</c>.
		/// </value>
		[DefaultValue(true)]
		[DataMember]
		[Description("Set this property to 'True' if you want to use project's version in the default data folder name.")]
		public bool IncludeProjectVersionInApplicationDataFolderName
		{
			get { return _IncludeProjectVersionInApplicationDataFolderName; }
			set { _IncludeProjectVersionInApplicationDataFolderName = value; }
		}
	}
}
