/*
 * Read modes: a one-to-many collection, the detail, or the entity alone.
 */
namespace SyvaRex.Server.Services.Core.Commands
{
    public enum ReadEntityServicesActions
    {
        LoadOneToManyCollection,
        LoadDetail,
        LoadEntityOnly
    }
}
