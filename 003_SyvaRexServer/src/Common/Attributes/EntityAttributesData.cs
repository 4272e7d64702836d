/*
 * Holds the display and editing settings for one entity property: visibility, lookup type, memo,
 * hyperlink and image use, read-only and required flags, length, format, mask, width and sorting.
 * The constructor fills every value at once. Afterwards the properties read and overwrite them.
 * Only properties marked DataMember take part in data-contract serialization. DateTimeFormat is
 * the one derived value: it is worked out on each read and is never stored.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Data.Core.SearchFilter;

namespace SyvaRex.Server.Common.Attributes
{
	/// <summary>
	/// DataContract makes serialization opt-in, so the unmarked private fields below are not
	/// serialized by the data-contract serializer. Their state crosses through the DataMember
	/// properties instead.
	/// </summary>
	[Serializable,DataContract]
	public class EntityAttributesData
	{
		#region Private Fields

		/// <summary>
		/// Backing fields, each exposed by one property below and all set by the constructor.
		/// </summary>
		private PropertyInfo _PropertyInfo;
		private bool _IsVisible;
		private Type _LookupType;
		private bool _UseMemo;
		private bool _UseHyperlink;
		private Type _DatabaseType;
		private bool _IsReadOnly;
		private bool _IsRequired;
		private bool _IsDefaultEnterEnabled;
		private int _FieldLength;
		private String _CustomFormat;
		private CoreEnums.FormatType _Format;
		private bool _IsListIndex;
		private int? _EditControlWidth;
		private String _Mask;
		private bool _IsNonSortable;
		private bool _IsEditable;
		private bool _UseImageEditable;
		private bool _IsFixedWidth;

		#endregion

        /// <summary>
        /// Parameter order does not follow field order: useMemo comes before lookupType, and
        /// isDefaultEnterEnabled comes before fieldLength. Positional callers must match this
        /// signature. isVisibleOnEditableForm is stored as IsVisible. No argument is checked, so
        /// nulls are kept as given.
        /// </summary>
        public EntityAttributesData( PropertyInfo propertyInfo, bool isVisibleOnEditableForm, bool useMemo,
				Type lookupType, bool isReadOnly, bool isRequired, bool isDefaultEnterEnabled, int fieldLength,
				String customFormat, CoreEnums.FormatType format, bool isListIndex, int? editControlWidth, bool isFixedWidth,
				String mask, bool isNonSortable, bool hasApplyFilterWhenTextChangedAttribute, bool isEditable, bool useImageEditable,bool useHyperlink,
				Type databaseType)
		{
			_PropertyInfo = propertyInfo;
			_IsVisible = isVisibleOnEditableForm;
			_LookupType = lookupType;
			_UseMemo = useMemo;
			_IsReadOnly = isReadOnly;	
			_IsRequired = isRequired;
			_FieldLength = fieldLength;
			_IsDefaultEnterEnabled = isDefaultEnterEnabled;			
			_CustomFormat = customFormat;
			_Format = format;
			_IsListIndex = isListIndex;			
			_EditControlWidth = editControlWidth;
			_IsFixedWidth = isFixedWidth;
			_Mask = mask;
			_IsNonSortable = isNonSortable;
			_IsEditable = isEditable;
			_UseImageEditable = useImageEditable;
			HasApplyFilterWhenTextChangedAttribute = hasApplyFilterWhenTextChangedAttribute;
		    _UseHyperlink = useHyperlink;
		    _DatabaseType = databaseType;
		}

        /// <summary>
        /// Unlike the other properties, the setter is private, so only the constructor or
        /// deserialization can change DatabaseType.
        /// </summary>
        [DataMember]
        public Type DatabaseType
		{
            get { return _DatabaseType; }
            private set { _DatabaseType = value; }
		}

		/// <summary>
		/// Not a DataMember and has no setter, so it is never serialized and is recomputed on every
		/// read.
		/// </summary>
		public String DateTimeFormat
		{
			get
			{
				// Taken from the reading thread's culture, so two threads with different cultures
				// can get different results. For example, when CustomFormat is null under en-US
				// this yields "M/d/yyyy".
				DateTimeFormatInfo generalFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
				// Only a null CustomFormat falls back to the culture pattern. Any other value,
				// including an explicit custom format, is returned unchanged.
				return _CustomFormat == null ? generalFormat.ShortDatePattern : _CustomFormat;
			}
		}

		/// <summary>
		/// The only auto-property; it has no named backing field, and the constructor sets it
		/// directly.
		/// </summary>
		[DataMember]
		public bool HasApplyFilterWhenTextChangedAttribute { get; set; }

		#region Public Properties

		[DataMember]
		public bool IsListIndex
		{
			get { return _IsListIndex; }
			set { _IsListIndex = value; }
		}

		[DataMember]
		public bool IsEditable
		{
			get { return _IsEditable; }
			set { _IsEditable = value; }
		}

		[DataMember]
		public bool IsVisible
		{
			get { return _IsVisible; }
			set { _IsVisible = value; }
		}

		[DataMember]
		public Type LookupType
		{
			get { return _LookupType; }
			set { _LookupType = value; }
		}

		[DataMember]
		public bool IsReadOnly
		{
			get { return _IsReadOnly; }
			set { _IsReadOnly = value; }
		}

		[DataMember]
		public bool IsRequired
		{
			get { return _IsRequired; }
			set { _IsRequired = value; }
		}

		[DataMember]
		public int FieldLength
		{
			get { return _FieldLength; }
			set { _FieldLength = value; }
		}

		[DataMember]
		public String CustomFormat
		{
			get { return _CustomFormat; }
			set { _CustomFormat = value; }
		}

		[DataMember]
		public CoreEnums.FormatType Format
		{
			get { return _Format; }
			set { _Format = value; }
		}

		[DataMember]
		public bool UseMemo
		{
			get { return _UseMemo; }
			set { _UseMemo = value; }
		}

        [DataMember]
        public bool UseHyperlink
        {
            get { return _UseHyperlink; }
            set { _UseHyperlink = value; }
        }

		[DataMember]
		public bool IsDefaultEnterEnabled
		{
			get { return _IsDefaultEnterEnabled; }
			set { _IsDefaultEnterEnabled = value; }
		}

		/// <summary>
		/// Nullable, so a width can be left absent rather than forced to zero.
		/// </summary>
		[DataMember]
		public int? EditControlWidth
		{
			get { return _EditControlWidth; }
			set { _EditControlWidth = value; }
		}

		[DataMember]
		public bool IsFixedWidth
		{
			get { return _IsFixedWidth; }
			set { _IsFixedWidth = value; }
		}

		[DataMember]
		public PropertyInfo PropertyInfo
		{
			get { return _PropertyInfo; }
			set { _PropertyInfo = value; }
		}

		[DataMember]
		public String Mask
		{
			get { return _Mask; }
			set { _Mask = value; }
		}

		[DataMember]
		public bool IsNonSortable
		{
			get { return _IsNonSortable; }
			set { _IsNonSortable = value; }
		}

		[DataMember]
		public bool UseImageEditable
		{
			get { return _UseImageEditable; }
			set { _UseImageEditable = value; }
		}

		#endregion                    
	}
}
