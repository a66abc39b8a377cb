/*
 * Lists the name of every module, sorted by name.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Modules
    {
        public static DataTable GetModules()
        {
            return Database.GetTable("SELECT name FROM modules ORDER BY name");
        }
    }
}
