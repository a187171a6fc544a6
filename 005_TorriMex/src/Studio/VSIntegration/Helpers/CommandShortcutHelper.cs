using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorriMex.Studio;
using EnvDTE;

namespace Studio.VSIntegration.Helpers
{
    /// <summary>
    /// Class that houses F4, F3, and Zoom shortcuts
    /// Uses the following shortcuts if cant find in Visual Studio DTE Commands
    /// F4 - F4
    /// F3 - F3
    /// Zoom - Ctrl+J
    /// </summary>
    internal class CommandShortcutHelper
    {
        internal Command F4Command { get; private set; }
        internal Command F3Command { get; private set; }
        internal List<System.Windows.Forms.Keys> ZoomCommandShortcuts { get; private set; }

        public CommandShortcutHelper(StudioPackageBase package)
        {
            Init(package);
        }

        /// <summary>
        /// Scans the DTE commands once. Any shortcut that is not found leaves its property null.
        /// </summary>
        private void Init(StudioPackageBase package)
        { 
            // The top level menu is defined as dynamicVisibility="true" and hence GetCommand on the top level shortcuts fails, hence reverting back to DTE
            string resourceString = package.GetResourceString("113");
            // Formatted as an upper-case GUID in braces, so that the case-sensitive Equals below
            // can match Command.Guid.
            string studioMGGuid = "{" + Guids.guidMagicStudioCmdSetStr.ToUpper() + "}";
            object[] commandBindings;
            foreach (Command command in package.DTE.Commands)
            {
	            // The bindings property returns an object array, hence the cast.
                commandBindings = (object[])command.Bindings;
                foreach (string binding in commandBindings)
                {

                    // Bindings have the form "scope::keys". A match only counts in the scope named
                    // by resource 113, and a later matching command overwrites an earlier one.
                    if (binding.Equals(resourceString + "::F4"))
                    {
                        F4Command = command;
                    }
                    else if (binding.Equals(resourceString + "::F3"))
                    {
                        F3Command = command;
                    }
                }

                if (command.Guid.Equals(studioMGGuid) && command.ID == (int)ExCommand.ZOOM)
                {
                    TypeConverter c = TypeDescriptor.GetConverter(typeof(System.Windows.Forms.Keys));
                    // A zoom command with no bindings yields an empty list rather than null, and
                    // still counts as found.
                    ZoomCommandShortcuts = new List<System.Windows.Forms.Keys>();
                    foreach (string binding in commandBindings)
                    {
                        // Drops everything up to and including "::". For example, "Scope::Ctrl+J"
                        // becomes "Ctrl+J", which the Keys converter turns into Keys.Control |
                        // Keys.J.
                        string cmd = binding.Substring(binding.IndexOf("::") + (new System.String(':', 2)).Length);
                        ZoomCommandShortcuts.Add((Keys)c.ConvertFromString(cmd));
                    }
                }

                // If all the 3 shortcuts are found, then no need to continue to the entire shell DTE
                if (F4Command != null && F3Command != null && ZoomCommandShortcuts != null)
                {
                    return;
                }
            }

           
        }
    }
}
