/*
 * Wraps one DevExpress grid view and describes which view toolbar actions it offers. Each toggle
 * action is a triplet: Support_ says whether it is offered, IsDown_ reports whether it is
 * currently on, and Perform_ carries it out. In this base class every Support_ and IsDown_ returns
 * false and every Perform_ does nothing, so a subclass overrides the triplets for the features its
 * view type has. BestFit, Collapse and Expand have no IsDown_ member, because they are one-shot
 * commands with no on or off state.
 */
using DevExpress.XtraGrid.Views.Base;

namespace SyvaRex.Client.Controls.Dx.Common.Utils
{
    public class GridViewActionsHelperBase
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so a helper stays bound to a single view
        /// for its lifetime.
        /// </summary>
        private readonly BaseView _BaseView;

        public GridViewActionsHelperBase(BaseView baseView)
        {
            _BaseView = baseView;
        }

        public BaseView View { get { return _BaseView; } }

        #region Grouping
        /// <summary>
        /// A caller would check Support_ before showing a control, use IsDown_ to draw it pressed,
        /// and call Perform_ on a click.
        /// </summary>
        public virtual bool Support_Grouping { get { return false; } }
        public virtual bool IsDown_Grouping { get { return false; } }
        public virtual void Perform_Grouping() { }
        #endregion

        #region Indicator
        public virtual bool Support_Indicator { get { return false; } }
        public virtual bool IsDown_Indicator { get { return false; } }
        public virtual void Perform_Indicator() { }
        #endregion

        #region SummaryFooter
        public virtual bool Support_SummaryFooter { get { return false; } }
        public virtual bool IsDown_SummaryFooter { get { return false; } }
        public virtual void Perform_SummaryFooter() { }
        #endregion

        #region Headers
        public virtual bool Support_Headers { get { return false; } }
        public virtual bool IsDown_Headers { get { return false; } }
        public virtual void Perform_Headers() { }
        #endregion

        #region Bands
        public virtual bool Support_Bands { get { return false; } }
        public virtual bool IsDown_Bands { get { return false; } }
        public virtual void Perform_Bands() { }
        #endregion

        #region VerticalLines
        public virtual bool Support_VerticalLines { get { return false; } }
        public virtual bool IsDown_VerticalLines { get { return false; } }
        public virtual void Perform_VerticalLines() { }
        #endregion

        #region HorizontalLines
        public virtual bool Support_HorizontalLines { get { return false; } }
        public virtual bool IsDown_HorizontalLines { get { return false; } }
        public virtual void Perform_HorizontalLines() { }
        #endregion

        #region AutoWidth
        public virtual bool Support_AutoWidth { get { return false; } }
        public virtual bool IsDown_AutoWidth { get { return false; } }
        public virtual void Perform_AutoWidth() { }
        #endregion

        #region Preview
        public virtual bool Support_Preview { get { return false; } }
        public virtual bool IsDown_Preview { get { return false; } }
        public virtual void Perform_Preview() { }
        #endregion

        #region BestFit
        /// <summary>
        /// Has no pressed state; Perfom_BestFit only acts once per call.
        /// </summary>
        public virtual bool Support_BestFit { get { return false; } }
        public virtual void Perfom_BestFit() { }
        #endregion

        #region Collapse
        public virtual bool Support_Collapse { get { return false; } }
        public virtual void Perform_Collapse() { }
        #endregion

        #region Expand
        public virtual bool Support_Expand { get { return false; } }
        public virtual void Perform_Expand() { }
        #endregion

        #region Customization
        /// <summary>
        /// Follows the same triplet as the toggles, so the pressed state can track whether
        /// customization is currently open.
        /// </summary>
        public virtual bool Support_Customization { get { return false; } }
        public virtual bool IsDown_Customization { get { return false; } }
        public virtual void Perform_Customization() { }
        #endregion

    }
}
