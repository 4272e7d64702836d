using System;
using System.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
	///<summary>
	///Repository item for <see cref="NcTextEdit"/>
	///</summary>
	public class NcRepositoryItemTextEdit : RepositoryItemTextEdit
	{
		#region Public Constants

		/// <summary>
		/// String representation of the single line TextEdit editor for controls.
		/// </summary>
		public const string NcTextEditName = "NcTextEdit";

		#endregion Public Constants

		#region Private Variables

		private bool _IsRequired;
		private bool _ShouldPublishApplyFilterOnTextChangedEvent;
		private Type _EntityType;

		#endregion Private Variables

		#region Constructor & Destructor

		/// <summary>
		/// Static Constructor
		/// </summary>
		static NcRepositoryItemTextEdit()
		{
			// The static constructor registers the editor before any instance exists, so
			// NcTextEditName resolves to this class pair.
			Register();
		}

		/// <summary>
		/// Public Constructor
		/// </summary>
		public NcRepositoryItemTextEdit()
		{
			RegisterEventHandlers();
		}

		#endregion Constructor & Destructor

		#region Private Methods

		/// <summary>
		/// This method registeres related event handlers
		/// </summary>
		private void RegisterEventHandlers()
		{

		}

		#endregion Private Methods

		#region Public Properties



		/// <summary>
		/// This property tells which editor this repository item belongs to
		/// </summary>
		public override string EditorTypeName
		{
			get
			{
				// This must equal the name passed to Register, and NcTextEdit returns the same
				// constant, so change all three together.
				return NcRepositoryItemTextEdit.NcTextEditName;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this is required
		/// </summary>
		/// <value><c>true</c> if this is required; otherwise, <c>false</c>.</value>
		public bool IsRequired
		{
			get { return _IsRequired; }
			// NcTextEdit.OnValidating checks this against a null EditValue.
			set { _IsRequired = value; }
		}

		/// <summary>
		/// Entity Type
		/// </summary>
		public Type EntityType
		{
			get { return _EntityType; }
			// NcTextEdit publishes only when this is set, and its Name prefixes the event name.
			// For example, a Customer type gives "CustomerTextChanged".
			set { _EntityType = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [should publish apply filter on changed event].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [should publish apply filter on changed event]; otherwise, <c>false</c>.
		/// </value>
		public bool ShouldPublishApplyFilterOnTextChangedEvent
		{
			get { return _ShouldPublishApplyFilterOnTextChangedEvent; }
			set { _ShouldPublishApplyFilterOnTextChangedEvent = value; }
		}

		#endregion Public Properties

		#region Public Methods



		/// <summary>
		/// Registers this editor in the Editor registration information class.
		/// </summary>
		public static void Register()
		{
			Image img = null;
			try
			{
				img = null;
			}
			catch
			{
			}
			// Each call adds an entry for NcTextEditName, linking NcTextEdit, this repository
			// type, and the stock text view info and painter. img stays null, so no image is
			// supplied.
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(NcRepositoryItemTextEdit.NcTextEditName, typeof(NcTextEdit), typeof(NcRepositoryItemTextEdit),
									typeof(DevExpress.XtraEditors.ViewInfo.TextEditViewInfo), new DevExpress.XtraEditors.Drawing.TextEditPainter(), true, img));
		}

		public override void Assign(RepositoryItem item)
		{
			// The base copies the stock settings first. The extra fields are copied only from a
			// source of this type; otherwise they keep their current values.
			base.Assign(item);
			if (item is NcRepositoryItemTextEdit)
			{
				NcRepositoryItemTextEdit source = item as NcRepositoryItemTextEdit;
				_IsRequired = source.IsRequired;
				_ShouldPublishApplyFilterOnTextChangedEvent = source.ShouldPublishApplyFilterOnTextChangedEvent;
				_EntityType = source.EntityType;
			}
		}

		#endregion Public Methods
	}

}
