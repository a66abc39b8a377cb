using System;
using System.Data;

namespace ZAdmin
{
    // Groups of web users that a page can be limited to.
    public static class WebUsersGroups
    {
        public static DataTable GetAllGroups()
        {
            return Database.GetTable("SELECT id, name FROM web_users_groups ORDER BY name");
        }
    }
}
