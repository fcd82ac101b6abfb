/*
 * Generic row mapping for entities. Each subclass names an entity, its list type and its
 * sort-column enum, and gets selects, searches, saves and deletes, all built as SQL from the
 * entity's properties. Every operation goes through Run, which takes a CConnectionTx, commits only
 * after the work succeeds and always closes it. Query reads rows into new entity instances,
 * filling properties by column name. Writes use TransactionID as a version: Save and Delete touch
 * only a row whose TransactionID equals the item's, and Execute turns a miss into
 * DBConcurrencyException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

using Welravia.Library.Utils;
using Welravia.Library.Entities;
using Welravia.Web.Utils;

using Base.Business.Entities;

namespace Base.Data.DataAccess
{
    //the data access of one entity: its table is the entity's class name without "CE"; parameters are @p0, @p1, ...
    public class CDataAccess<TEntity, TList, TCol>
        where TEntity : CEntityBase, new()
        where TList : List<TEntity>, new()
        where TCol : struct
    {
        protected virtual string Table
        {
            // Drops the first two characters, e.g. CEArchive gives Archive and CEUserDetail1047
            // gives UserDetail1047. Subclasses may override this with any table expression.
            get { return typeof(TEntity).Name.Substring(2); }
        }

        /// <summary>
        /// Static per closed generic type, so the key property is looked up once per entity type.
        /// </summary>
        private static readonly PropertyInfo Key = CEntityBase.KeyOf(typeof(TEntity));

        /// <summary>
        /// Commits only when work returns; if it throws, the exception passes on without a commit.
        /// Close runs in either case.
        /// </summary>
        protected static T Run<T>(CConnectionTx cnnTx, Func<CConnectionTx, T> work)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            try
            {
                T result = work(cnnTx);
                cnnTx.Commit();
                return result;
            }
            finally
            {
                cnnTx.Close();
            }
        }

        protected static object Scalar(CConnectionTx cnnTx, string sql, params object[] args)
        {
            return Run(cnnTx, tx => tx.CreateCommand(sql, Parameters(args)).ExecuteScalar());
        }

        //no row: it was changed or removed since it was read
        private static void Execute(CConnectionTx tx, string sql, params object[] args)
        {
            // Save and Delete both execute here, so an UPDATE or DELETE whose key and
            // TransactionID match no row fails instead of doing nothing.
            if (tx.CreateCommand(sql, Parameters(args)).ExecuteNonQuery() == 0)
                throw new DBConcurrencyException(typeof(TEntity).Name + " was changed or removed since it was read");
        }

        private static Dictionary<string, object> Parameters(object[] args)
        {
            // Names follow position, e.g. (5, "x") gives @p0 = 5 and @p1 = "x". This is why the
            // SQL in this class refers to values only as @p0, @p1 and so on.
            return Enumerable.Range(0, args.Length).ToDictionary(i => "@p" + i, i => args[i]);
        }

        private static List<object> Query(CConnectionTx cnnTx, Type type, string sql, IDictionary<string, object> parameters)
        {
            return Run(cnnTx, tx =>
            {
                var rows = new List<object>();
                using (IDataReader reader = tx.CreateCommand(sql, parameters).ExecuteReader())
                    while (reader.Read())
                    {
                        object item = Activator.CreateInstance(type);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Columns are matched to properties by exact, case-sensitive name. A
                            // column with no writable property of that name is skipped, and a NULL
                            // leaves the property at its default.
                            PropertyInfo property = type.GetProperty(reader.GetName(i));
                            if (property != null && property.CanWrite && !reader.IsDBNull(i))
                                property.SetValue(item, Convert.ChangeType(reader.GetValue(i),
                                    Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
                        }
                        rows.Add(item);
                    }
                return rows;
            });
        }

        private static TList ToList(IEnumerable<object> rows)
        {
            var list = new TList();
            list.AddRange(rows.Cast<TEntity>());
            return list;
        }

        //NONE sorts by the key; PageSize 0 is all rows, else PageNum counts from 1
        public TList Select(CConnectionTx cnnTx, string where, TCol SortColumn, bool SortAscending, int PageSize, int PageNum, params object[] args)
        {
            // Any other enum value is used by name as the column, e.g. enColArchive.EntityName
            // sorts by EntityName.
            string column = SortColumn.ToString() == "NONE" ? Key.Name : SortColumn.ToString();
            // Only args travel as parameters. The where text, the sort column and Table are pasted
            // into the SQL, and where must number its parameters in the order of args.
            string sql = "SELECT * FROM " + Table + " WHERE " + where + " ORDER BY " + column + (SortAscending ? "" : " DESC");
            if (PageSize > 0)
                sql += " LIMIT " + PageSize + " OFFSET " + (PageNum - 1) * PageSize;
            return ToList(Query(cnnTx, typeof(TEntity), sql, Parameters(args)));
        }

        //the keyword, @p0, in any text column; an empty keyword matches all
        protected string SearchWhere
        {
            get
            {
                // For CEProductResource1047, Name and Url add OR Name LIKE @p0 OR Url LIKE @p0.
                // Callers wrap the keyword in %, so an empty keyword gives '%%' and the first test
                // passes every row. Every string property must be a column of Table.
                return "(@p0 = '%%'" + string.Concat(typeof(TEntity).GetProperties()
                    .Where(p => p.PropertyType == typeof(string)).Select(p => " OR " + p.Name + " LIKE @p0")) + ")";
            }
        }

        public TEntity Save(int AuthUserID, TEntity item, CConnectionTx cnnTx)
        {
            // Takes all writable properties except the key and TransactionID; the SQL sets those
            // two in its own way.
            var columns = typeof(TEntity).GetProperties()
                .Where(p => p.CanWrite && p.Name != Key.Name && p.Name != "TransactionID").ToList();
            // The n column values become @p0 to @p(n-1), the key @pn and TransactionID @p(n+1).
            // The insert leaves the last one unused.
            var args = columns.Select(p => p.GetValue(item)).Concat(new[] { Key.GetValue(item), item.TransactionID }).ToArray();
            int n = columns.Count;
            // TransactionID 0 marks a new item, which is inserted with TransactionID 1. nullif
            // turns a key of 0 into NULL so the database assigns one, and keeps any other key, as
            // for a user detail keyed by its user. Otherwise the update matches only the version
            // that was read and raises it, e.g. from 3 to 4.
            string sql = item.TransactionID == 0
                ? "INSERT INTO " + Table + " (" + string.Concat(columns.Select(p => p.Name + ", ")) + Key.Name + ", TransactionID) VALUES ("
                    + string.Concat(columns.Select((p, i) => "@p" + i + ", ")) + "nullif(@p" + n + ", 0), 1)"
                : "UPDATE " + Table + " SET " + string.Concat(columns.Select((p, i) => p.Name + " = @p" + i + ", "))
                    + "TransactionID = TransactionID + 1 WHERE " + Key.Name + " = @p" + n + " AND TransactionID = @p" + (n + 1);
            return Run(cnnTx, tx =>
            {
                Execute(tx, sql, args);
                int key = CLibraryUtils.ForceInt(Key.GetValue(item));
                // A key of 0 means the database chose it. last_insert_rowid is read on the same
                // transaction object because SQLite reports it per connection.
                if (key == 0)
                    key = CLibraryUtils.ForceInt(Scalar(tx, "SELECT last_insert_rowid()"));
                // Reloads the row so the caller gets the stored values, including the new
                // TransactionID; the item passed in is not updated.
                return GetByPrimaryKey(AuthUserID, key, tx);
            });
        }

        public void Delete(int AuthUserID, TEntity item, CConnectionTx cnnTx)
        {
            // A single item goes through the list overload, so it gets the same version check.
            Delete(AuthUserID, new TList { item }, cnnTx);
        }

        public void Delete(int AuthUserID, TList items, CConnectionTx cnnTx)
        {
            Run(cnnTx, tx =>
            {
                // All deletes share one Run. The first row whose TransactionID no longer matches
                // throws, and Run then skips the commit.
                foreach (TEntity item in items)
                    Execute(tx, "DELETE FROM " + Table + " WHERE " + Key.Name + " = @p0 AND TransactionID = @p1", Key.GetValue(item), item.TransactionID);
                return items;
            });
        }

        public TEntity GetByPrimaryKey(int AuthUserID, int ID, CConnectionTx cnnTx = null)
        {
            // For enums that list NONE first, default(TCol) is NONE, so the rows sort by key.
            // Gives null when no row has the ID.
            return Select(cnnTx, Key.Name + " = @p0", default(TCol), true, 0, 0, ID).FirstOrDefault();
        }

        public TList GetAll(int AuthUserID)
        {
            // 1 = 1 fills the WHERE clause that Select always writes.
            return Select(null, "1 = 1", default(TCol), true, 0, 0);
        }

        public TList GetSearch(int AuthUserID, string Keyword, int PageSize, int PageNum)
        {
            return Select(null, SearchWhere, default(TCol), true, PageSize, PageNum, "%" + Keyword + "%");
        }

        public TList GetSearchTop(int AuthUserID, string Keyword, int TopNum)
        {
            // Gives the first TopNum matches by key; TopNum 0 means no limit and gives every
            // match.
            return GetSearch(AuthUserID, Keyword, TopNum, 1);
        }

        public TEntity PerformActionSingle(int AuthUserID, IServiceAction action)
        {
            return PerformActionMultiple(AuthUserID, action).FirstOrDefault();
        }

        public TList PerformActionMultiple(int AuthUserID, IServiceAction action)
        {
            // The action's SQL and parameter names are used as given, without the @p numbering;
            // each row is mapped to TEntity.
            return ToList(Query(null, typeof(TEntity), action.Sql, action.Parameters));
        }

        public CEntityBase PerformActionSingleCustom(int AuthUserID, IServiceAction action, CConnectionTx cnnTx = null)
        {
            return PerformActionMultipleCustom(AuthUserID, action, cnnTx).FirstOrDefault();
        }

        public CEntityArrayReturn PerformActionMultipleCustom(int AuthUserID, IServiceAction action, CConnectionTx cnnTx = null)
        {
            var result = new CEntityArrayReturn();
            // Rows are mapped to action.EntityType, which must derive from CEntityBase for the
            // cast to succeed.
            result.AddRange(Query(cnnTx, action.EntityType, action.Sql, action.Parameters).Cast<CEntityBase>());
            return result;
        }
    }

    /// <summary>
    /// Works on the table Archive.
    /// </summary>
    public class CDAArchive : CDataAccess<CEArchive, CEArchives, enColArchive>
    {
    }

    /// <summary>
    /// Works on the table ModelScenario.
    /// </summary>
    public class CDAModelScenario : CDataAccess<CEModelScenario, CEModelScenarios, enColModelScenario>
    {
    }
}
