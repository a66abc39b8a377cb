/*
 * Lists the id and name of each RSS feed, ordered by id.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class RSSManager
    {
        public static DataTable GetAllRssFeeds()
        {
            return Database.GetTable("SELECT id, name FROM rss_feeds ORDER BY id");
        }
    }
}
