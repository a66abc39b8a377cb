/*
 * Lists the names of all galleries in name order.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Galleries
    {
        public static DataTable GetGalleries()
        {
            return Database.GetTable("SELECT name FROM galleries ORDER BY name");
        }
    }
}
