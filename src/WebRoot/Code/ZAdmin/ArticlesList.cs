/*
 * Lists the id and name of every row in articles_lists, in id order.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class ArticlesList
    {
        public static DataTable GetArticlesLists()
        {
            return Database.GetTable("SELECT id, name FROM articles_lists ORDER BY id");
        }
    }
}
