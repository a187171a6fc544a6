// Stand-in for the input types of ActiproSoftware.WinUICore.Net20 (commercial, not served).
using System;
using System.Windows.Forms;

namespace ActiproSoftware.WinUICore.Input
{
    /// <summary>
    /// The modifier keys of a key binding, one value for each combination.
    /// </summary>
    [Flags]
    public enum ModifierKeys
    {
        None = 0,
        Control = 1,
        Shift = 2,
        Alt = 4,
        ControlShift = Control | Shift,
        ControlAlt = Control | Alt,
        ShiftAlt = Shift | Alt,
        ControlShiftAlt = Control | Shift | Alt
    }

    /// <summary>
    /// A key together with the modifier keys held with it.
    /// </summary>
    public class KeyBinding
    {
        public KeyBinding(ModifierKeys modifiers, Keys key)
        {
            Modifiers = modifiers;
            Key = key;
        }

        public ModifierKeys Modifiers { get; private set; }

        public Keys Key { get; private set; }
    }
}
