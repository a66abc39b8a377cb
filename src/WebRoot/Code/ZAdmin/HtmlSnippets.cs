/*
 * Lists the id and name of every HTML snippet, in id order.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class HtmlSnippets
    {
        public static DataTable GetAllSnippets()
        {
            return Database.GetTable("SELECT id, name FROM html_snippets ORDER BY id");
        }
    }
}
