/*
 * Reports whether a path is non-empty and names an existing file.
 */
using System.IO;

namespace Torrimex.iBolt.Common.Utilities
{
    public class ValidationHelper
    {
        #region Public Static methods
        
        public static bool FileExistCheck(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && File.Exists(fileName);
        }
        #endregion
    }
}
