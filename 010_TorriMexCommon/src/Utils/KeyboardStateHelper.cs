using System;
using System.Windows.Input;

namespace TorriMex.Common.Utils
{
    /// <summary>
    /// State of the keyboard as a whole.
    /// </summary>
    public static class KeyboardStateHelper
    {
        /// <summary>
        /// Whether any key of the keyboard is held down now.
        /// </summary>
        public static bool AnyKeyPressed()
        {
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                if (key != Key.None && Keyboard.IsKeyDown(key))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
