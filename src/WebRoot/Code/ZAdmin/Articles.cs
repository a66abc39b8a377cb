/*
 * Reads and writes rows of the articles table through Database. The shared fields list sets the
 * column order for the SELECT and the INSERT, and Database binds arguments by position to @p0,
 * @p1, and so on. Each argument list must therefore follow the column order of its SQL.
 * UpdateArticle puts id first, so every column's placeholder is one higher than in AddArticle.
 * Adding a column means changing fields, both placeholder lists and both argument lists together.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Articles
    {
        // in the order AddArticle and UpdateArticle take them
        private const string fields = "column_id, title, date, thumbnail, image, text, key1, key2, key3, key4, key5, " +
            "value1, value2, value3, value4, value5, author, author_alias, published, summary, show_title, " +
            "title_linkable, show_author, show_date, readmore_text, heading";

        /// <summary>
        /// When publishedOnly is set, only rows with published = 1 are returned. Rows come newest
        /// date first, and rows with the same date come in descending id.
        /// </summary>
        public static DataTable GetArticles(bool publishedOnly)
        {
            return Database.GetTable("SELECT id, " + fields + " FROM articles" +
                (publishedOnly ? " WHERE published = 1" : "") + " ORDER BY date DESC, id DESC");
        }

        public static void AddArticle(int column_id, string title, DateTime date, string thumbnail, string image, string text,
            string key1, string key2, string key3, string key4, string key5,
            string value1, string value2, string value3, string value4, string value5, string author,
            string author_alias, bool published, string summary, bool show_title, bool title_linkable,
            bool show_author, bool show_date, string readmore_text, string heading)
        {
            // Twenty-six values bind in call order: column_id to @p0, title to @p1, and so on to
            // heading at @p25. This matches the 26 names in fields.
            Database.Execute("INSERT INTO articles (" + fields + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, " +
                "@p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22, @p23, @p24, @p25)",
                column_id, title, date, thumbnail, image, text, key1, key2, key3, key4, key5,
                value1, value2, value3, value4, value5, author, author_alias, published, summary, show_title,
                title_linkable, show_author, show_date, readmore_text, heading);
        }

        public static void UpdateArticle(int id, int column_id, string title, DateTime date, string thumbnail, string image, string text,
            string key1, string key2, string key3, string key4, string key5,
            string value1, string value2, string value3, string value4, string value5, string author,
            string author_alias, bool published, string summary, bool show_title, bool title_linkable,
            bool show_author, bool show_date, string readmore_text, string heading)
        {
            // id comes first so that it binds @p0 for the WHERE clause. Every column is
            // overwritten, so callers pass all fields and not only the changed ones. An id with no
            // row changes nothing.
            Database.Execute("UPDATE articles SET column_id = @p1, title = @p2, date = @p3, thumbnail = @p4, image = @p5, " +
                "text = @p6, key1 = @p7, key2 = @p8, key3 = @p9, key4 = @p10, key5 = @p11, value1 = @p12, value2 = @p13, " +
                "value3 = @p14, value4 = @p15, value5 = @p16, author = @p17, author_alias = @p18, published = @p19, " +
                "summary = @p20, show_title = @p21, title_linkable = @p22, show_author = @p23, show_date = @p24, " +
                "readmore_text = @p25, heading = @p26 WHERE id = @p0",
                id, column_id, title, date, thumbnail, image, text, key1, key2, key3, key4, key5,
                value1, value2, value3, value4, value5, author, author_alias, published, summary, show_title,
                title_linkable, show_author, show_date, readmore_text, heading);
        }

        public static void DeleteArticle(int id)
        {
            // Removes only the row whose id matches; an unknown id affects no rows.
            Database.Execute("DELETE FROM articles WHERE id = @p0", id);
        }
    }
}
