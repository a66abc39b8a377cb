/*
 * Tells whether a file name ends in one of five image extensions, compared after lowercasing, so
 * photo.JPG gives true; no extension gives false.
 */
using System;
using System.IO;

namespace Utils
{
    public static class Imaging
    {
        public static bool IsImageExtension(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLower())
            {
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".gif":
                case ".bmp":
                    return true;
            }
            return false;
        }
    }
}
