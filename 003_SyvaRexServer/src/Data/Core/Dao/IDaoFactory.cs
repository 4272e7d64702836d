/*
 * Factory contract that produces the entity, security, user and settings data access objects.
 */
namespace SyvaRex.Server.Data.Core.Dao {

  public interface IDaoFactory {

    IEntityDao CreateEntityDao();
    ISecurityDao CreateSecurityDao();
    IUserDao CreateUserDao();
    ISettingsDao CreateSettingsDao();

  }

}
