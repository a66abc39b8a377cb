/*
 * Reads the id and name of every tweets widget row, ordered by id.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Tweets
    {
        public static DataTable GetAllWidgets()
        {
            return Database.GetTable("SELECT id, name FROM tweets_widgets ORDER BY id");
        }
    }
}
