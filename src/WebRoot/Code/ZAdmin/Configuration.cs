/*
 * Reads and writes key/value settings in the configuration table, with key and value written as
 * quoted identifiers in the SQL.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Configuration
    {
        public static DataTable GetConfiguration()
        {
            return Database.GetTable("SELECT \"key\", \"value\" FROM configuration");
        }

        /// <summary>
        /// Returns a table rather than a string: it has one row per match and no rows when the key
        /// is absent.
        /// </summary>
        public static DataTable GetConfigurationValue(string key)
        {
            return Database.GetTable("SELECT \"key\", \"value\" FROM configuration WHERE \"key\" = @p0", key);
        }

        // updates the key; inserts it when it is missing only if insert is set
        public static void UpdateKey(string key, string value, bool insert)
        {
            int n = Database.Execute("UPDATE configuration SET \"value\" = @p1 WHERE \"key\" = @p0", key, value);
            // Execute returns the rows changed, so 0 means that no row had this key.
            if (n == 0 && insert)
                Database.Execute("INSERT INTO configuration (\"key\", \"value\") VALUES (@p0, @p1)", key, value);
        }
    }
}
