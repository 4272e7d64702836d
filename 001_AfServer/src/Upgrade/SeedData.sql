-- First rows of a new database. Af.Server.Upgrade.DatabaseSetup runs this file once, right after it has created
-- the schema from the mappings. Plain SQL with literal values; every statement ends with ';' at the end of a line.

-- The first superuser: user name "admin", password "Start123". The password is stored RSA-encrypted with the
-- program's public key (SyvaRex.Server, Common/Security/PublicKey.xml), the way Cryptography.Encrypt stores it;
-- UsersDao decrypts it with the private key. AuthenticationType 0 = Application.
INSERT INTO SYSTEM_USERS (Version, DateCreated, Username, Password, FirstName, LastName, Email, IsSuperuser, AuthenticationType, IsDeleted)
VALUES (1, '2024-01-01 00:00:00', 'admin', 'E7r6PuX6B6ex8ynvXuervFHh8cN/vL3fRF/zpD3Rn3CGDWLwEPde4DHkxXcfBipl', 'System', 'Administrator', 'admin@localhost', 1, 0, 0);

-- Af user settings, read and written by key (AfEnumerations.UserSettingsKeys); saving a setting updates its row.
-- TaskFont is added by the Af upgrade step (UpgradeTo0_0).
INSERT INTO AfUserSettings (SettingKey, SettingValue) VALUES ('GlobalAppearance', 'Black');
INSERT INTO AfUserSettings (SettingKey, SettingValue) VALUES ('Language', 'en');
INSERT INTO AfUserSettings (SettingKey, SettingValue) VALUES ('TasksPerPage', '25');
INSERT INTO AfUserSettings (SettingKey, SettingValue) VALUES ('FirstRunFinished', 'False');
