/*
 * Deletes a directory and all its contents, doing nothing when it is absent.
 */
using System;
using System.IO;

namespace Utils
{
    public static class Misc
    {
        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
