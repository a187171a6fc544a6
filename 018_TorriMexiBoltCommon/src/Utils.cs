using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Shell;
using Torrimex.iBolt.Common.Utilities;
using Torrimex.iBolt.Common.Logger;
using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Helpers shared by the iBolt components: Base64 and XML packing of settings, error texts,
    /// the installation folders and visual tree searches.
    /// </summary>
    public static class Utils
    {
        #region Packing

        public static string TextToBase64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Base64ToText(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        public static string ToXmlString(object obj)
        {
            var serializer = new XmlSerializer(obj.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public static T FromXmlString<T>(string xml)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        #endregion

        #region Errors

        /// <summary>
        /// The text of a studio error from the error codes resource: E&lt;id&gt; is an error,
        /// W&lt;id&gt; a warning and I&lt;id&gt; a message. An unknown id gives an empty text.
        /// </summary>
        public static string GetErrorDescription(int errorId, out TaskErrorCategory category)
        {
            var prefixes = new[] { Tuple.Create("E", TaskErrorCategory.Error), Tuple.Create("W", TaskErrorCategory.Warning), Tuple.Create("I", TaskErrorCategory.Message) };
            foreach (var prefix in prefixes)
            {
                var text = ErrorCodes.ResourceManager.GetString(prefix.Item1 + errorId, ErrorCodes.Culture);
                if (text != null)
                {
                    category = prefix.Item2;
                    return text;
                }
            }
            category = TaskErrorCategory.Error;
            return string.Empty;
        }

        public static string GetErrorDescription(int errorId)
        {
            TaskErrorCategory category;
            return GetErrorDescription(errorId, out category);
        }

        public static string GetMostInnerException(Exception ex)
        {
            while (ex.InnerException != null)
                ex = ex.InnerException;
            return ex.Message;
        }

        /// <summary>
        /// Shows the message with its icon and without details (ParseResponse).
        /// </summary>
        public static void ShowSuccessOrErrorMessage(string message, MessageBoxImages image)
        {
            new ParseResponse(message, image).ShowDialog();
        }

        #endregion

        #region Folders

        /// <summary>
        /// The installation folder: the one this library is loaded from.
        /// </summary>
        private static string RootFolder
        {
            get { return Path.GetDirectoryName(typeof(Utils).Assembly.Location); }
        }

        public static string GetAddOnAdaptorsFolderPath()
        {
            return Path.Combine(RootFolder, "addon_connectors");
        }

        public static string GetGartaNiaFolderPath()
        {
            return Path.Combine(RootFolder, "Runtime");
        }

        public static string GetHelpFolder()
        {
            return Path.Combine(RootFolder, "Help");
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetDllDirectory(string path);

        /// <summary>
        /// Lets DllImport find the runtime's native libraries (mgeac32) in the runtime folder.
        /// </summary>
        public static void SetPathForDllImport()
        {
            SetDllDirectory(GetGartaNiaFolderPath());
        }

        /// <summary>
        /// The DateMode of the runtime's magic.ini (A, E, S, B or J); European when none is set.
        /// </summary>
        public static MagicDateFormatType GetDateModeForamt()
        {
            var iniPath = Path.Combine(GetGartaNiaFolderPath(), "magic.ini");
            if (File.Exists(iniPath))
            {
                var line = File.ReadLines(iniPath).Select(l => l.Trim())
                    .FirstOrDefault(l => l.StartsWith("DateMode", StringComparison.OrdinalIgnoreCase) && l.Contains("="));
                var mode = line == null ? string.Empty : line.Substring(line.IndexOf('=') + 1).Trim().ToUpperInvariant();
                switch (mode)
                {
                    case "A": return MagicDateFormatType.American;
                    case "S": return MagicDateFormatType.Scandinavian;
                    case "B": return MagicDateFormatType.Buddhist;
                    case "J": return MagicDateFormatType.Japnees;
                }
            }
            return MagicDateFormatType.European;
        }

        #endregion

        #region Visual tree

        /// <summary>
        /// The first element of type T at or below root in the visual tree, depth first.
        /// </summary>
        public static T FindControlByType<T>(DependencyObject root) where T : DependencyObject
        {
            if (root == null)
                return null;
            if (root is T)
                return (T)root;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                var found = FindControlByType<T>(VisualTreeHelper.GetChild(root, i));
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Like FindControlByType, but also looks into a ContentControl's content that is not yet
        /// in the visual tree.
        /// </summary>
        public static T FindChildOrContent<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                return null;
            var found = FindControlByType<T>(parent);
            if (found != null)
                return found;
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                found = FindChildOrContent<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Runs work on a background worker, with the progress bar shown while it runs, then
        /// whenDone on the UI thread once the bar is closed.
        /// </summary>
        public static void WithProgressBar(Action<DoWorkEventArgs> work, Action<RunWorkerCompletedEventArgs> whenDone, bool showProgressBar = true, bool isModal = false, bool isTooltip = true)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) => work(e);
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (showProgressBar)
                    ProgressBarSingleton.GetInstance().ShowProgressBar(false);
                whenDone(e);
            };
            worker.RunWorkerAsync();
            if (showProgressBar)
                ProgressBarSingleton.GetInstance().ShowProgressBar(true, isModal, isTooltip);
        }
    }
}
