/*
 * Stores custom pages in custom_pages through Database, with list, add, update by id, delete by id
 * and a lookup from alias to id. Arguments bind to @p0, @p1, and so on by position, so each
 * parameter list follows its SQL column list. The order parameter is stored in order_id.
 */
using System;
using System.Data;

namespace ZAdmin
{
    // Custom pages, each with its own URL alias, group and permission.
    public static class CustomPages
    {
        public static DataTable GetPages()
        {
            // Sorted by order_id; pages with the same order_id come out in id order.
            return Database.GetTable("SELECT * FROM custom_pages ORDER BY order_id, id");
        }

        public static void AddPage(string alias, string title, string text, int order, string group_name, bool show_title,
            string template, int permission)
        {
            Database.Execute("INSERT INTO custom_pages (alias, title, text, order_id, group_name, show_title, template, permission) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                alias, title, text, order, group_name, show_title, template, permission);
        }

        public static void UpdatePage(int id, string alias, string title, string text, int order, string group_name, bool show_title,
            string template, int permission)
        {
            // id binds @p0 for the WHERE clause, so each column's placeholder is one higher than
            // in AddPage.
            Database.Execute("UPDATE custom_pages SET alias = @p1, title = @p2, text = @p3, order_id = @p4, group_name = @p5, " +
                "show_title = @p6, template = @p7, permission = @p8 WHERE id = @p0",
                id, alias, title, text, order, group_name, show_title, template, permission);
        }

        public static void DeletePage(int id)
        {
            Database.Execute("DELETE FROM custom_pages WHERE id = @p0", id);
        }

        // 0 when there is none
        public static int GetPageID(string alias)
        {
            // If several rows share an alias, the first row returned is used.
            DataTable dt = Database.GetTable("SELECT id FROM custom_pages WHERE alias = @p0", alias);
            if (dt.Rows.Count == 0)
                return 0;
            // SQLite integers arrive as 64-bit values, and Convert narrows them to int.
            return Convert.ToInt32(dt.Rows[0]["id"]);
        }
    }
}
