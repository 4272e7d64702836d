/*
 * Derives the application's server factory from AXServerFactory without adding members, so it
 * behaves as the base factory.
 */
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Settings;

namespace Af.Server
{
  public class AfServerFactory : AXServerFactory
  {
    public AfServerFactory() : base() {}
  }
}
