/*
 * Keeps the page tree in the pages table, where each row is found by its page_id alias and linked
 * to its parent by that alias. Renaming a page takes two statements: the page row changes first,
 * then children that named the old alias are pointed at the new one. Deleting a page also takes
 * two: the row is removed, then its children become top pages. In each case no child is left
 * naming a page_id that this code has just removed or renamed. order_id changes only through
 * AddPage and ChangePageOrder.
 */
using System;
using System.Data;

namespace ZAdmin
{
    // The site's pages; parent is the page_id of the page above, empty for a top page.
    public static class Pages
    {
        public static DataTable GetPages()
        {
            // Rows come flat, in order_id order; parent links are not followed here.
            return Database.GetTable("SELECT * FROM pages ORDER BY order_id");
        }

        // a new page: no parent, clickable, permission 0, no redirect
        public static void AddPage(string alias, string title, string text, int order, string long_title, string template)
        {
            AddPage(alias, title, text, order, long_title, template, "", true, 0, false, "");
        }

        public static void AddPage(string page_id, string title, string text, int order, string long_title, string template,
            string parent, bool enable_click, int permission, bool enable_redirect, string redirect_url)
        {
            // The page is inserted as given. Nothing here checks that page_id is unused or that
            // parent names an existing page.
            Database.Execute("INSERT INTO pages (page_id, title, text, order_id, long_title, template, parent, enable_click, " +
                "permission, enable_redirect, redirect_url) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                page_id, title, text, order, long_title, template, parent, enable_click, permission, enable_redirect, redirect_url);
        }

        public static void UpdatePage(string old_alias, string alias, string title, string text, string long_title, string template)
        {
            // This overload changes the alias and the content fields only. parent, enable_click,
            // permission and the redirect settings keep their stored values.
            Database.Execute("UPDATE pages SET page_id = @p1, title = @p2, text = @p3, long_title = @p4, template = @p5 WHERE page_id = @p0",
                old_alias, alias, title, text, long_title, template);
            // Children follow the rename. For example, renaming "about" to "company" changes every
            // parent = "about" to "company". When the old and new aliases are equal, nothing
            // changes.
            Database.Execute("UPDATE pages SET parent = @p1 WHERE parent = @p0", old_alias, alias);
        }

        public static void UpdatePage(string page_id, string new_page_id, string title, string text, string long_title, string template,
            string parent, bool enable_click, int permission, bool enable_redirect, string redirect_url)
        {
            // This overload also sets the page's own parent, flags and redirect. order_id is not
            // touched here.
            Database.Execute("UPDATE pages SET page_id = @p1, title = @p2, text = @p3, long_title = @p4, template = @p5, parent = @p6, " +
                "enable_click = @p7, permission = @p8, enable_redirect = @p9, redirect_url = @p10 WHERE page_id = @p0",
                page_id, new_page_id, title, text, long_title, template, parent, enable_click, permission, enable_redirect, redirect_url);
            // Points the children at new_page_id, as the short overload does; this runs after the
            // page row has been renamed.
            Database.Execute("UPDATE pages SET parent = @p1 WHERE parent = @p0", page_id, new_page_id);
        }

        public static void DeletePage(string alias)
        {
            // Only this row is deleted; its children stay in the table.
            Database.Execute("DELETE FROM pages WHERE page_id = @p0", alias);
            // Children of the deleted page become top pages with parent ''. Their own children
            // still point at them, so only one level moves up.
            Database.Execute("UPDATE pages SET parent = '' WHERE parent = @p0", alias);
        }

        public static void ChangePageOrder(string alias, int order)
        {
            // Sets order_id for the page with this alias; the other pages keep their values, so
            // ties are possible.
            Database.Execute("UPDATE pages SET order_id = @p1 WHERE page_id = @p0", alias, order);
        }

        public static void DeleteAllPages()
        {
            // Removes every row at once, so no parent needs repointing afterwards.
            Database.Execute("DELETE FROM pages");
        }

        public static void SetParentToEmpty(string page_id)
        {
            // Makes the page a top page; its children keep pointing at it.
            Database.Execute("UPDATE pages SET parent = '' WHERE page_id = @p0", page_id);
        }
    }
}
