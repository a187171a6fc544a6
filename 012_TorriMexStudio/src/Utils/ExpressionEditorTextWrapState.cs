using log4net;
using TorriMex.Studio.Environment;
using Microsoft.Win32;

namespace TorriMex.Studio.Utils
{
    public class ExpressionEditorTextWrapState
    {
        /// <summary>
        /// Registry sub key for the TextWrapValueString.
        /// </summary>
        private const string ExpressionEditorKey = "\\ExpressionEditor\\";

        /// <summary>
        /// Registry value (DWORD) for the window TextWrap State.
        /// </summary>
        private const string TextWrapValueString = "TextWrapMode";

        /// <summary>
        /// Check whether textWrapState is set to Normal or word wrap.
        /// </summary>
        /// <returns>true if the user wants to wrap text.</returns>
        public static bool IsStateSet()
        {
            // Stored under HKEY_CURRENT_USER at the application key plus ExpressionEditor.
            string subKey = StudioEnvironment.EnvironmentItem.MagicRegistryKey + ExpressionEditorKey;
            // Opened read-only; a missing key means no wrap.
            RegistryKey magicKey = Registry.CurrentUser.OpenSubKey(subKey);
            if (magicKey != null)
            {
                object value = magicKey.GetValue(TextWrapValueString);
                // Only a DWORD equal to 1 means wrap; a missing value, any other number or another
                // value type gives false.
                if (value is int && (int)value == 1)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Write the given state and value to registry.
        /// </summary>
        /// <param name="state">state is True -Textwrap, state is False- Normal.</param>
        public static void Write(bool state)
        {
            string subKey = StudioEnvironment.EnvironmentItem.MagicRegistryKey + ExpressionEditorKey;
            // CreateSubKey opens or creates the key; the value is written as a DWORD so IsStateSet
            // reads it back as an int.
            Registry.CurrentUser.CreateSubKey(subKey)
                    .SetValue(TextWrapValueString,
                              state ? 1 : 0,
                              RegistryValueKind.DWord);
        }
    }
}
