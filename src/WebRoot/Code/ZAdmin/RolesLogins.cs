/*
 * Lists every username in the users table, alphabetically.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class RolesLogins
    {
        public static DataTable GetUsers()
        {
            return Database.GetTable("SELECT username FROM users ORDER BY username");
        }
    }
}
