namespace SyvaRex.Client.Widgets.Dx
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Common surface of a memo editor, with value, rich text and layout members.
    /// </summary>
    public interface IMemoEdit
    {
        string Text { get; set; }
        /// <summary>
        /// Whether the edit is read-only
        /// </summary>
        bool ReadOnly { get; set; }
        /// <summary>
        /// Whether the edit is required
        /// </summary>
        bool IsRequiredField { get; set; }

        #region Delegates

        /// <summary>
        /// The type the Value property holds.
        /// </summary>
        Type ValueType { get; set; }
        object Value { get; set; }
        string RtfText { get; set; }
        AnchorStyles Anchor { get; set; }
        Point Location { get; set; }
        string Name { get; set; }
        Size Size { get; set; }
        int TabIndex { get; set; }
        DockStyle Dock { get; set; }

        #endregion

        /// <summary>
		/// Calls the shared providers to set a new error value to show
		/// </summary>
		/// <param name="messages"></param>
		void SetError(string messages);

		/// <summary>
		/// Redraws the control.
		/// </summary>
		void Refresh();

		/// <summary>
		/// The underlying control, used where a real Control instance is needed.
		/// </summary>
		Control MemoEditControl { get; }

		/// <summary>
		/// Returns false when a required field is left empty.
		/// </summary>
		bool ValidateRequiredField();
    }
}
