using System;
using System.Data;

namespace ZAdmin
{
    // The columns an article can be placed in.
    public static class Columns
    {
        public static DataTable GetColumns()
        {
            return Database.GetTable("SELECT id, description AS Description FROM columns ORDER BY id");
        }
    }
}
