/*
 * Service command that adds a list of system object names of a given type to the database. The
 * constructor only stores the list and the type number, and Process passes both to a new
 * SystemObjectsManager. Unlike the ASecure services, it registers no permission checks.
 */
using System.Collections;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Permissions;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class AddNewSystemObjectsService : IServiceProcessor
    {
        #region Members

        ///<summary>
        ///</summary>
        private readonly IList _CurrentSystemObjectsNames;
        ///<summary>
        ///</summary>
        private readonly int _SystemObjectType;

        #endregion

        #region ctors

        ///<summary>
        ///</summary>
        ///<param name="currentSystemObjectsNames"></param>
        ///<param name="systemObjectType"></param>
        public AddNewSystemObjectsService(IList currentSystemObjectsNames, int systemObjectType)
        {
            _CurrentSystemObjectsNames = currentSystemObjectsNames;
            _SystemObjectType = systemObjectType;
        }

        #endregion

        #region Methods

        #region Public

        public void Process()
        {
            // A new manager is created on each Process call and is not kept afterwards.
            ISystemObjectsManager som = new SystemObjectsManager();
            som.AddNewSystemObjectsListInDatabase(_CurrentSystemObjectsNames, _SystemObjectType);
        }

        #endregion

        #endregion
    }
}
