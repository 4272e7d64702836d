/*
 * Drives the login dialog. The constructor wires the view's events, creates a LoginHandler and
 * reads the WindowsAuthenticationSupported app setting. When the setting is false, the
 * trusted-connection checkbox is hidden; when it is true, the checkbox is shown checked with
 * username and password disabled. Each checkbox change flips an internal flag and enables or
 * disables the credential fields. Login validates both fields, passes the view's triplet to
 * LoginHandler, stores the result for IsLoginSuccessful and closes the view.
 */
using System;
using System.Configuration;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Login;
using SyvaRex.Client.Presenters.Security.Authorization.Business;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Client.Common.NcDelegates;


namespace SyvaRex.Client.Presenters.Security.Authorization.Presenters
{
    public class LoginPresenter : APresenter, ILoginPresenter
    {
        private readonly ILoginForm _View;
        private readonly LoginHandler _LoginHandler;
        /// <summary>
        /// Stays false until LoginHandler reports success, including when the dialog closes without
        /// a login attempt.
        /// </summary>
        private bool _IsLoginSuccessful;

        private bool _TrustedConnCheckBoxChecked;

        
        public LoginPresenter(ILoginForm view)
        {
            _View = view;
            SubscribeToWindowsDesktopViewEvents();

            _LoginHandler = new LoginHandler();

            _IsLoginSuccessful = false;

            // bool.Parse throws when the setting is missing or is not "true" or "false"
            // (case-insensitive), so the presenter cannot be built without a valid value.
            bool windowsAuthenticationSupported =
               bool.Parse(ConfigurationManager.AppSettings.Get("WindowsAuthenticationSupported"));

            if (!windowsAuthenticationSupported)
            {
                _View.IsTrustedConnCheckEditVisible(false);
                return;
            }

            _View.IsTrustedConnCheckEditVisible(true);
            _View.IsTrustedConnCheckEditChecked(true);
            _View.IsUsernameTextEditEnabled(false);
            _View.IsPasswordTextEditEnabled(false);
        }

        #region Logic

        #region Event Subscription

        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            _View.RaiseLogin += LoginEventReceived;
            _View.RaiseTrustedConnCheckEditCheckedChanged += TrustedConnCheckEditCheckedChangedEventReceived;
        }

        #endregion


        #endregion

        #region Event Handling

        
        private void TrustedConnCheckEditCheckedChangedEventReceived
            (object sender, EventArgs e)
        {
            ExecuteSafe(TrustedConnCheckEditCheckedChanged);
        }

        private void TrustedConnCheckEditCheckedChanged()
        {
            // The flag is flipped rather than read from the view, so it follows the checkbox only
            // while each change raises exactly one event; it starts false.
            _TrustedConnCheckBoxChecked = !_TrustedConnCheckBoxChecked;

            if (_TrustedConnCheckBoxChecked)
            {
                _View.IsUsernameTextEditEnabled(false);
                _View.IsPasswordTextEditEnabled(false);
                return;
            }

            _View.IsUsernameTextEditEnabled(true);
            _View.IsPasswordTextEditEnabled(true);
        }

        private void LoginEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(Login);
        }

        #endregion

        #region ILoginPresenter Members


        public bool IsLoginSuccessful
        {
            get { return _IsLoginSuccessful; }
        }

        #endregion

        private void Login()
        {
            // Username is validated first, so a failing username stops the login before the
            // password is checked.
            if (!_View.ValidateUsernameTextEdit())
            {
                return;
            }

            if (!_View.ValidatePasswordTextEdit())
            {
                return;
            }

            Triplet<string, string, bool> loginDTO = _View.GetLoginDTO();
            string username = loginDTO.First;
            string password = loginDTO.Second;
            bool isTrustedConn = loginDTO.Third;

            // The view closes whether the login succeeded or not, so callers read
            // IsLoginSuccessful after the dialog returns.
            _IsLoginSuccessful = _LoginHandler.Login(username, password, isTrustedConn);
            _View.Close();
        }

        
    }



    
}
