/*
 * Gives the id and name of every contacts list, ordered by id, as a DataTable.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Contacts_Lists
    {
        public static DataTable GetLists()
        {
            return Database.GetTable("SELECT id, name FROM contacts_lists ORDER BY id");
        }
    }
}
