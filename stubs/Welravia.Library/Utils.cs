// Stand-in for the maker's Welravia library (Welravia.Library.Utils), which cannot be had:
// transactions on SQLite through Mono.Data.Sqlite, and the entity log.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Mono.Data.Sqlite;

using Welravia.Library.Entities;

namespace Welravia.Library.Utils
{
    public class CConnectionTx
    {
        public static string ConnectionString { get; set; }

        private SqliteConnection connection;
        private SqliteTransaction transaction;
        private bool joined;

        //null: a new connection with a deferred transaction; else a handle that leaves commit, rollback and close to the owner
        public static CConnectionTx GetConnectionTx(CConnectionTx cnnTx)
        {
            if (cnnTx != null)
                return new CConnectionTx { connection = cnnTx.connection, transaction = cnnTx.transaction, joined = true };
            var connection = new SqliteConnection(ConnectionString);
            connection.Open();
            return new CConnectionTx { connection = connection, transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted) };
        }

        public IDbCommand CreateCommand(string sql, IDictionary<string, object> parameters)
        {
            var command = new SqliteCommand(sql, connection, transaction);
            foreach (var parameter in parameters)
                command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
            return command;
        }

        public void Commit()
        {
            if (!joined) transaction.Commit();
        }

        public void Rollback()
        {
            if (!joined) transaction.Rollback();
        }

        public void Close()
        {
            if (!joined) connection.Close();
        }
    }

    public static class CLibraryUtils
    {
        public static int ForceInt(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        //folder is written Windows-style: "Deleted\\"
        public static void LogEntity(CEAppSettings appSettings, CEntityBase entity, string folder)
        {
            string path = Path.Combine(appSettings.LogFolder, folder.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(path);
            using (var file = File.Create(Path.Combine(path, entity.GetType().Name + "_" + Guid.NewGuid().ToString("N") + ".xml")))
                new XmlSerializer(entity.GetType()).Serialize(file, entity);
        }
    }
}
