using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SyvaRex.Client.Common.Controllers;
using SyvaRex.Server.Common.Core.ValueObjects;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
	/// <summary>
	/// Inherits from TextEdit. It is possible to mark a database field as 'not null' and let NcTextEdit
	/// to check if the value it was given is null.
	/// </summary>
	public class NcTextEdit : TextEdit
	{
		#region Private Variables

		/// <summary>
		/// Holds the last published text, so a repeated notification carrying the same text is not
		/// published again.
		/// </summary>
		private string _CurrentText;

		#endregion Private Variables

		#region Static Constructor

		static NcTextEdit()
		{
			// Registration runs even when this type is touched before the repository item type.
			NcRepositoryItemTextEdit.Register();
		}

		#endregion Static Constructor

		#region Constructors & Destructors

		/// <summary>
		/// Creates the instance of NcTextEdit control
		/// </summary>
		public NcTextEdit() : base()
		{
		}

		#endregion Constructors & Destructors

		#region Protected Methods

		/// <summary>
		/// This method handles when the text inside is changed
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Type entityType = Properties.EntityType;
			// Publishing needs the flag, an entity type and text that differs from the last
			// published value. _CurrentText starts null, so the first non-null text always
			// publishes.
			if (Properties.ShouldPublishApplyFilterOnTextChangedEvent && entityType != null && Text != null && !Text.Equals(_CurrentText))
			{
				_CurrentText = Text;
				// Subscribers listen on the entity type name plus "TextChanged". They receive the
				// repository item's Name paired with the new text.
				EventAggregator.GetInstance().Publish(entityType.Name + "TextChanged",
					new Pair<string, string>(Properties.Name, Text));
			}
		}

		#endregion Protected Methods

		#region Public Properties

		/// <summary>
		/// This property tells which visual class handles this type of editor.
		/// </summary>
		public override string EditorTypeName
		{
			get
			{
				return NcRepositoryItemTextEdit.NcTextEditName;
			}
		}

		/// <summary>
		/// TextEdit overrides this property.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new NcRepositoryItemTextEdit Properties
		{
			// This is null unless the underlying repository item is an NcRepositoryItemTextEdit.
			get { return base.Properties as NcRepositoryItemTextEdit; }
		}

		#endregion Public Properties

		#region Protected Methods

		/// <summary>
		/// Thrown when the input inside the text box is invalid
		/// </summary>
		/// <param name="e">Validating arguments <see cref="CancelEventArgs"/></param>
		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			// A cancellation from base validation is kept, and the required check runs only after
			// the base has passed.
			if (e.Cancel)
				return;
			// Only a null EditValue counts as missing.
			if (Properties.IsRequired && EditValue == null)
			{
				// the data is required
				string msg = "The data is required";
				// Inside a grid the message becomes the cell error text; standalone, the editor's.
				ErrorText = msg;
			}
		}

		#endregion
	}
}
