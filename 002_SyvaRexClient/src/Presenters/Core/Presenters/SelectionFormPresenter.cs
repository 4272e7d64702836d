/*
 * Presents a selection form. The constructor copies the data source, multi-select flag and entity
 * type from the input context. Initialize pushes these values to the view and subscribes to its
 * confirm event. A confirm then hands the selection to the parent and closes the view. Initialize
 * should run once, because each call adds another confirm subscription.
 */
using System;
using System.Collections;
using log4net;
using SyvaRex.Client.Common.Core.Forms;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Presenters;

namespace SyvaRex.Client.Presenters.Core.Presenters {
    public class SelectionFormPresenter : APresenter {
        #region Local variables

        private static readonly ILog _Log = LogManager.GetLogger(typeof(SelectionFormPresenter));

        #endregion

        #region Constructor

        /// <summary>
        /// The context is read immediately, so a null context throws here.
        /// </summary>
        public SelectionFormPresenter(ISelectionForm view, SelectionInputContextData selectionInputContextData)
        {
            _View = view;
            _DataSource = selectionInputContextData.DataSource;
            _IsMultiSelect = selectionInputContextData.IsMultiSelect;
            _EntityType = selectionInputContextData.EntityType;
        }

        #endregion

        #region Methods

        public void Initialize() {
            _View.UpdateView(_DataSource, _IsMultiSelect, _EntityType);

            SubscribeToWindowsDesktopViewEvents();
        }

        #region Event subscriptions

        public virtual void SubscribeToWindowsDesktopViewEvents() {
            _View.RaiseConfirm += ConfirmEventReceived;
        }
        #endregion
        #endregion

        #region Local event callbacks

        /// <summary>
        /// Confirm clicked on the view.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param> 
        private void ConfirmEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(Confirm);
        }
        #endregion
        #region Handlers

        public void Confirm()
        {
            // The result is handed over before Close, while the view still holds the selection.
            _View.UpdateParentWithSelectionResult();
            _View.Close();
        }
        #endregion

        #region Local variables

        private readonly ISelectionForm _View;
        private readonly bool _IsMultiSelect;
        private readonly IList _DataSource;
        private readonly Type _EntityType;
        #endregion
    }
}
