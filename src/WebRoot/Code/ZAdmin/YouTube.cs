/*
 * Gives the id and name of every YouTube playlist, ordered by id, as a DataTable.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class YouTube
    {
        public static DataTable GetYouTubePlaylists()
        {
            return Database.GetTable("SELECT id, name FROM youtube_playlists ORDER BY id");
        }
    }
}
