/*
 * Deletes chosen controls from the shell's command bars by caption. Callers first register, per
 * menu path, the captions to delete. RemoveItems then walks the root bar and every popup below it,
 * keeping the current path of bar names in a shared PathStringBuilder. When that path equals a
 * registered key, it deletes the matching children of that bar. Captions and bar names are
 * compared with '&' removed.
 */
namespace TorriMex.Common.VisualStudio.ShellCustomization
{
    using TorriMex.Common.Utils;
    using EnvDTE;
    using Microsoft.VisualStudio.CommandBars;
    using System;
    using System.Collections.Generic;


    public class CommandBarItemsRemover
    {
        private string rootCommandBarName;
        /// <summary>
        /// Each key is a path string as the '|' builder produces it for nested bar names. Each
        /// value holds the stripped captions to delete at that path.
        /// </summary>
        private Dictionary<string, HashSet<string>> itemNamesToRemove = new Dictionary<string, HashSet<string>>();
        /// <summary>
        /// Shared across the recursion. Each Push is undone by its using block, so the path always
        /// mirrors the walk's current nesting.
        /// </summary>
        private PathStringBuilder path = new PathStringBuilder("|");

        public CommandBarItemsRemover(string commandBarName)
        {
            this.rootCommandBarName = commandBarName;
        }

        public CommandBarItemsRemover()
        {
            this.rootCommandBarName = "MenuBar";
        }

        public void AddItemsForRemoval(string itemsPath, params string[] childItemsStrippedCaptions)
        {
            // A second call for the same path replaces the earlier set, and duplicate captions
            // collapse into one.
            this.itemNamesToRemove[itemsPath] = new HashSet<string>(childItemsStrippedCaptions);
        }

        public void RemoveItems(DTE dte)
        {
            var commandBars = dte.CommandBars as CommandBars;
            CommandBar rootCommandBar;
            try
            {
                // An unknown bar name makes the indexer throw ArgumentException, and the call
                // returns with nothing removed.
                rootCommandBar = commandBars[this.rootCommandBarName] as CommandBar;
            }
            catch (ArgumentException)
            {
                return;
            }
            // Checks the root bar itself while the path holds only the root's name.
            using (this.path.Push(this.StrippedText(rootCommandBar.Name)))
            {
                if (itemNamesToRemove.ContainsKey(path.ToString()))
                {
                    this.RemoveChildItems(rootCommandBar);
                }
            }
            // For a popup or split-button popup, the callback pushes the popup bar's name on top
            // of its parent's path, checks it, and pops it again.
            this.ForeachCommandBarControl(rootCommandBar, cbc =>
                {
                    if (cbc.Type == MsoControlType.msoControlPopup || cbc.Type == MsoControlType.msoControlSplitButtonPopup)
                    {
                        var popup = cbc as CommandBarPopup;
                        using (this.path.Push(this.StrippedText(popup.CommandBar.Name)))
                        {
                            if (itemNamesToRemove.ContainsKey(path.ToString()))
                            {
                                this.RemoveChildItems(popup.CommandBar);
                            }
                        }
                    }
                });
        }

        private void ForeachCommandBarControl(CommandBar commandBar, Action<CommandBarControl> commandBarAction)
        {
            using (this.path.Push(this.StrippedText(commandBar.Name)))
            {
                foreach (CommandBarControl commandBarControl in commandBar.Controls)
                {
                    commandBarAction(commandBarControl);
                    // Recurses only into msoControlPopup. Split-button popups are checked by the
                    // callback, but their children are not walked.
                    if (commandBarControl.Type == MsoControlType.msoControlPopup)
                    {
                        var popup = commandBarControl as CommandBarPopup;
                        this.ForeachCommandBarControl(popup.CommandBar, commandBarAction);
                    }
                }
            }
        }

        /// <summary>
        /// The caller must have pushed the bar's own name, because the key is read from the current
        /// path. Matches are collected first and deleted afterwards, so the Controls collection is
        /// not changed while it is being enumerated.
        /// </summary>
        private void RemoveChildItems(CommandBar commandBar)
        {
            var items = itemNamesToRemove[path.ToString()];
            List<CommandBarControl> controlsToRemove = new List<CommandBarControl>();
            foreach (CommandBarControl commandBarControl in commandBar.Controls)
            {
                var strippedCaption = StrippedText(commandBarControl.Caption);
                if (items.Contains(strippedCaption))
                {
                    controlsToRemove.Add(commandBarControl);
                }
            }
            foreach (var commandBarControl in controlsToRemove)
            {
                commandBarControl.Enabled = true;
                commandBarControl.Delete(System.Type.Missing);
            }
        }

        private string StrippedText(string caption)
        {
            // Drops every '&', so "&File" becomes "File" and access-key markers do not affect
            // matching.
            return caption.Replace("&", "");
        }
    }
}
