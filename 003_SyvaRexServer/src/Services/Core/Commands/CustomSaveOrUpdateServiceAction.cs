/*
 * Save or update actions with fixed values: Add 0, Edit 1 and Delete 2.
 */
namespace SyvaRex.Server.Services.Core.Commands
{
    public enum CustomSaveOrUpdateServiceAction
    {
        Add = 0,
        Edit = 1,
        Delete = 2,
    }
}
