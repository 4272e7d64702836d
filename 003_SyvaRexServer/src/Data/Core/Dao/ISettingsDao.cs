/*
 * Declares loading a user's settings object, with its type chosen at run time.
 */
using System;
namespace SyvaRex.Server.Data.Core.Dao
{
    public interface ISettingsDao
    {
        object GetUserSettings(Type userSettingsType, object idSystemUser);
    }
}
