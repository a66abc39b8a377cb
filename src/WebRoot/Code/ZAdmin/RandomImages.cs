/*
 * Lists the id and name of every random_images row, ordered by id.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class RandomImages
    {
        public static DataTable GetAllRandomImages()
        {
            return Database.GetTable("SELECT id, name FROM random_images ORDER BY id");
        }
    }
}
