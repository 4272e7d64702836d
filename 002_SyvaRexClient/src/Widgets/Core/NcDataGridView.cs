using System.ComponentModel;
using System.Windows.Forms;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// Represents a standard <see cref="System.Windows.Forms.DataGridView">DataGridView</see> which provides
    /// basic functionality for creating custom 'DataGrids' components
    /// as the need may be.
    /// </summary>
    public class NcDataGridView : DataGridView
    {
        #region fields

        /// <summary>
        /// Only an empty container is created here; it is disposed together with the grid.
        /// </summary>
        private IContainer components;

        #endregion fields


        #region destructor
        ///// <summary>
        ///// Clean up any resources being used.
        ///// </summary>
        ///// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion destructor


        #region initialization

        ///// <summary>
        ///// Required method for Designer support - do not modify
        ///// the contents of this method with the code editor.
        ///// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
        }
        #endregion initialization



        #region construction

        /// <summary>
        /// Initializes a new instance of the 'NcDataGridView' 
        /// </summary>
        public NcDataGridView()
        {
            InitializeComponent();
            // Set after InitializeComponent so every instance draws without a border unless a
            // caller changes the style later.
            BorderStyle = BorderStyle.None;
        }
        #endregion construction
    }
}
