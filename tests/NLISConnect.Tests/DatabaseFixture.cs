/*
 * Gives the tests one shared scratch folder. The constructor builds nlis-main.mdb and
 * nlis-Exceptions.mdb there from the schema scripts in the Database folder beside NLISConnect. It
 * then repoints the process-wide UserSettings singleton at the folder, so NLISConnectLib instances
 * made afterwards use these files. As the fixture of the Databases collection, xUnit creates it
 * once and runs the collection's classes one at a time, so their edits to the shared settings
 * never overlap.
 */
using System;
using System.Data;
using System.IO;
using Net.Common;
using Xunit;

namespace NLISConnect.Tests
{
    /// <summary>
    /// Both databases, made from the schema files in a folder of their own, with the settings pointed at it
    /// </summary>
    public class DatabaseFixture
    {
        /// <summary>
        /// A new GUID keeps files of earlier runs out. The trailing slash is needed because the
        /// settings paths are joined by plain concatenation.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "nlisconnect-" + Guid.NewGuid().ToString("N")) + "/";

        public DatabaseFixture()
        {
            Directory.CreateDirectory(Folder);
            string schemas = Path.Combine(Path.GetDirectoryName(typeof(NLISConnectLib).Assembly.Location), "Database");
            foreach (string name in new[] { "nlis-main", "nlis-Exceptions" })
                Run(name, File.ReadAllText(Path.Combine(schemas, name + ".sql")));

            UserSettings settings = UserSettings.Instance;
            settings.FactorySettings.FileLocation = Folder;
            settings.CurrentSettings.DatabaseLocation = Folder;
            // FailIfMissing makes opening a database file that doesn't exist an error instead of
            // creating a new empty one.
            settings.CurrentSettings.ConnectionString = "FailIfMissing=True";
        }

        public void Run(string database, string sql)
        {
            // No FailIfMissing here, so the first Run on a name creates its .mdb file.
            StorageManager storage = new StorageManager(Folder + database + ".mdb", "", Folder);
            Assert.True(storage.RunNonQuery(sql), storage.LastError);
            storage.CloseConnection();
        }

        public DataTable Query(string database, string sql)
        {
            StorageManager storage = new StorageManager(Folder + database + ".mdb", "", Folder);
            DataTable table = storage.RunQuery(sql).DataSet.Tables[0];
            storage.CloseConnection();
            return table;
        }

        public static string LastError(NLISConnectLib lib)
        {
            string lastError;
            lib.GetLastError(out lastError, 200);
            return lastError;
        }
    }

    [CollectionDefinition("Databases")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
