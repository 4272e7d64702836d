/*
 * Per-client session state: a session id, the logged-in user entity and that user's read-only id.
 */
using System;
using SyvaRex.Server.Data.Security.Entity;
using NHibernate;

namespace SyvaRex.Server.Data.Core.ClientSession {

  public interface IClientSessionContext {

    Object IdClientSession { get; set; }
    Object IdLoggedUser{get;}
    SystemUsersEntity Loggeduser { get; set; }
  }


}
