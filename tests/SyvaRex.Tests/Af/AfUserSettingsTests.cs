using Af.Server.Data.Enumerations;
using Af.Server.Services;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Af
{
    /// <summary>
    /// The Af user settings through AfFacade: read from the cache filled from AfUserSettings,
    /// saved into the cache and the row of the key.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class AfUserSettingsTests
    {
        private readonly AfFacade _Facade = new AfFacade();
        private readonly object _SessionId;

        public AfUserSettingsTests(LocalServerFixture server)
        {
            _SessionId = server.Login();
        }

        [Fact]
        public void UserSettingAnswersTheStoredValues()
        {
            Assert.Equal("Black", _Facade.UserSetting(AfEnumerations.UserSettingsKeys.GlobalAppearance));
            Assert.Equal("25", _Facade.UserSetting(AfEnumerations.UserSettingsKeys.TasksPerPage));
            // The row of the Af upgrade step.
            Assert.Equal("Lucida Handwriting;10pt", _Facade.UserSetting(AfEnumerations.UserSettingsKeys.TaskFont));
        }

        [Fact]
        public void SaveUserSettingChangesTheValueAndItsRow()
        {
            try
            {
                _Facade.SaveUserSetting(_SessionId, AfEnumerations.UserSettingsKeys.Language, "sl");

                Assert.Equal("sl", _Facade.UserSetting(AfEnumerations.UserSettingsKeys.Language));
                Assert.Equal("sl", StoredValue("Language"));
            }
            finally
            {
                _Facade.SaveUserSetting(_SessionId, AfEnumerations.UserSettingsKeys.Language, "en");
            }
        }

        [Fact]
        public void SaveUserSettingAfterFirstRunFinishedMarksTheFirstRunFinished()
        {
            _Facade.SaveUserSettingAfterFirstRunFinished(_SessionId, "en");

            Assert.Equal("True", _Facade.UserSetting(AfEnumerations.UserSettingsKeys.FirstRunFinished));
            Assert.Equal("True", StoredValue("FirstRunFinished"));
        }

        private static object StoredValue(string key)
        {
            return AfDatabase.Scalar("SELECT SettingValue FROM AfUserSettings WHERE SettingKey = @key",
                AfDatabase.Parameter("@key", key));
        }
    }
}
