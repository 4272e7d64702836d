/*
 * A user control that pairs two DevExpress lookup editors over one list: the left editor shows and
 * searches a code column, and the right one a name column. Both use the same value member, so a
 * pick in either editor selects the same item. Each editor's TextChanged copies its EditValue into
 * the other editor and then raises SynchronizedLookUpEditTextChanged. Init, or the DataSource
 * setter, binds the list; Init also sizes the popup columns from the control's width at the time
 * of the call. When IsRequiredField is set, the Validating event runs ValidateRequiredField, which
 * reports null, empty and "0" values as missing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using DevExpress.XtraEditors.Controls;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcDoubleLookUpEdit : UserControl
    {
        /// <summary>
        /// Share of the width given to the code editor and the code columns; for a width of 500,
        /// code gets 100 and name gets 400.
        /// </summary>
        private const double CLeftRightFactor = 0.2;

        private IList _DataSource;

        private bool _CustomReadOnly;
        protected bool _IsRequiredField = false;

        public delegate void SynchronizedLookUpEditTextChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Backing delegate for SynchronizedLookUpEditTextChanged; both accessors below update it
        /// without a lock.
        /// </summary>
        private SynchronizedLookUpEditTextChangedHandler ht;

        public event SynchronizedLookUpEditTextChangedHandler SynchronizedLookUpEditTextChanged
        {
            // Compare-and-swap loop: combines the handler with the delegate last read and stores
            // the result only if ht still holds that delegate; if another thread changed ht in
            // between, CompareExchange returns the newer delegate and the loop retries from it, so
            // no subscription is lost.
            add
            {
                SynchronizedLookUpEditTextChangedHandler handler;
                SynchronizedLookUpEditTextChangedHandler expected;

                handler = ht;
                do
                {
                    expected = handler;
                    SynchronizedLookUpEditTextChangedHandler newHandler = (SynchronizedLookUpEditTextChangedHandler)
                                 System.Delegate.Combine(expected, value);

                    handler = System.Threading.Interlocked.CompareExchange
                            <SynchronizedLookUpEditTextChangedHandler>(
                            ref ht, newHandler, expected);
                } while (handler != expected);
            }

            // Same loop as add; removing a handler that was never added leaves the list as it was.
            remove
            {
                SynchronizedLookUpEditTextChangedHandler handler;
                SynchronizedLookUpEditTextChangedHandler expected;

                handler = ht;
                do
                {
                    expected = handler;
                    SynchronizedLookUpEditTextChangedHandler newHandler = (SynchronizedLookUpEditTextChangedHandler)
                                 System.Delegate.Remove(expected, value);

                    handler = System.Threading.Interlocked.CompareExchange
                            <SynchronizedLookUpEditTextChangedHandler>(
                            ref ht, newHandler, expected);
                } while (handler != expected);
            }
        }

        private Color _CustomBackColor = Color.White;

        #region Controls

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LookUpEdit _LookUpEdit2;
        private ErrorProvider _EditorErrorProvider;
        private DevExpress.XtraEditors.LookUpEdit _LookUpEdit1;

        #endregion Controls

        #region Public section

        /// <summary>
        /// Default constructor
        /// </summary>
        public NcDoubleLookUpEdit()
        {
            InitializeComponent();

            CreateEvents();

            _EditorErrorProvider.ContainerControl = (ContainerControl)this.Parent;
        }

        /// <summary>
        /// Constructor for adding control to a designer
        /// </summary>
        /// <param name="container">container where to add control</param>
        public NcDoubleLookUpEdit(IContainer container)
        {
            // Adding the control to the container lets the container dispose it along with its
            // other components.
            container.Add(this);

            InitializeComponent();

            CreateEvents();

            _EditorErrorProvider.ContainerControl = (ContainerControl)this.Parent;
        }

        /// <summary>
        /// Definition of the events for the Synchronized LookUp Edit Control
        /// </summary>
        private void CreateEvents()
        {
            //Text Changed event for the 1st LookUp Edit
            this._LookUpEdit1.TextChanged += new EventHandler(lookUpEdit1_TextChanged);

            //Text Changed event for the 2nd LookUp Edit
            this._LookUpEdit2.TextChanged += new EventHandler(lookUpEdit2_TextChanged);

            // The Load handler blanks both texts, so the control starts with empty text whatever
            // the editors held before.
            this.Load += new EventHandler(SynchronizedLookUpEdit_Load);
        }

        /// <summary>
        /// Populate the class with a data source values.
        /// Make sure to assign the column names during the call
        /// of this method.
        /// </summary>
        /// <param name="dataSource">the values to show on both LookUp Edits</param>
        /// <param name="propertyNameOfCode">the datasource column shown as the code</param>
        /// <param name="propertyNameToUpdate">the datasource column bound as the value</param>
        public void Init(IList dataSource, string propertyNameOfCode, string propertyNameToUpdate)
        {
            // A null list still clears _DataSource but leaves the editors' previous binding and
            // columns in place; the name column is fixed as "Name".
            this._DataSource = dataSource;

            if (this._DataSource != null)
            {
                Init(propertyNameOfCode, propertyNameToUpdate, "Name");
            }
        }

        public void Init(IList dataSource, string propertyNameOfCode, string propertyNameToUpdate, string propertyNameOfName, bool sort)
        {
            if (sort && dataSource != null)
            {
                // ArrayList.Adapter wraps the caller's list without copying it, so the caller's
                // own list is reordered; items must be strings or IComparable, otherwise the sort
                // fails.
                ArrayList.Adapter(dataSource).Sort(new CaseInsensitiveComparer());
            }

            this._DataSource = dataSource;

            if (this._DataSource != null)
            {
                Init(propertyNameOfCode, propertyNameToUpdate, propertyNameOfName);
            }
        }

        private void Init(string propertyNameOfCode, string propertyNameToUpdate, string propertyNameOfName)
        {
            // Truncates toward zero: at a width of 503, the code column is 100 (from 100.6) and
            // the name column 403, so the two always add up to the full width.
            int columnWidth = (int)(this.Width * CLeftRightFactor);
            int columnWith2 = this.Width - columnWidth;

            _LookUpEdit1.Properties.DataSource = this._DataSource;
            _LookUpEdit1.Properties.Columns.Clear();
            _LookUpEdit1.Properties.Columns.Add(new LookUpColumnInfo(propertyNameOfCode, Resources.PropertyCode, columnWidth));
            _LookUpEdit1.Properties.Columns.Add(new LookUpColumnInfo(propertyNameOfName, Resources.PropertyName, columnWith2));
            _LookUpEdit1.Properties.DisplayMember = propertyNameOfCode;
            // Both editors share this value member, so one editor's EditValue is always a valid
            // key for the other.
            _LookUpEdit1.Properties.ValueMember = propertyNameToUpdate;
            _LookUpEdit1.Properties.PopupWidth = this.Width;
            _LookUpEdit1.Properties.SearchMode = SearchMode.AutoComplete;
            // Autocomplete searches column index 0, the column each picker shows: the code in the
            // first picker and the name in the second.
            _LookUpEdit1.Properties.AutoSearchColumnIndex = 0;

            // The second editor lists the name first, so its autocomplete on column 0 matches
            // names.
            _LookUpEdit2.Properties.DataSource = this._DataSource;
            _LookUpEdit2.Properties.Columns.Clear();
            _LookUpEdit2.Properties.Columns.Add(new LookUpColumnInfo(propertyNameOfName, Resources.PropertyName, columnWith2));
            _LookUpEdit2.Properties.Columns.Add(new LookUpColumnInfo(propertyNameOfCode, Resources.PropertyCode, columnWidth));
            _LookUpEdit2.Properties.DisplayMember = propertyNameOfName;
            _LookUpEdit2.Properties.ValueMember = propertyNameToUpdate;
            _LookUpEdit2.Properties.PopupWidth = this.Width;
            _LookUpEdit2.Properties.SearchMode = SearchMode.AutoComplete;
            _LookUpEdit2.Properties.AutoSearchColumnIndex = 0;
        }

        #endregion Public section

        #region TextChanged LookUp1

        private void lookUpEdit1_TextChanged(object sender, EventArgs e)
        {
            // Syncs the other editor by key rather than by text, which works because both use the
            // same value member.
            this._LookUpEdit2.EditValue = this._LookUpEdit1.EditValue;

            // raise the event
            if (this.ht != null)
            {
                // The sender passed on is the inner editor that changed, not this control.
                this.ht(sender, e);
            }
        }

        #endregion TextChanged LookUp1

        #region TextChanged LookUp2

        private void lookUpEdit2_TextChanged(object sender, EventArgs e)
        {
            this._LookUpEdit1.EditValue = this._LookUpEdit2.EditValue;

            // raise the event
            if (this.ht != null)
            {
                this.ht(sender, e);
            }
        }

        /// <summary>
        /// Recomputes the layout on each paint, with a 2-pixel gap: at width 524 the left editor is
        /// 104 wide at x 0 and the right editor 418 wide at x 106.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int actualWidth = this.Width;
            _LookUpEdit1.Width = (int)(actualWidth * CLeftRightFactor);
            _LookUpEdit2.Width = actualWidth - _LookUpEdit1.Width - 2;

            _LookUpEdit1.Left = 0;
            _LookUpEdit2.Left = _LookUpEdit1.Left + _LookUpEdit1.Width + 2;
        }

        private void SynchronizedLookUpEdit_Load(object sender, EventArgs e)
        {
            _LookUpEdit1.Text = "";
            _LookUpEdit2.Text = "";
        }

        #endregion TextChanged LookUp2

        #region SelectedValueProperty

        /// <summary>
        /// Value that is selected in the Synchronized LookUp Edit
        /// </summary>
        public object SelectedValue
        {
            get
            {
                // Only the first editor is read; the second is kept in step through the
                // TextChanged handlers.
                return _LookUpEdit1.EditValue;
            }

            set
            {
                // The second editor follows through lookUpEdit1_TextChanged when the displayed
                // text changes.
                _LookUpEdit1.EditValue = value;
            }
        }

        public object SelectedObjectValue()
        {
            // Looks up the list item whose value member equals the selected key, so callers get
            // the whole object instead of just the key.
            object oo = _LookUpEdit1.Properties.GetDataSourceRowByKeyValue(_LookUpEdit1.EditValue);

            return oo;
        }

        #endregion SelectedValueProperty

        #region DataSource

        /// <summary>
        /// DataSource for the Synchronized Look Up Edit Control
        /// field have to be set on or Init() Method or 
        /// it can be assigned directly to DataSource property
        /// </summary>
        public IList DataSource
        {
            get
            {
                return this._DataSource;
            }

            set
            {
                // Leaves the columns and members from the last Init in place; without an earlier
                // Init, the editors have no columns to show.
                this._DataSource = value;
                _LookUpEdit1.Properties.DataSource = value;
                _LookUpEdit2.Properties.DataSource = value;
            }
        }

        #endregion

        #region CustomReadOnly

        /// <summary>
        /// Back colour used for both LookUp Edits
        /// when the control is not read only.
        /// </summary>
        public Color CustomBackColor
        {
            get
            {
                return this._CustomBackColor;
            }

            set
            {
                this._CustomBackColor = value;
            }
        }

        /// <summary>
        /// Custom property for Read Only
        /// Activate this property true or false
        /// and display appropriate colour for selected
        /// state.
        /// </summary>
        public bool CustomReadOnly
        {
            get
            {
                return _CustomReadOnly;
            }

            set //set the required Colour to  LookUpEdits
            {
                _CustomReadOnly = value;

                this._LookUpEdit1.Properties.ReadOnly = _CustomReadOnly;
                this._LookUpEdit2.Properties.ReadOnly = _CustomReadOnly;

                if (_CustomReadOnly) //Read Only is enabled
                {
                    //set the Back Colour to the colour of a parent user control
                    this._LookUpEdit1.BackColor = this._LookUpEdit1.Parent.BackColor;
                    this._LookUpEdit2.BackColor = this._LookUpEdit2.Parent.BackColor;
                }
                else //is not ReadOnly and is Enabled
                {
                    // CustomBackColor is applied only here, so a new colour shows up the next time
                    // CustomReadOnly is set to false.
                    this._LookUpEdit1.BackColor = this._CustomBackColor;
                    this._LookUpEdit2.BackColor = this._CustomBackColor;
                }
            }
        }

        #endregion CustomReadOnly

        #region ValidationSection

        private void EditorValidating(object sender, CancelEventArgs e)
        {
            this.ValidateRequiredField();
        }

        private bool ValidateRequiredField()
        {
            bool result = true;
            // Checks run in order: null, empty string, then text "0", so a numeric key of 0 also
            // counts as missing; for example, an EditValue of int 0 gives "0" and sets the error.
            if (_LookUpEdit1.EditValue == null)
            {
                _EditorErrorProvider.SetError(this, Resources.ErrorProviderDataRequired);

                result = false;
            }
            else if ("".Equals(_LookUpEdit1.EditValue))
            {
                _EditorErrorProvider.SetError(this, Resources.ErrorProviderDataRequired);

                result = false;
            }
            else if (_LookUpEdit1.EditValue.ToString() == "0")
            {
                _EditorErrorProvider.SetError(this, Resources.ErrorProviderDataRequired);

                result = false;
            }
            else
            {
                // An empty message clears any error shown earlier.
                _EditorErrorProvider.SetError(this, "");
            }
            return result;
        }

        /// <summary>
        /// Validate method to confirm if required check fails
        /// </summary>
        /// <returns>true or false</returns>
        public bool Validate()
        {
            // A field that is not required always passes, and no error is set or cleared.
            if (!_IsRequiredField)
            {
                return true;
            }

            return ValidateRequiredField();
        }

        /// <summary>
        /// Default is false, true if field is required
        /// </summary>
        public bool IsRequiredField
        {
            get
            {
                return _IsRequiredField;
            }

            set
            {
                _IsRequiredField = value;

                // Each assignment of true adds another Validating subscription and each false
                // removes one, so repeated true assignments make the check run several times.
                if (_IsRequiredField)
                {
                    this.Validating += new CancelEventHandler(this.EditorValidating);
                }
                else
                {
                    this.Validating -= new CancelEventHandler(this.EditorValidating);
                }
            }
        }

        #endregion ValidationSection

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used.
            if (disposing && components != null)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The editors are disposed and set to null directly, in addition to
                // components.Dispose above.
                if (_LookUpEdit1 != null) { _LookUpEdit1.Dispose(); _LookUpEdit1 = null; }
                if (_LookUpEdit2 != null) { _LookUpEdit2.Dispose(); _LookUpEdit2 = null; }

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Designer layout at a size of 524 by 81; the editor positions and widths set here are
        /// replaced by OnPaint on the first paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._LookUpEdit2 = new DevExpress.XtraEditors.LookUpEdit();
            this._EditorErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._LookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this._LookUpEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._EditorErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LookUpEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _LookUpEdit2
            // 
            this._LookUpEdit2.Location = new System.Drawing.Point(306, 54);
            this._LookUpEdit2.Name = "_LookUpEdit2";
            this._LookUpEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this._LookUpEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this._LookUpEdit2.Properties.NullText = "";
            this._LookUpEdit2.Size = new System.Drawing.Size(200, 20);
            this._LookUpEdit2.TabIndex = 3;
            // 
            // _EditorErrorProvider
            // 
            this._EditorErrorProvider.ContainerControl = this;
            // 
            // _LookUpEdit1
            // 
            this._LookUpEdit1.Location = new System.Drawing.Point(94, 54);
            this._LookUpEdit1.Name = "_LookUpEdit1";
            this._LookUpEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this._LookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this._LookUpEdit1.Properties.NullText = "";
            this._LookUpEdit1.Size = new System.Drawing.Size(208, 20);
            this._LookUpEdit1.TabIndex = 2;
            // 
            // BasicSynchronizedLookUpEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LookUpEdit2);
            this.Controls.Add(this._LookUpEdit1);
            this.Name = "BasicSynchronizedLookUpEdit";
            this.Size = new System.Drawing.Size(524, 81);
            ((System.ComponentModel.ISupportInitialize)(this._LookUpEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._EditorErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LookUpEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
