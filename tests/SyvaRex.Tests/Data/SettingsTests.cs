using System;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Data.Settings;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Data
{
    /// <summary>
    /// Application and user settings as the client reads and writes them (through SecurityFacade,
    /// with closeSession=true).
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class SettingsTests
    {
        private readonly LocalServerFixture _Server;
        private readonly SecurityFacade _Security = new SecurityFacade();
        private readonly object _Session;

        public SettingsTests(LocalServerFixture server)
        {
            _Server = server;
            _Session = server.Login();
        }

        [Fact]
        public void ApplicationSettingsAreReadAndUpdated()
        {
            var settings = (ApplicationSettings)_Security.GetApplicationSettings(_Session, typeof(ApplicationSettings));
            int exportLimit = settings.SearchFilterSettings.MaxRecordsNumberToExcelExport;
            try
            {
                settings.SearchFilterSettings.MaxRecordsNumberToExcelExport = 777;
                _Security.UpdateApplicationSettingValues(_Session, settings);

                var reread = (ApplicationSettings)_Security.GetApplicationSettings(_Session, typeof(ApplicationSettings));
                Assert.Equal(25, settings.SearchFilterSettings.LabelLength);
                Assert.Equal(777, reread.SearchFilterSettings.MaxRecordsNumberToExcelExport);
            }
            finally
            {
                settings.SearchFilterSettings.MaxRecordsNumberToExcelExport = exportLimit;
                _Security.UpdateApplicationSettingValues(_Session, settings);
            }
        }

        [Fact]
        public void UserSettingsStartAtTheDefaultsAndAreUpdated()
        {
            var facade = new CoreFacade();
            var user = (SystemUsersEntity)facade.Save(_Session, true, new SystemUsersEntity
            {
                Username = EntityTests.UniqueName("settings"), Password = "x", FirstName = "Set", LastName = "Tings",
                Email = "settings@localhost", DateCreated = DateTime.Now
            });
            long values = _Server.CountRows("USER_SETTING_VALUES");

            _Security.UpdateUserSettingValuesWithDefaults(_Session, true, user.Id);
            var defaults = (UserSettings)_Security.GetUserSettings(_Session, user.Id, typeof(UserSettings));
            defaults.DefaultMaxNumberOfRecordsToShowInGrid = 250;
            defaults.DefaultLanguage = "de";
            _Security.UpdateUserSettingValues(_Session, true, user.Id, defaults);
            var updated = (UserSettings)_Security.GetUserSettings(_Session, user.Id, typeof(UserSettings));

            Assert.Equal(values + _Server.CountRows("USER_SETTINGS"), _Server.CountRows("USER_SETTING_VALUES"));
            Assert.Equal(250, updated.DefaultMaxNumberOfRecordsToShowInGrid);
            Assert.Equal("de", updated.DefaultLanguage);
            Assert.False(updated.ShowNavigationTree);

            // Without the session of a login, the update is refused, also when it asks to run in
            // the caller's session (closeSession=false).
            Assert.Throws<PermissionException>(() => _Security.UpdateUserSettingValues(null, false, user.Id, new UserSettings { DefaultLanguage = "fr" }));
            Assert.Equal("de", ((UserSettings)_Security.GetUserSettings(_Session, user.Id, typeof(UserSettings))).DefaultLanguage);
        }
    }
}
