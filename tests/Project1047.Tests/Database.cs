/*
 * Gives each test a fresh SQLite database. The constructor makes a temporary folder holding the
 * database file and a log folder, points the shared connection string at it and runs the schema.
 * Execute runs SQL in its own committed transaction, AddUsers seeds users, Names flattens results
 * for assertions, and Action carries custom SQL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Base.Business.Entities;
using Project1047.Business.Entities;
using Welravia.Library.Entities;
using Welravia.Library.Utils;
using Welravia.Web.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project1047.Tests
{
    //each test on a new database file made from src/schema.sql, as the host makes it
    public abstract class Database
    {
        protected readonly CEAppSettings settings = new CEAppSettings();

        protected Database()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            settings.LogFolder = Path.Combine(folder, "logs");
            // ConnectionString is static and shared by every CConnectionTx, so each test
            // overwrites it, which is why test parallelization is switched off.
            CConnectionTx.ConnectionString = "Data Source=" + Path.Combine(folder, "test.db");
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
        }

        protected static void Execute(string sql)
        {
            var tx = CConnectionTx.GetConnectionTx(null);
            tx.CreateCommand(sql, new Dictionary<string, object>()).ExecuteNonQuery();
            tx.Commit();
            tx.Close();
        }

        protected static void AddUsers()
        {
            // User 1 is role 1, user 2 is deleted with role 2, user 3 asks for access with role 3
            // and alone has a detail row, with phone 555.
            Execute("INSERT INTO User (UserID, Username, Email, RoleID, IsDeleted, IsRequestAccessEmail) VALUES"
                + " (1, 'admin', 'admin@localhost', 1, 0, 0), (2, 'bob', 'bob@localhost', 2, 1, 0), (3, 'carol', 'carol@localhost', 3, 0, 1)");
            Execute("INSERT INTO UserDetail1047 (UserID, Company, Phone, TransactionID) VALUES (3, 'Acme', '555', 1)");
        }

        protected static string Names<T>(IEnumerable<T> items)
        {
            // Items that are neither user items nor scenarios add empty entries.
            return string.Join(",", items.Select(i => (i as CUserItem1047)?.Username ?? (i as CEModelScenario)?.Name));
        }

        protected class Action : IServiceAction
        {
            public string Sql { get; set; }
            public IDictionary<string, object> Parameters { get; set; }
            public Type EntityType { get; set; }
        }
    }
}
