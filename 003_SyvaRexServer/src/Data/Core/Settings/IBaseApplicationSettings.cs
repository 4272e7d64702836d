/*
 * Settings objects that can persist their values and reload them.
 */
namespace SyvaRex.Server.Data.Core.Settings
{
    public interface IBaseApplicationSettings
    {
        void Save();

        void Reload();
    }
}
