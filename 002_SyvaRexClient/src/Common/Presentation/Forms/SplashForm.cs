/*
 * Shows a topmost white dialog with a caption, optional waiting text and an animated image. The
 * constructor fills in localized default texts, picks a compact loading layout or a wider normal
 * one, and shows and paints the form at once. Each paint draws the border and text, starts the
 * animation on the first paint and draws the current frame. Frame changes invalidate the form, so
 * it repaints for each frame, and closing stops the animation and disposes the fonts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Common.Presentation.Forms {
    // App "Please Wait..." splash dialog
    internal class SplashForm : Form {
        #region Local variables

        /// <summary>
        /// Static, like the caption and layout flags, so constructing another splash replaces the
        /// text that an open one draws on its next repaint.
        /// </summary>
        private static string _WaitingText;

        private static string _Caption;

        private static bool _ShowInCenterOfMainForm;

        /// <summary>
        /// Lets ImageAnimator register the frame handler only once; OnClosing clears it after
        /// unregistering.
        /// </summary>
        private bool _CurrentlyAnimating;

        private Font _BoldFont = new Font("Arial", 9f, FontStyle.Bold);

        private readonly Font _BoldSmallFont = new Font("Arial", 9f, FontStyle.Regular);

        private Font _Font = new Font("Arial", 9f);

        private readonly Bitmap _AnimatedImage = Resources.ajax_loader_small;

        private readonly Bitmap _AnimatedImageLarge = Resources.ajax_loader_large;
        /// <summary>
        /// True selects the 150x65 layout with the large image and caption only; false selects the
        /// 350x100 layout with the small image and waiting text.
        /// </summary>
        private static bool _CreateLoadingSplash;

        public static string FormName;

        public bool IsClosed = true;
        #endregion

        #region Constructor
        protected internal SplashForm(string waitingText, string caption, bool showInCenterOfMainForm, bool createLoadingSplash) {
            Name = "SplashForm";
            FormName = "SplashForm";
            _WaitingText = waitingText;
            _Caption = caption;
            _ShowInCenterOfMainForm = showInCenterOfMainForm;
            _CreateLoadingSplash = createLoadingSplash;
            IsClosed = false;

            // An empty caption becomes the processing text for a loading splash and the general
            // splash caption otherwise.
            if (string.IsNullOrEmpty(_Caption))
                _Caption = _CreateLoadingSplash
                              ? LocalizationManager.GetLocalizedText(NcResx.SplashProcessing)
                              : LocalizationManager.GetLocalizedText(NcResx.SplashCaption);

            if (string.IsNullOrEmpty(_WaitingText))
                _WaitingText = LocalizationManager.GetLocalizedText(NcResx.SplashWaitingText);

            InitializeComponent(_ShowInCenterOfMainForm);
            Show();
            Refresh();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
        #endregion

        #region Methods

        private void RunAnimation() {
            if (_CurrentlyAnimating)
                return;
            ImageAnimator.Animate(_CreateLoadingSplash ? _AnimatedImageLarge : _AnimatedImage, OnFrameChanged);
            _CurrentlyAnimating = true;
        }

        private void InitializeComponent(bool showInCenterOfMainForm) {
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;

            if (_CreateLoadingSplash)
                ClientSize = new Size(150, 65);
            else
                ClientSize = new Size(350, 100);

            StartPosition = FormStartPosition.CenterScreen;
            if (showInCenterOfMainForm && Parent != null)
                StartPosition = FormStartPosition.CenterParent;

            ShowInTaskbar = false;
            TopMost = true;
        }

        private void OnFrameChanged(object sender, EventArgs e) {
            Invalidate();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Example for the normal layout: a 350x100 clip shrinks to (3,3,344,94), the caption box
        /// becomes X 33, Y 18, width 314, height 31, and the waiting text sits one height lower at
        /// Y 49. The loading layout turns 150x65 into X 21, Y 7, width 114, height 19.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            Rectangle rc = e.ClipRectangle;
            rc.Inflate(-3, -3);

            using (StringFormat stringFormat = new StringFormat())
            {
                // Select brush based on system colors
                Brush brush = GenerateBrush(SystemColors.InfoText);

                // Start text below
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Trimming = StringTrimming.EllipsisWord;

                // Top portion of client
                ControlPaint.DrawBorder3D(e.Graphics, rc, Border3DStyle.RaisedInner);
                if (_CreateLoadingSplash)
                {
                    rc.X += 18;
                    rc.Width -= 30;
                    rc.Height /= 3;
                    rc.Y += (rc.Height/2) - 5;
                }
                else
                {
                    rc.X += 30;
                    rc.Width -= 30;
                    rc.Height /= 3;
                    rc.Y += rc.Height/2;
                }
                e.Graphics.DrawString(_Caption, _CreateLoadingSplash ? _BoldSmallFont : _BoldFont, brush, rc, stringFormat);

                // Bottom portion of client
                rc.Y += rc.Height;
                if (!_CreateLoadingSplash)
                    e.Graphics.DrawString(_WaitingText, _Font, brush, rc, stringFormat);
            }

            // The animation starts on the first paint, and UpdateFrames moves the bitmap to its
            // current frame before it is drawn.
            RunAnimation();
            ImageAnimator.UpdateFrames();

            // Integer division places the large image at (13, 32) in the 150x65 layout; the small
            // image sits at (20, 34) in the 350x100 layout.
            if (_CreateLoadingSplash)
                e.Graphics.DrawImage(_AnimatedImageLarge,
                                     new Point((ClientSize.Width / 8) - 5, ClientSize.Height / 2));
            else
                e.Graphics.DrawImage(_AnimatedImage, new Point(20, (ClientSize.Height / 2) - 16));
        }

        /// <summary>
        /// System colors map to shared system brushes; any other color gets a new SolidBrush.
        /// </summary>
        public virtual Brush GenerateBrush(Color color) {
            Brush result = null;
            if (color.IsSystemColor)
                result = SystemBrushes.FromSystemColor(color);
            return result ?? new SolidBrush(color);
        }

        protected override void OnClosing(CancelEventArgs e) {
            // The frame handler is removed and the fonts are disposed before the references are dropped.
            if (_CurrentlyAnimating) {
                // The same bitmap and handler that were passed to Animate must be given here for
                // the registration to be removed.
                ImageAnimator.StopAnimate(_CreateLoadingSplash ? _AnimatedImageLarge : _AnimatedImage, OnFrameChanged);
                _CurrentlyAnimating = false;
            }
            if (_BoldFont != null)
                _BoldFont.Dispose();
            if (_Font != null)
                _Font.Dispose();
            // _BoldSmallFont is readonly, so it is disposed but cannot be set to null like the
            // other two fonts.
            _BoldSmallFont.Dispose();
            _BoldFont = null;
            _Font = null;
            base.OnClosing(e);
        }
        #endregion
    }
}
