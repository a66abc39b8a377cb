/*
 * Lists the id and name of each comment descriptor, ordered by id.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class Comments
    {
        public static DataTable GetCommentDescriptors()
        {
            return Database.GetTable("SELECT id, name FROM comment_descriptors ORDER BY id");
        }
    }
}
