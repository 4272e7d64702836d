using System;
using Af.Server.Upgrade;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Af
{
    /// <summary>
    /// The Af schema upgrade on MariaDB: DatabaseSetup runs UpgradeTo0_0 once, and the
    /// SchemaUpgrade helpers change tables through the SQL Server Compact replacement.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class AfSchemaUpgradeTests
    {
        public AfSchemaUpgradeTests(LocalServerFixture server)
        {
        }

        [Fact]
        public void DatabaseSetupWritesTheTaskFontRowOnce()
        {
            // The fixture's start ran the upgrade on the new database.
            Assert.Equal(1L, TaskFontRows());
            DatabaseSetup.Run();
            Assert.Equal(1L, TaskFontRows());

            AfDatabase.Execute("DELETE FROM AfUserSettings WHERE SettingKey = @key", AfDatabase.Parameter("@key", "TaskFont"));
            DatabaseSetup.Run();
            DatabaseSetup.Run();

            Assert.Equal(1L, TaskFontRows());
            Assert.Equal("Lucida Handwriting;10pt", AfDatabase.Scalar("SELECT SettingValue FROM AfUserSettings WHERE SettingKey = @key",
                AfDatabase.Parameter("@key", "TaskFont")));
        }

        [Fact]
        public void SchemaUpgradeHelpersChangeTablesThroughTheSqlCeReplacement()
        {
            var upgrade = new TestUpgrade();
            AfDatabase.Execute("DROP TABLE IF EXISTS UpgradeNotes, UpgradeChecks");
            upgrade.CreateTable("CREATE TABLE UpgradeChecks (IdUpgradeCheck int NOT NULL)");
            upgrade.CreateTable("CREATE TABLE UpgradeNotes (IdUpgradeNote int NOT NULL, IdUpgradeCheck int NULL)");
            AfDatabase.Execute("INSERT INTO UpgradeChecks (IdUpgradeCheck) VALUES (@id)", AfDatabase.Parameter("@id", 7));
            var checkedOn = new DateTime(2024, 3, 4, 5, 6, 7);

            upgrade.CreatePrimaryKeyConstraint("UpgradeChecks", "PK_UpgradeChecks");
            upgrade.CreatePrimaryKeyConstraint("UpgradeNotes", "PK_UpgradeNotes");
            upgrade.Change(checkedOn);

            Assert.Equal("NO", Nullable("IsChecked"));
            Assert.Equal("NO", Nullable("CheckedOn"));
            Assert.Equal("YES", Nullable("Code"));
            Assert.Equal(1L, Convert.ToInt64(AfDatabase.Scalar("SELECT COUNT(*) FROM UpgradeChecks WHERE IsChecked = 1 AND CheckedOn = @on AND Code IS NULL AND Amount IS NULL",
                AfDatabase.Parameter("@on", checkedOn))));
            // MariaDB names every primary key PRIMARY.
            Assert.Equal("PRIMARY,UQ_UpgradeChecks_Code", Constraints("UpgradeChecks"));
            // The foreign key was added and dropped again.
            Assert.True(upgrade.ForeignKeyAdded);
            Assert.Equal("PRIMARY", Constraints("UpgradeNotes"));

            upgrade.Drop();
            Assert.Null(AfDatabase.Scalar("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME IN ('UpgradeChecks', 'UpgradeNotes')"));
        }

        private static long TaskFontRows()
        {
            return Convert.ToInt64(AfDatabase.Scalar("SELECT COUNT(*) FROM AfUserSettings WHERE SettingKey = @key", AfDatabase.Parameter("@key", "TaskFont")));
        }

        private static object Constraints(string table)
        {
            return AfDatabase.Scalar("SELECT GROUP_CONCAT(CONSTRAINT_NAME ORDER BY CONSTRAINT_NAME) FROM information_schema.TABLE_CONSTRAINTS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table",
                AfDatabase.Parameter("@table", table));
        }

        private static object Nullable(string column)
        {
            return AfDatabase.Scalar("SELECT IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table AND COLUMN_NAME = @column",
                AfDatabase.Parameter("@table", "UpgradeChecks"), AfDatabase.Parameter("@column", column));
        }

        /// <summary>An upgrade step made of the SchemaUpgrade helpers.</summary>
        private class TestUpgrade : SchemaUpgrade
        {
            public bool ForeignKeyAdded { get; private set; }

            public void Change(DateTime checkedOn)
            {
                AddBooleanColumn("UpgradeChecks", "IsChecked", true);
                AddDateTimeColumn("UpgradeChecks", "CheckedOn", checkedOn, true);
                AddIntColumn("UpgradeChecks", "Amount", System.Data.SqlDbType.Int);
                AddStringColumn("UpgradeChecks", "Code", 20);
                CreateUniqueConstraint("UpgradeChecks", "UQ_UpgradeChecks_Code", "Code");
                CreateForeignKeyConstraint("UpgradeNotes", "FK_UpgradeNotes_UpgradeChecks", "IdUpgradeCheck", "UpgradeChecks");
                ForeignKeyAdded = Convert.ToInt64(AfDatabase.Scalar("SELECT COUNT(*) FROM information_schema.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = DATABASE() AND CONSTRAINT_NAME = @name",
                    AfDatabase.Parameter("@name", "FK_UpgradeNotes_UpgradeChecks"))) == 1;
                DropConstraint("UpgradeNotes", "FK_UpgradeNotes_UpgradeChecks");
            }

            public void Drop()
            {
                DropTable("UpgradeNotes");
                DropTable("UpgradeChecks");
            }
        }
    }
}
