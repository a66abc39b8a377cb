/*
 * Reads the id and name of every wrapper row, ordered by id.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Wrappers
    {
        public static DataTable GetAllWrappers()
        {
            return Database.GetTable("SELECT id, name FROM wrappers ORDER BY id");
        }
    }
}
