/*
 * Writes a directory tree into a zip archive and extracts a zip archive into a folder, using
 * SharpZipLib. CompressDirectory trims the root path and passes its length down, so the recursive
 * CompressFolder names every entry relative to that root. DecompressFile resolves each entry
 * against the output folder and skips any whose full path does not start with the normalized base
 * folder. CompressFile stands apart: it appends one file in its own length-prefixed layout to a
 * GZipStream that the caller owns.
 */
using System;
using System.IO.Compression;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Torrimex.iBolt.Common.Services
{
    public static class CompressionServices
    {
        public delegate void ProgressDelegate(string sMessage);

        public static void CompressDirectory(string compressedFolderPath, string outputFilePath, ProgressDelegate progress = null)
        {
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(outputFilePath)) { IsStreamOwner = true })
            {
                // Level 0 stores the entries without compressing them.
                zipStream.SetLevel(0);
                // Trimming the trailing backslash makes the offset point at the separator. For
                // root C:\data\ the length is 7, so C:\data\a\b.txt yields \a\b.txt, which
                // CleanName turns into a/b.txt.
                compressedFolderPath = compressedFolderPath.TrimEnd('\\');
                CompressFolder(compressedFolderPath, zipStream, compressedFolderPath.Length);
            }
        }

        private static void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset)
        {
            // Files at this level are written before recursing into subdirectories, and a folder
            // that contains no files adds no entry.
            string[] files = Directory.GetFiles(path);

            foreach (string filename in files)
            {
                var fi = new FileInfo(filename);
                var entryName = ZipEntry.CleanName(filename.Substring(folderOffset));
                // The size and timestamp come from the file on disk before its bytes are copied
                // in.
                var newEntry = new ZipEntry(entryName) { DateTime = fi.LastWriteTime, Size = fi.Length };

                zipStream.PutNextEntry(newEntry);

                var buffer = new byte[4096];
                using (var stream = File.OpenRead(filename))
                    StreamUtils.Copy(stream, zipStream, buffer);
                zipStream.CloseEntry();
            }
            string[] directories = Directory.GetDirectories(path);
            foreach (string directory in directories)
            {
                // The root offset is passed unchanged, so nested entries keep their full path
                // relative to the original root.
                CompressFolder(directory, zipStream, folderOffset);
            }
        }

        /// <summary>
        /// Each file is written as an Int32 character count, each UTF-16 char as two bytes, an
        /// Int32 content length, then the raw bytes, all in the machine's byte order. A reader must
        /// consume the same fields in this order.
        /// </summary>
        public static void CompressFile(string sDir, string sRelativePath, GZipStream zipStream)
        {
            //Compress file name
            char[] chars = sRelativePath.ToCharArray();
            zipStream.Write(BitConverter.GetBytes(chars.Length), 0, sizeof(int));
            foreach (char c in chars)
                zipStream.Write(BitConverter.GetBytes(c), 0, sizeof(char));

            //Compress file content
            byte[] bytes = File.ReadAllBytes(Path.Combine(sDir, sRelativePath));
            zipStream.Write(BitConverter.GetBytes(bytes.Length), 0, sizeof(int));
            zipStream.Write(bytes, 0, bytes.Length);
        }

        public static void DecompressFile(string archiveFilename, string outFolder)
        {
            // The base ends with a separator, so an out folder of C:\out does not accept
            // C:\out2\x.txt just because it shares the prefix.
            string baseFolder = GetBaseFolder(outFolder);
            using (ZipFile zipFile = new ZipFile(File.OpenRead(archiveFilename)) { IsStreamOwner = true })
            {
                foreach (ZipEntry zipEntry in zipFile)
                {
                    // Directory entries are skipped; folders are created below from each file's
                    // own path instead.
                    if (zipEntry.IsFile)
                    {
                        string entryFileName = zipEntry.Name;

                        var fullZipToPath = Path.GetFullPath(Path.Combine(outFolder, entryFileName));
                        // Entries that resolve outside the base folder, for example through ..\
                        // segments, are skipped without notice; the comparison ignores case.
                        if (!fullZipToPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                            continue;

                        var buffer = new byte[4096];
                        var zipStream = zipFile.GetInputStream(zipEntry);

                        var directoryName = Path.GetDirectoryName(fullZipToPath);
                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(directoryName);

                        using (FileStream streamWriter = File.Create(fullZipToPath))
                        {
                            StreamUtils.Copy(zipStream, streamWriter, buffer);
                        }
                    }
                }
            }
        }

        private static string GetBaseFolder(string outFolder)
        {
            // A null or empty out folder is resolved from the current directory.
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(outFolder) ? "." : outFolder);
            if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullFolder += Path.DirectorySeparatorChar;
            return fullFolder;
        }
    }
}
