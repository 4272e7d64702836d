using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Client.Presenters.Security.Presenters
{
    /// <summary>
    /// Presenter of the system object form: shows the object and saves its lock type and
    /// description.
    /// </summary>
    public class SystemObjectPresenter : APresenter
    {
        private readonly ISystemObjectForm _View;
        private readonly object _IdSystemObject;
        private SystemObjectsEntity _SystemObject;

        public SystemObjectPresenter(ISystemObjectForm view, object idSystemObject)
        {
            _View = view;
            _IdSystemObject = idSystemObject;
        }

        public void Initialize()
        {
            _SystemObject = _IdSystemObject == null
                                ? new SystemObjectsEntity()
                                : (SystemObjectsEntity)Remote.GetInstance().Read(typeof(SystemObjectsEntity), _IdSystemObject);
            _View.UpdateView(_SystemObject);

            _View.RaiseSave += OnSave;
        }

        private void OnSave(object sender, EventArgs e)
        {
            ExecuteSafe(Save);
        }

        /// <summary>
        /// Saves the object when the input is valid, refreshes the list of objects and closes the
        /// form.
        /// </summary>
        private void Save()
        {
            if (!_View.ValidateInput())
            {
                return;
            }

            SystemObjectsContextData data = _View.ExtractSystemObjectsContextData();
            _SystemObject.LockType = data.LockType;
            _SystemObject.Description = data.Description;
            _SystemObject = _SystemObject.Id == null
                                ? (SystemObjectsEntity)Remote.GetInstance().Save(_SystemObject, null)
                                : (SystemObjectsEntity)Remote.GetInstance().Update(_SystemObject);
            _View.RefreshData();
            _View.Close();
        }
    }
}
