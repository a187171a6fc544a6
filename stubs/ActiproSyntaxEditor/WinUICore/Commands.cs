// Stand-in for the command types of ActiproSoftware.WinUICore.Net20 (commercial, not served).
using System;
using System.Collections.ObjectModel;
using ActiproSoftware.WinUICore.Input;

namespace ActiproSoftware.WinUICore.Commands
{
    /// <summary>
    /// Binds a key to the action that the control runs for it.
    /// </summary>
    public class CommandLink
    {
        private readonly Action execute;

        public CommandLink(KeyBinding keyBinding, Action execute)
        {
            KeyBinding = keyBinding;
            this.execute = execute;
            Enabled = true;
        }

        public KeyBinding KeyBinding { get; private set; }

        public bool Enabled { get; set; }

        public void Execute()
        {
            execute();
        }
    }

    public class CommandLinkCollection : Collection<CommandLink>
    {
        /// <summary>
        /// The enabled link bound to the key and modifiers, or null.
        /// </summary>
        public CommandLink Find(ModifierKeys modifiers, System.Windows.Forms.Keys key)
        {
            foreach (CommandLink link in this)
            {
                if (link.Enabled && link.KeyBinding.Key == key && link.KeyBinding.Modifiers == modifiers)
                {
                    return link;
                }
            }
            return null;
        }
    }
}
