using System;
using System.Web;

namespace SyvaRex.Client.Common.Presentation.Actions.System {
    /// <summary>
    /// <para>This class represents a web action which is a part of a
    /// .NET module.</para>
    /// </summary>
    [Serializable]
    public abstract class AModuleWebAction : AWebAction {
        #region internal fields
        /// <summary>
        /// A type of the data transfer object which is processed
        /// by this action.
        /// </summary>
        protected Type _DtoType;

        /// <summary>
        /// Zero unless the obsolete constructor supplied a page ID; nothing shown reads it back.
        /// </summary>
        private int _PageId;

        /// <summary>
        /// The user control name.
        /// </summary>
        protected string _UserControlName;

        /// <summary>
        /// Field for getting property "HorizontalQuickEditAlign".
        /// </summary>
        protected bool _HorizontalQuickEditAlign;

        /// <summary>
        /// Field for getting property "QuickEditEnabled".
        /// </summary>
        protected bool _QuickEditEnabled = true;

        /// <summary>
        /// Field for getting property "AllowDelete".
        /// </summary>
        protected bool _AllowDelete = true;

        /// <summary>
        /// Field for getting property "AllowMassDelete".
        /// </summary>
        protected bool _AllowMassDelete = true;

        /// <summary>
        /// Edit User Control Name.
        /// </summary>
        protected string _EditUserControlName = "~/App/UserControls/ManageEntity.ascx";
        #endregion

        #region construction

        /// <summary>
        /// <para>Default constructor.</para>
        /// </summary>
        protected AModuleWebAction() {
        }

        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="parent">A parent web action.</param>
        /// <param name="isVisibleInMenu"><c>true</c> to make it initially
        /// visible in menu; otherwise - <c>false</c>.</param>
        /// <param name="isEnabledInMenu"><c>true</c> to make it initially
        /// enabled in menu; otherwise - <c>false</c>.</param>
        /// <param name="isVisibleInNavigation"><c>true</c> to make it
        /// initially visible in navigation bar; otherwise - <c>false</c>.
        /// </param>
        /// <param name="isEnabledInNavigation"><c>true</c> to make it
        /// initially enabled in navigation bar; otherwise - <c>false</c>.
        /// </param>
        /// <param name="sort">A sorting index.</param>
        /// <param name="dtoType">A type of the data transfer object which is
        /// processed by this action.</param>
        /// <param name="pageId">A page ID of this action.</param>
        [Obsolete]
        protected AModuleWebAction(
            Type parent,
            bool isVisibleInMenu,
            bool isEnabledInMenu,
            bool isVisibleInNavigation,
            bool isEnabledInNavigation,
            int sort,
            Type dtoType,
            int pageId
            ) :
            base(parent, isVisibleInMenu, isEnabledInMenu,
            isVisibleInNavigation, isEnabledInNavigation, sort) {
            // The page ID is stored only here; the other constructor leaves it at zero and never
            // sets NavigateUrl.
            _PageId = pageId;
            _DtoType = dtoType;

            // Only this obsolete constructor builds the generic table page link; for example, a
            // pageId of 7 gives "App/Generics/GenericTablePage.aspx?PageId=7". The URL is
            // relative, so it resolves against the current request path.
            NavigateUrl = "App/Generics/GenericTablePage.aspx?PageId=" + pageId;
        }

        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="parent">A parent web action.</param>
        /// <param name="isVisibleInMenu"><c>true</c> to make it initially visible in menu; otherwise - <c>false</c>.</param>
        /// <param name="isEnabledInMenu"><c>true</c> to make it initially enabled in menu; otherwise - <c>false</c>.</param>
        /// <param name="isVisibleInNavigation"><c>true</c> to make it initially visible in navigation bar; otherwise - <c>false</c>.</param>
        /// <param name="isEnabledInNavigation"><c>true</c> to make it initially enabled in navigation bar; otherwise - <c>false</c>.</param>
        /// <param name="sort">A sorting index.</param>
        /// <param name="dtoType">A type of the data transfer object which is processed by this action.</param>
        protected AModuleWebAction(
            Type parent,
            bool isVisibleInMenu,
            bool isEnabledInMenu,
            bool isVisibleInNavigation,
            bool isEnabledInNavigation,
            int sort,
            Type dtoType
            ) :
            base(parent, isVisibleInMenu, isEnabledInMenu,
            isVisibleInNavigation, isEnabledInNavigation, sort) {
            // NavigateUrl stays whatever the base class sets, so ProcessRequest redirects there
            // unless a subclass assigns it.
            _DtoType = dtoType;
        }
        #endregion


        #region property
        /// <summary>
        /// A type of the data transfer object which is processed
        /// by this action.
        /// </summary>
        public Type DtoType {
            get { return _DtoType; }
            // The type can be replaced after construction, but NavigateUrl is not rebuilt from it.
            set { _DtoType = value;  }
        }

        /// <summary>
        /// The user control name.
        /// </summary>
        public string UserControlName {
            // Null unless a subclass assigns the protected field, since no constructor sets it.
            get { return _UserControlName; }
        }

        /// <summary>
        /// Gets the quick edit enabled flag.
        /// </summary>
        public bool QuickEditEnabled {
            // Defaults to true; only a subclass can turn it off through the protected field.
            get { return _QuickEditEnabled; }
        }

        /// <summary>
        /// Gets the delete enabled flag.
        /// </summary>
        public bool AllowDelete {
            // Defaults to true; only a subclass can change it.
            get { return _AllowDelete; }
        }

        /// <summary>
        /// Gets the mass delete enabled flag.
        /// </summary>
        public bool AllowMassDelete {
            // Defaults to true, independent of AllowDelete.
            get { return _AllowMassDelete; }
        }

        /// <summary>
        /// Gets the edit user control name.
        /// </summary>
        public string EditUserControlName {
            // Defaults to the generic ManageEntity control unless a subclass overrides the field.
            get { return _EditUserControlName; }
        }

        #endregion

        #region method
        /// <summary>
        /// <para>Processes this action request.</para>
        /// </summary>
        public override void ProcessRequest(object sender, EventArgs e) {
            // Needs a live HttpContext, so this only works inside an ASP.NET request;
            // Response.Redirect(string) also ends the response by throwing ThreadAbortException.
            HttpContext.Current.Response.Redirect(NavigateUrl);
        }

        /// <summary>
        /// Plain auto-property; nothing in this class reads it.
        /// </summary>
        public string Controller { get; set; }
        #endregion
    }
}
