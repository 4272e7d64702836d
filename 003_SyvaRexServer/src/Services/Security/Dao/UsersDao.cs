/*
 * Handles user records: checks login credentials, records client sessions, reads user settings,
 * replaces stored passwords and loads the user bound to the current call. HQL queries run on the
 * session from GenericDao, while saves and loads of single entities go through the EntityDao
 * singleton. GetLoggedUser takes the logged user's id from the WCF request context, or from
 * RequestCallContext's thread-local client session context when there is none.
 */
using System;
using System.Collections;
using log4net;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.SystemRemote.Dao;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;
using NHibernate;
using SyvaRex.Server.Data.Core.Dao;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Services.Security.Dao
{
  public class UsersDao : GenericDao, IUserDao
  {
    private static readonly ILog _Log = LogManager.GetLogger(typeof (SecurityDao));

    private static UsersDao _Instance;

    private UsersDao()
      : base()
    {}

    public static UsersDao GetInstance()
    {
      if (_Instance == null) {
        _Instance = new UsersDao();
      }

      return _Instance;
    }


    /// <summary>
    /// Returns the first user with this username whose stored password matches, or null when none
    /// does. A trusted connection skips password checking and returns the first user found. The
    /// stored and the supplied passwords are both encrypted and are decrypted before they are
    /// compared.
    /// </summary>
    public SystemUsersEntity GetUsersEntity(string username, string password, bool isTrustedConn)
    {
      ISession session = GetSession();
      IQuery query;
      IList loginUserInfos;
      string currentPassword;

      try
      {
        query = session.CreateQuery("from SystemUsersEntity u where u.Username =:username");
        query.SetString("username", username);

        loginUserInfos = query.List();

        foreach (SystemUsersEntity sue in loginUserInfos)
        {
          // Check for trusted connection
          if (isTrustedConn)
          {
            return sue;
          }

            try
            {
                     
                  // A missing stored password becomes "". The supplied password may never be
                  // empty, so such a user never matches and can only log in over a trusted
                  // connection.
                  if (String.IsNullOrEmpty(sue.Password))
                  {
                      currentPassword = "";
                  }
                  else
                  {
              // Decrypt the current password which is stored in the database
              currentPassword = Cryptography.GetInstance().Decrypt(sue.Password);
                  } 
           }
           catch (Exception exc)
            {
              _Log.Error("Invalid encrypted password in database for user " + sue.Username + " - " + exc.Message);
              // A decryption failure ends the whole lookup with an exception rather than moving on
              // to the next user.
              throw new ServerApplicationException("Invalid encrypted password in database.");
            }

            string passwd;

            // Decrypt provided (encrypted) password
            try
            {
              passwd = Cryptography.GetInstance().Decrypt(password);
            }
            catch (Exception exc)
            {
              _Log.Error("Invalid encrypted password for user " + sue.Username + " - " + exc.Message);
              throw new ServerApplicationException("Invalid encrypted password.");
            }

            // Checked after decryption, so an encrypted value that decrypts to nothing is rejected
            // too.
            if (String.IsNullOrEmpty(passwd))
            {
              throw new ServerApplicationException("Empty passwords are not allowed.");
            }

            if (currentPassword.Equals(passwd))
            {
              return sue;
            }
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
        throw;
      }

      return null;
    }

    /// <summary>
    /// Creates a client session record starting now for the user. Returns its id, or 0 if the save
    /// returned nothing.
    /// </summary>
    public object SaveClientSessionsEntity(SystemUsersEntity user)
    {
      ClientSessionsEntity sessions = new ClientSessionsEntity();
      sessions.User = user;
      sessions.SessionStart = DateTime.Now;

      IGenericBaseEntity session = EntityDao.GetInstance().Save(sessions);

      if (session == null)
      {
        return 0;
      }

      return session.Id;
    }

    /// <summary>
    /// Stamps the end time on the session. When Load returns null, nothing is updated.
    /// </summary>
    public void UpdateClientSession(int sessionId)
    {
      ClientSessionsEntity clientSessionsEntity = (ClientSessionsEntity)EntityDao.GetInstance().Load(typeof(ClientSessionsEntity), sessionId);

      if (clientSessionsEntity != null)
      {
        clientSessionsEntity.SessionEnd = DateTime.Now;
        EntityDao.GetInstance().Update(clientSessionsEntity);
      }
    }

    /// <summary>
    /// Returns list of UserSettingsEntity for given user name
    /// </summary>
    public IList GetUserSettingsListByUserName(string username)
    {
      ISession session = GetSession();
      // User settings have a composite id whose Key2 holds the username.
      IQuery query = session.CreateQuery("from UserSettingsEntity us where us.Id.Key2 = :username");
      query.SetString("username", username);

      return query.List();
    }

    /// <summary>
    /// Stores the value exactly as given, with no encryption here. When closeSession is false the
    /// session is flushed at once; otherwise the change waits for a later flush.
    /// </summary>
    public void SetPassword(bool closeSession, object idSystemUser, string newEncryptedPassword)
    {
      ISession session = GetSession();

      try
      {
        SystemUsersEntity entity = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof(SystemUsersEntity), idSystemUser);
        entity.Password = newEncryptedPassword;

        session.Update(entity);

        if (!closeSession)
        {
          session.Flush();
        }
      }
      catch (Exception ex)
      {
        _Log.Error(ex);
        throw;
      }
    }

    /// <summary>
    /// Gets SystemUserEntity for currently logged user.
    /// </summary>
    public SystemUsersEntity GetLoggedUser()
    {
      IRequestContext context = RequestContext.GetInstance();

      // IdLoggedUser is the primary key passed to Load, not a name string.
      object username = context == null ? RequestCallContext.ClientSessionContext.IdLoggedUser : context.ClientSessionContext.IdLoggedUser;

      return (SystemUsersEntity)EntityDao.GetInstance().Load(typeof(SystemUsersEntity), username);
    }
  }
}
