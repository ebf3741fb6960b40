/*
 * Copies a directory tree recursively, creating the destination folders as needed and overwriting
 * files that already exist there.
 */
namespace Utility.IO
{
    using System.IO;

    public static class FileSystem
    {
        public static void copyDirectory(string Src, string Dst)
        {
            // Dst must be non-empty, since its last character is read; the added separator lets
            // child names be appended directly.
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                Dst += Path.DirectorySeparatorChar.ToString();
            if (!Directory.Exists(Dst))
                Directory.CreateDirectory(Dst);
            foreach (string fileSystemEntry in Directory.GetFileSystemEntries(Src))
            {
                if (Directory.Exists(fileSystemEntry))
                    FileSystem.copyDirectory(fileSystemEntry, Dst + Path.GetFileName(fileSystemEntry));
                else
                    File.Copy(fileSystemEntry, Dst + Path.GetFileName(fileSystemEntry), true);
            }
        }
    }
}
