using SyvaRex.Server.WCFServices;
using SyvaRex.Server.WCFServices.SessionBehavior;
using System.ServiceModel;
using System.ServiceModel.Activation;
using SyvaRex.Server.Data;

namespace Af.Server.WCFServices
{
  /// <summary>
  /// One service instance per client session with concurrent calls allowed;
  /// NHibernateServiceBehavior is applied on top of the WCF behaviours.
  /// </summary>
  [NHibernateServiceBehavior]
  [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession,
    ConcurrencyMode = ConcurrencyMode.Multiple)]
  [AspNetCompatibilityRequirements(
    RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
  public class AfFacadeService : IAfFacadeService
  {
    public AfFacadeService()
    {
    }    
  }
}
