/*
 * Lists, adds, updates and deletes news items through Database, binding arguments by position to
 * @p0, @p1, and so on; updates and deletes select the row by id.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class News
    {
        public static DataTable GetAllNews()
        {
            // Newest first; items with the same date come in descending id.
            return Database.GetTable("SELECT id, title, date, text FROM news ORDER BY date DESC, id DESC");
        }

        public static void AddNews(string title, DateTime date, string text)
        {
            Database.Execute("INSERT INTO news (title, date, text) VALUES (@p0, @p1, @p2)", title, date, text);
        }

        public static void UpdateNews(int id, string title, DateTime date, string text)
        {
            Database.Execute("UPDATE news SET title = @p1, date = @p2, text = @p3 WHERE id = @p0", id, title, date, text);
        }

        public static void DeleteNews(int id)
        {
            Database.Execute("DELETE FROM news WHERE id = @p0", id);
        }
    }
}
