using System;
using System.Linq;

using TorriMex.Common.Utils;
using TorriMex.Studio.Project;


namespace TorriMex.Studio.Utils
{
    class WebClientUtils
    {
        /// <summary> Form based Illegal chars </summary>
        private const string ILLEGAL_FORM_CHARS = " ~;`:!@#$%^&\\*()-_=+[{}]|',?<>./\"";
        /// <summary> Control based Illegal chars </summary>
        private const string ILLEGAL_CONTROL_CHARS = " ~;`:!@#$%^&\\*()-=+[{}]|',?<>./\"";

        /// <summary>
        /// Get Image File Path
        /// </summary>
        /// <param name="imageFileName">Image File Name</param>
        /// <param name="isWebUrl">Web Url/ Local Image Path</param>
        /// <returns></returns>
        public static string GetImageFileName(string imageFileName, ref bool isWebUrl)
        {
            //if the path is web or url we keep the path as it is, else we add the source path of image property
            if (IsWebURL(imageFileName))
            {
                // This flag is only ever set to true here, so callers must start it at false.
                isWebUrl = true;
            }
            else
            {
                string sourcePath = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.SourceImagesFolder;
                // Makes sure there is exactly one separator between the folder and the file name.
                if (!sourcePath.EndsWith(@"\"))
                    sourcePath += @"\";
                // Any name that is not a web address is resolved against the application's source
                // images folder.
                imageFileName = sourcePath + imageFileName;
            }
            return imageFileName;
        }

        /// <summary>
        /// Check if the URL is web URL
        /// </summary>
        /// <param name="path">Image Path</param>
        /// <returns></returns>
        private static bool IsWebURL(string path)
        {
            // Any name that starts with these four letters, in any case, counts as a web address,
            // so https also matches.
            return path.StartsWith("http", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Check weblclient illegals chars
        /// </summary>
        /// <param name="checkString">string</param>
        /// <returns>true for No illegal chars, false for illegal chars</returns>
        public static bool IsWebClientLegalFormChars(string checkString)
        {
            return IsWebClientLegalChars(checkString, ILLEGAL_FORM_CHARS);
        }
        /// <summary>
        /// Check weblclient illegals chars
        /// </summary>
        /// <param name="checkString">string</param>
        /// <returns>true for No illegal chars, false for illegal chars</returns>
        public static bool IsWebClientLegalControlChars(string checkString)
        {
            // The control set is the form set without the underscore, so underscores are allowed
            // in control names but not in form names.
            return IsWebClientLegalChars(checkString, ILLEGAL_CONTROL_CHARS);
        }
        /// <summary>
        /// Check weblclient illegals chars
        /// </summary>
        /// <param name="checkString">string</param>
        /// <param name="illegalChars">Illegal Chars</param>
        /// <returns>true for No illegal chars, false for illegal chars</returns>
        private static bool IsWebClientLegalChars(string checkString, string illegalChars)
        {
            bool res = true;
            for (int i = 0; i < illegalChars.Length; i++)
            {
                // One forbidden character makes the whole string illegal. An empty string passes.
                if (checkString.Contains(illegalChars[i]))
                {
                    res = false;
                    break;
                }
            }
            // Runs only when the first check passed. For Japanese it also rejects every character
            // above 'z', which excludes all non-ASCII text.
            if (CommonEnvironment.IsJapanese && res)
            {
                for (int i = 0; i < checkString.Length; i++)
                {
                    if (checkString[i] > 'z')
                    {
                        res = false;
                        break;
                    }
                }
            }
            return res;
        }
    }
}
