/*
 * Logs in at construction, then on each Work call creates a system object, loads it back by id,
 * and logs the roles and system objects it can read. Every facade call uses the session id from
 * that login. The static counter is shared by all workers, so created entities are numbered across
 * all of them. Any exception in a run is logged and not rethrown.
 */
using System;
using log4net;
using SyvaRex.Server.Common.Core.Threads;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.ClientSession;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Security;

namespace SyvaRex.Server.Services.SystemRemote.Simulation
{
    public class SimulationThreadWorker : ThreadWorker
    {
        #region Private Fields

        private readonly SecurityFacade _SecurityFacade;
        private readonly CoreFacade _CoreFacade;
        private readonly LoginDTO _LoginDTO;
        /// <summary>
        /// Passed to the ThreadWorker base constructor; its unit is whatever that base defines.
        /// </summary>
        public static readonly int _UpdateInterval = 1000;
        private static readonly ILog _Log = LogManager.GetLogger(typeof(SimulationThreadWorker));
        private readonly String _Username;
        /// <summary>
        /// Static, so every worker shares one running number; it starts at 0, which makes the first
        /// entity number 1.
        /// </summary>
        private static int _Counter;

        #endregion

        #region Public Constructors

        public SimulationThreadWorker(SecurityFacade securityFacade, CoreFacade coreFacade, String userName)
            : base(_UpdateInterval)
        {
            _Username = userName;
            _SecurityFacade = securityFacade;
            _CoreFacade = coreFacade;
            // Logs in with the user name as both name and password and with the trusted-connection
            // flag set. If the login throws, construction fails. The resulting IdSession is reused
            // by every later facade call.
            _LoginDTO = _SecurityFacade.Login(userName, userName, true);
        }

        #endregion

        #region Public Methods

        public override void Work()
        {
            _Log.Info(_Username + " - SimulationThreadWorker Work!");
            // The steps depend on order, because the id returned by CreateEntity is what
            // LoadEntity looks up. An exception in any step skips the remaining steps and is
            // logged at the catch below.
            try
            {
                //1. Create Entity
                object idEntity = CreateEntity();

                //2. Load Entity
                LoadEntity(idEntity);

                //3. DrawTableOfRoles
                DrawTableOfRoles();

                //4. DrawTableOfSystemObjects
                DrawTableOfSystemObjects();

                _Log.Info(_Username + " - Finished SimulationThreadWorker!");
            }
            catch (Exception e)
            {
                _Log.Error(_Username + " - Exception while SimulationThreadWorker Working ", e);
            }
        }

        #endregion

        #region Private Methods

        private void DrawTableOfSystemObjects()
        {
            // The session id is cast to int for the facade; the returned list is enumerated as
            // SystemObjectsEntity, so any other element type would throw inside Work's try.
            var result = _CoreFacade.LoadEntityList((int)_LoginDTO.IdSession, true,
                                           typeof(SystemObjectsEntity));

            _Log.Info("-------------------------------------------------" +
                        Environment.NewLine);
            _Log.Info("| Name |Description |" +
                        Environment.NewLine);
            foreach (SystemObjectsEntity entity in result)
            {
                _Log.Info(_Username + " - " + entity.Name + " |" +
                    entity.Description + Environment.NewLine);
            }
            Console.WriteLine("-------------------------------------------------" + Environment.NewLine);
        }

        private void DrawTableOfRoles()
        {
            var result = _CoreFacade.LoadEntityList((int)_LoginDTO.IdSession, true, typeof(SystemRolesEntity));

            _Log.Info("-------------------------------------------------" +  Environment.NewLine);

            _Log.Info("| Name " + Environment.NewLine);

            foreach (SystemRolesEntity entity in result)
            {
                _Log.Info(_Username + " - " + entity.Name + Environment.NewLine);
            }
            _Log.Info("-------------------------------------------------" + Environment.NewLine);
        }

        private void LoadEntity(object id)
        {
            // The cast assumes Load returns a SystemObjectsEntity. A null result throws on
            // entity.Name, and Work's catch logs it.
            var entity = (SystemObjectsEntity) _CoreFacade.Load((int)_LoginDTO.IdSession, true, typeof(SystemObjectsEntity), id);
            _Log.Info(_Username + " - Saved entity and the loaded was: " + entity.Name);
        }

        private object CreateEntity()
        {
            // Pre-increment, so the third call across all workers produces "Name of the object 3".
            int counter = ++_Counter;
            var entity = new SystemObjectsEntity
                             {
                                 Description = "Descr. of the object " + counter,
                                 Name = "Name of the object " + counter,
                                 LockType = 0,
                                 SystemObjectType = 99
                             };

            // When a server factory exists, its DAO saves the entity; otherwise the EntityDao
            // singleton does.
            AXServerFactory serverFactory = AXServerFactory.GetInstance();
            if (serverFactory == null)
            {
                EntityDao.GetInstance().Save(entity);
            }
            else
            {
                serverFactory.CreateEntityDao().Save(entity);
            }
            _Log.Info(_Username + " - Created entity was: " + entity.Id + " | " + entity.Name);

            // This Id, read after Save, is the value LoadEntity then loads.
            return entity.Id;
        }

        #endregion
    }
}
