using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// SQLite access to record.db in the program folder. Each call opens its own connection, or
    /// runs on the open transaction's; a missing file is created from the embedded record.sql
    /// (schema and seed).
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Path of the database file. GoodsI opens the same file directly.
        /// </summary>
        public static string DBPath = Path.Combine(Application.StartupPath, "record.db");

        static SqlHelper()
        {
            // The SQL of the forms calls CHARINDEX and LEN, which SQLite lacks.
            SQLiteFunction.RegisterFunction(typeof(CharIndex));
            SQLiteFunction.RegisterFunction(typeof(Len));
        }

        /// <summary>
        /// The transaction that BeginTransaction opened on this thread, until EndTransaction.
        /// </summary>
        [ThreadStatic]
        private static SQLiteTransaction tran;

        /// <summary>
        /// Until EndTransaction, every call of this thread runs in one transaction.
        /// </summary>
        public static void BeginTransaction()
        {
            tran = OpenConnection().BeginTransaction();
        }

        /// <summary>
        /// Commits or rolls back the open transaction; without one it does nothing.
        /// </summary>
        public static void EndTransaction(bool commit)
        {
            if (tran == null)
            {
                return;
            }
            SQLiteTransaction t = tran;
            tran = null;
            using (SQLiteConnection conn = t.Connection)
            {
                if (commit)
                {
                    t.Commit();
                }
                else
                {
                    t.Rollback();
                }
            }
        }

        private static SQLiteConnection OpenConnection()
        {
            if (tran != null)
            {
                return tran.Connection;
            }
            bool isNew = !File.Exists(DBPath);
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + DBPath);
            conn.Open();
            if (isNew)
            {
                using (StreamReader sr = new StreamReader(typeof(SqlHelper).Assembly.GetManifestResourceStream("record.sql")))
                using (SQLiteCommand cmd = new SQLiteCommand(sr.ReadToEnd(), conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return conn;
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection conn, CommandType cmdType, string cmdText, SQLiteParameter[] commandParameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            if (commandParameters != null)
            {
                cmd.Parameters.AddRange(commandParameters);
            }
            return cmd;
        }

        public static DataTable ExecuteTables(CommandType cmdType, string cmdText, params SQLiteParameter[] commandParameters)
        {
            SQLiteConnection conn = OpenConnection();
            using (tran == null ? conn : null)
            using (SQLiteCommand cmd = CreateCommand(conn, cmdType, cmdText, commandParameters))
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SQLiteParameter[] commandParameters)
        {
            SQLiteConnection conn = OpenConnection();
            using (tran == null ? conn : null)
            using (SQLiteCommand cmd = CreateCommand(conn, cmdType, cmdText, commandParameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A batch such as "INSERT ...; SELECT ..." gives the value of its first SELECT.
        /// </summary>
        public static object ExecuteScalar(CommandType cmdType, string cmdText, params SQLiteParameter[] commandParameters)
        {
            SQLiteConnection conn = OpenConnection();
            using (tran == null ? conn : null)
            using (SQLiteCommand cmd = CreateCommand(conn, cmdType, cmdText, commandParameters))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// The reader owns the connection, which closes when the reader is disposed; a
        /// transaction's connection stays open.
        /// </summary>
        public static SQLiteDataReader ExecuteReader(CommandType cmdType, string cmdText, params SQLiteParameter[] commandParameters)
        {
            SQLiteConnection conn = OpenConnection();
            SQLiteCommand cmd = CreateCommand(conn, cmdType, cmdText, commandParameters);
            return cmd.ExecuteReader(tran == null ? CommandBehavior.CloseConnection : CommandBehavior.Default);
        }

        /// <summary>
        /// CHARINDEX(find, search[, start]): 1-based position, 0 when absent, as in SQL Server.
        /// </summary>
        [SQLiteFunction(Name = "CHARINDEX", Arguments = -1, FuncType = FunctionType.Scalar)]
        private class CharIndex : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull || args[1] is DBNull)
                {
                    return DBNull.Value;
                }
                string find = Convert.ToString(args[0]);
                string search = Convert.ToString(args[1]);
                int start = args.Length > 2 ? Math.Max(Convert.ToInt32(args[2]), 1) : 1;
                if (find.Length == 0 || start > search.Length)
                {
                    return 0;
                }
                return search.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1;
            }
        }

        /// <summary>
        /// LEN(text): length without trailing blanks, as in SQL Server.
        /// </summary>
        [SQLiteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Len : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull)
                {
                    return DBNull.Value;
                }
                return Convert.ToString(args[0]).TrimEnd(' ').Length;
            }
        }
    }
}
