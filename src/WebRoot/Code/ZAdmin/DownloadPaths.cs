/*
 * Lists every path_name in download_paths, sorted alphabetically.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class DownloadPaths
    {
        public static DataTable GetDownloadPaths()
        {
            return Database.GetTable("SELECT path_name FROM download_paths ORDER BY path_name");
        }
    }
}
