/*
 * Static SQLite helper in which each public method opens its own connection through Open, builds a
 * text command with PrepareCommand, runs it and disposes both before returning, so no connection
 * or transaction outlives a call. Open also runs the schema script the first time a database file
 * that does not exist yet is opened. ExecuteSqlTran runs several statements in one transaction,
 * and GetSingle folds SQL NULL into null.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Common
{
    /// <summary>
    /// 数据访问基础类(基于SQLite)
    /// The connection string comes from the appSettings key "ConnectionString" (the program's App.config);
    /// tests set connectionString to their own file. A database file that does not exist yet is created
    /// from the schema VelnoFen.sql beside the program.
    /// </summary>
    public abstract class DbHelperSQLite
    {
        /// <summary>
        /// Public and writable: each Open reads the current value, so assigning it redirects every
        /// later call; without the appSetting the file VelnoFen.db is used.
        /// </summary>
        public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"] ?? "Data Source=VelnoFen.db";
        /// <summary>
        /// The connection string used by the last Open; the file-exists check in Open runs only on
        /// the first open after connectionString takes a new value.
        /// </summary>
        private static string createdFor;

        private static SQLiteConnection Open()
        {
            SQLiteConnection connection = new SQLiteConnection(connectionString);
            string file = new SQLiteConnectionStringBuilder(connectionString).DataSource;
            // Decided before connection.Open, because opening creates an empty file and
            // File.Exists would then be true; in-memory and empty data sources never get the
            // schema.
            bool create = createdFor != connectionString && !string.IsNullOrEmpty(file) && file != ":memory:" && !File.Exists(file);
            connection.Open();
            createdFor = connectionString;
            if (create)
            {
                // The whole script is read from the program directory and run as one command; a
                // missing script file throws to the caller.
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VelnoFen.sql"));
                using (SQLiteCommand cmd = new SQLiteCommand(schema, connection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return connection;
        }

        private static void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, SQLiteTransaction trans, string cmdText, SQLiteParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SQLiteParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SQLiteParameter[] cmdParms)
        {
            using (SQLiteConnection connection = Open())
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                int rows = cmd.ExecuteNonQuery();
                // The caller's parameter objects were added as they are, not copied; clearing
                // detaches them from this command before it is disposed.
                cmd.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">SQL语句的有序表（key为sql语句，value是该语句的SQLiteParameter[]）；
        /// its comparer may never report a key as found, so the list is walked, not looked up</param>
        public static void ExecuteSqlTran(SortedList SQLStringList)
        {
            using (SQLiteConnection conn = Open())
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                try
                {
                    // SortedList keeps entries in key order, so statements run sorted by SQL text
                    // under the list's comparer, not in the order they were added; each value must
                    // be a SQLiteParameter[] or null, and any other type fails the cast and rolls
                    // back.
                    for (int i = 0; i < SQLStringList.Count; i++)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            PrepareCommand(cmd, conn, trans, SQLStringList.GetKey(i).ToString(), (SQLiteParameter[])SQLStringList.GetByIndex(i));
                            cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                        }
                    }
                    trans.Commit();
                }
                catch
                {
                    // A failing statement undoes all earlier ones and the original exception is
                    // rethrown.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// </summary>
        public static object GetSingle(string SQLString, params SQLiteParameter[] cmdParms)
        {
            using (SQLiteConnection connection = Open())
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                // A missing row and a SQL NULL both come back as null, so callers such as ZXPing
                // cannot tell them apart.
                if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                    return null;
                return obj;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params SQLiteParameter[] cmdParms)
        {
            using (SQLiteConnection connection = Open())
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    // The single result table is named "ds" in the returned DataSet.
                    da.Fill(ds, "ds");
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
        }
    }
}
