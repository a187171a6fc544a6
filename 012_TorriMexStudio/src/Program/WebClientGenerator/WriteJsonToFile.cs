/*
 * Static helpers for JSON metadata files: creating or emptying directories, writing pretty-printed
 * JSON as dir\name.json, deleting such files, and the formatter that indents with tabs.
 * WriteJsonFile creates missing parent folders and formats before writing, while
 * WriteJsonDataToJsonFile writes to a full path as given.
 */
using System;
using System.Text;
using System.IO;


namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class WriteJsonToFile
    {
        /// <summary>
        /// CreateDirectory does nothing when the folder exists. The method returns whether it
        /// exists afterwards, and exceptions from creating it propagate.
        /// </summary>
        public static bool EnsureDirectoryExists(string directory)
        {
            Directory.CreateDirectory(directory);
            return Directory.Exists(directory);
        }
        /// <summary>
        /// Deletes every file and then every subfolder recursively, keeping the directory itself.
        /// It throws DirectoryNotFoundException when the directory is missing.
        /// </summary>
        public static void EmptyDirectory(string dirName)
        {
            DirectoryInfo dir = new DirectoryInfo(dirName);

            foreach (FileInfo fi in dir.GetFiles())
            {
                fi.Delete();
            }

            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                di.Delete(true);
            }
        }
        public static void WriteJsonFile(string jsonData, string inputDir, string fileName)
        {
            var fullFileName = GetFullFileName(inputDir, fileName);
            try
            {
                // Creates nested folders for names such as "M\a/b" built by getCreateFileInPath.
                Directory.CreateDirectory(Path.GetDirectoryName(fullFileName));
                // CreateText replaces an existing file.
                StreamWriter sWFile = File.CreateText(fullFileName);
                var jsonDataWritedToFile = FormatOutput(jsonData);
                sWFile.Write(jsonDataWritedToFile);
                sWFile.Close();
            }
            catch (Exception)
            {
                //ignore;
            }
        }

        public static void DeleteJsonFile(string inputDir, string fileName)
        {
            var fullFileName = GetFullFileName(inputDir, fileName);
            File.Delete(fullFileName);
        }

        /// <summary>
        /// For example, "C:\meta" and "control" give "C:\meta\control.json". No separator handling
        /// is done, so a directory ending in a backslash yields two.
        /// </summary>
        public static string GetFullFileName(string directory, string fileName)
        {
            return directory + "\\" + fileName + ".json";
        }

        /// <summary>
        /// Takes a full path, creates no folders and lets every exception reach the caller.
        /// </summary>
        public static void WriteJsonDataToJsonFile(string fileName, string jsonData)
        {
            StreamWriter sWFile = File.CreateText(fileName);
            var jsonDataWritedToFile = FormatOutput(jsonData);
            sWFile.Write(jsonDataWritedToFile);
            sWFile.Close();
        }

        /// <summary>
        /// Walks the characters once. A backslash marks the next character to be copied literally,
        /// so \" does not toggle inQuotes. Outside quotes, a comma adds a line break at the current
        /// indent, { or [ adds a line break and one more tab, and } or ] drops one tab on a new
        /// line before itself. A colon gets a tab after it. For example, {"a":[1,2]} becomes the
        /// lines {, tab "a": tab [, two tabs 1,, two tabs 2, tab ], and }. An unmatched closing
        /// bracket makes the indent negative, and Append then throws ArgumentOutOfRangeException.
        /// </summary>
        public static string FormatOutput(string jsonString)
        {
            var stringBuilder = new StringBuilder();

            bool escaping = false;
            bool inQuotes = false;
            int indentation = 0;

            foreach (char ch in jsonString)
            {
                if (escaping)
                {
                    escaping = false;
                    stringBuilder.Append(ch);
                }
                else
                {
                    if (ch == '\\')
                    {
                        escaping = true;
                        stringBuilder.Append(ch);
                    }
                    else if (ch == '\"')
                    {
                        inQuotes = !inQuotes;
                        stringBuilder.Append(ch);
                    }
                    else if (!inQuotes)
                    {
                        if (ch == ',')
                        {
                            stringBuilder.Append(ch);
                            stringBuilder.Append("\r\n");
                            stringBuilder.Append('\t', indentation);
                        }
                        else if (ch == '[' || ch == '{')
                        {
                            stringBuilder.Append(ch);
                            stringBuilder.Append("\r\n");
                            stringBuilder.Append('\t', ++indentation);
                        }
                        else if (ch == ']' || ch == '}')
                        {
                            stringBuilder.Append("\r\n");
                            stringBuilder.Append('\t', --indentation);
                            stringBuilder.Append(ch);
                        }
                        else if (ch == ':')
                        {
                            stringBuilder.Append(ch);
                            stringBuilder.Append('\t');
                        }
                        else
                        {
                            stringBuilder.Append(ch);
                        }
                    }
                    else
                    {
                        stringBuilder.Append(ch);
                    }
                }
            }

            return stringBuilder.ToString();
        }
    }
}
