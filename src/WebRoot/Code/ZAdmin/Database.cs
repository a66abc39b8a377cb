/*
 * Runs SQL for the admin classes against one SQLite file. GetTable fills a DataTable and Execute
 * returns the count of changed rows. Each call opens a fresh connection through Open and disposes
 * of it before returning. Command binds the call's arguments in order as @p0, @p1, and so on, and
 * turns null into DBNull. Open first makes sure the file exists, running the schema script when it
 * does not.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web.Hosting;
using Mono.Data.Sqlite;

namespace ZAdmin
{
    // The SQLite file named by the "zadmin_db" setting; created from App_Data/schema.sql on first use.
    public static class Database
    {
        /// <summary>
        /// Serialises the existence check and the schema run, so two first requests cannot both
        /// create the file.
        /// </summary>
        private static readonly object createLock = new object();

        private static SqliteConnection Open()
        {
            string file = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["zadmin_db"]);
            lock (createLock)
            {
                // Only a missing file starts the schema run; an existing file is opened as it is.
                if (!File.Exists(file))
                {
                    string schema = File.ReadAllText(HostingEnvironment.MapPath("~/App_Data/schema.sql"));
                    using (SqliteConnection create = new SqliteConnection("Data Source=" + file + ";Version=3;"))
                    {
                        create.Open();
                        // The whole schema text runs as one command.
                        using (SqliteCommand cmd = new SqliteCommand(schema, create))
                            cmd.ExecuteNonQuery();
                    }
                }
            }
            // Each call gets its own connection, which the caller must dispose of; GetTable and
            // Execute do so with using.
            SqliteConnection conn = new SqliteConnection("Data Source=" + file + ";Version=3;");
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            // Argument i becomes @pi. For example, Execute(sql, 5, "x") binds @p0 = 5 and @p1 =
            // "x".
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] == null ? DBNull.Value : args[i]);
            return cmd;
        }

        // sql names its arguments @p0, @p1, ...
        public static DataTable GetTable(string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, args))
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
                da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Returns the number of rows affected, which Configuration.UpdateKey uses to tell whether
        /// a key existed.
        /// </summary>
        public static int Execute(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, args))
                return cmd.ExecuteNonQuery();
        }
    }
}
