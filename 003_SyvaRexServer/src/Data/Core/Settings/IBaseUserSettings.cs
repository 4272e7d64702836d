namespace SyvaRex.Server.Data.Core.Settings
{
    /// <summary>
    /// Marker of a user settings class: properties whose type implements it are nested setting
    /// groups, every other public property is one setting stored per user.
    /// </summary>
    public interface IBaseUserSettings
    {
    }
}
