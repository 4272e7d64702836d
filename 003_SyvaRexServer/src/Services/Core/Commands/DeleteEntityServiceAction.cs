/*
 * Two delete modes: a generic delete, or delete by id.
 */
namespace SyvaRex.Server.Services.Core.Commands
{
    public enum DeleteEntityServiceAction
    {
        GenericDelete,
        DeleteById
    }
}
