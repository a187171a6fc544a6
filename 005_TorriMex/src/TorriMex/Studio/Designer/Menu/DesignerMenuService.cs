/*
 * Stands between the designer host and its original menu service. AddCommand wraps commands and
 * keeps them in a private dictionary instead of forwarding them. FindCommand and GlobalInvoke
 * check that dictionary before the wrapped service. Verbs pass straight through. ShowContextMenu
 * temporarily swaps the wrapped commands into the original service and adds per-selection logic
 * and web commands. It then shows either the form menu or the control menu and restores the
 * original set afterwards. Clean drops both references when the designer is torn down.
 */
using com.torrimex.controls;
using log4net;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Designer;
using TorriMex.Studio.Designer.Menu;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using LocalizationEnumConverter = com.torrimex.util.LocalizationEnumConverter;

namespace TorriMex.Studio.Designer.Menu
{
    /// <summary>
    /// Replaces the native command service of DesignerHost in order to identify when a 
    /// context menu is requested and to override its commands\verbs and add custom commands.
    /// </summary>
    internal class DesignerMenuService : IMenuCommandService
    {
        /// <summary>
        /// When true, AllowedLogicRelatedCommands returns false at once, so no logic commands are
        /// added to the control context menu.
        /// </summary>
        public bool HideLogicCommands { get; set; }
        /// <summary>
        /// The replaced service: it receives every verb and does the actual menu display.
        /// ShowContextMenu lends it the wrapped commands for as long as a menu is open.
        /// </summary>
        private IMenuCommandService systemCommandService = null;

        private HostSurface hostSurface;
        /// <summary>
        /// Wrapped commands keyed by CommandID; Dictionary.Add throws ArgumentException if a second
        /// command with the same ID is added.
        /// </summary>
        private Dictionary<CommandID, MenuCommand> designerCommands = new Dictionary<CommandID, MenuCommand>();

        /// <summary>
        /// Click position corrected for form scrolling. For example, a click at x = 100 on a form
        /// with AutoScrollPosition.X = -40 stores 140. It is only updated when a menu is actually
        /// shown.
        /// </summary>
        internal Point ContextMenuPoint;
        /// <summary>
        /// default value is false, should be set to true when selectedItem is control not form
        /// and when mouse (right-click) is not on page canvas.
        /// IgnoreClickOnControlVerification set to true for BookMark
        /// </summary>
        public bool IgnoreClickOnControlVerification { get; set; }
       
        /// <summary>
        /// Get all the verbs that can be displayed in the Smart Panel for all selected 
        /// components.
        /// </summary>
        private DesignerVerbCollection SelectedItemVerbs
        {
            get
            {
                IDesignerHost host = (IDesignerHost)hostSurface.GetService(typeof(IDesignerHost));
                IList selectedItems = hostSurface.GetSelectedItems();

                // AllowDesignerActions is handed over as a callback, so each selected component's
                // peer takes part in deciding which verbs appear.
                return ControlUtils.GetVerbsForControl(host, selectedItems, AllowDesignerActions);
            }
        }

       
        /// <summary>
        /// Initialize a new instance of DesignerMenuService that is overriding <paramref name="menuService"/> for <paramref name="hostSurface"/>.  
        /// </summary>
        /// <param name="menuService">The menu service to override.</param>
        /// <param name="hostSurface">The hostSurface that can provide services to locate documents, projects, and other configuration services.</param>
        public DesignerMenuService(IMenuCommandService menuService, HostSurface hostSurface)
        {
            systemCommandService = menuService;
            this.hostSurface = hostSurface;
        }

        /// <summary>
        /// Add a new command to the designer menu service.
        /// </summary>
        /// <param name="command">Command to add.</param>
        public void AddCommand(MenuCommand command)
        {
            // These four standard commands are ignored outright: they are neither stored nor
            // forwarded, so the designer never gets them through this service.
            if (command.CommandID == StandardCommands.LockControls
                || command.CommandID == StandardCommands.BringToFront
                || command.CommandID == StandardCommands.SendToBack
                || command.CommandID == StandardCommands.TabOrder)
            {
                return;
            }

            // Delete, Copy, Paste and Cut get dedicated wrappers, and all but Delete are given an
            // executor that does the real work. Every other command gets a plain
            // MenuCommandWrapper with no handler, which defers to the original command.
            if (command.CommandID.Equals(StandardCommands.Delete))
            {
                command = new DeleteMenuCommand(command)
                {
                    HostSurface = this.hostSurface
                };
            }

            else if (command.CommandID.Equals(StandardCommands.Copy))
            {
                command = new CopyMenuCommand(command, new DesignerCopyExecutor(hostSurface))
                {
                    HostSurface = this.hostSurface
                };
            }

            else if (command.CommandID.Equals(StandardCommands.Paste))
            {
                command = new PasteMenuCommand(command, new DesignerPasteExecutor(hostSurface))
                {
                    HostSurface = this.hostSurface
                };
            }

            else if (command.CommandID.Equals(StandardCommands.Cut))
            {
                command = new CutMenuCommand(command, new DesignerCutExecutor(hostSurface))
                {
                    HostSurface = this.hostSurface
                };
            }
            else
            {
                command = new MenuCommandWrapper(command, null)
                {
                    HostSurface = this.hostSurface
                };
            }

            // Commands stay local here. They reach the original service only while ShowContextMenu
            // is running.
            this.designerCommands.Add(command.CommandID, command);
        }

        /// <summary>
        /// Add a new verb to the designer menu service.
        /// </summary>
        /// <param name="verb">Verb to add.</param>
        public void AddVerb(DesignerVerb verb)
        {
            // Verbs are not wrapped; the original service owns them.
            systemCommandService.AddVerb(verb);
        }

        /// <summary>
        /// Search for a specific command.
        /// </summary>
        /// <param name="commandID">Unique command ID.</param>
        /// <returns>The menu command with ID <paramref name="commandID"/>.</returns>
        public MenuCommand FindCommand(CommandID commandID)
        {
            MenuCommand command;
            // A local command hides any command with the same ID in the original service.
            if (designerCommands.ContainsKey(commandID))
            {
                command = this.designerCommands[commandID];
            }
            else
            {
                command = systemCommandService.FindCommand(commandID);
            }
            return command;
        }

        /// <summary>
        /// Invokes a specific command.
        /// </summary>
        /// <param name="commandID">Unique command ID.</param>
        /// <returns>True if command found, False otherwise.</returns>
        public bool GlobalInvoke(CommandID commandID)
        {
            // A command whose ID number is 235 is refused, whatever its GUID, and neither service
            // invokes it.
            if(commandID.ID == 235)
            {
                return false;
            }
          
            if (designerCommands.ContainsKey(commandID))
            {
                // The argument true reaches the wrapper's Invoke(object). For paste this means
                // Execute(true), so DesignerPasteExecutor keeps location (0,0) instead of using
                // the context-menu point.
                designerCommands[commandID].Invoke(true);
                return true;
            }
            return systemCommandService.GlobalInvoke(commandID);
        }

        /// <summary>
        /// Remove a command.
        /// </summary>
        /// <param name="command">Command to remove.</param>
        public void RemoveCommand(MenuCommand command)
        {
            // removing from original because of "menu-before-open" handling
            if (systemCommandService.FindCommand(command.CommandID) != null)
            {
                systemCommandService.RemoveCommand(command);
            }

            // The local entry is removed independently, so a command known only here is still
            // dropped.
            if (designerCommands.ContainsKey(command.CommandID))
            {
                designerCommands.Remove(command.CommandID);
            }
        }

        /// <summary>
        /// Remove a verb.
        /// </summary>
        /// <param name="verb">Verb to remove.</param>
        public void RemoveVerb(DesignerVerb verb)
        {
            systemCommandService.RemoveVerb(verb);
        }

        /// <summary>
        /// Show a default context menu at the location defined by <paramref name="x"/>
        /// and <paramref name="y"/> with the commands defined by <paramref name="menuID"/>.
        /// </summary>
        /// <param name="menuID">Menu command ID.</param>
        /// <param name="x">x cordinate.</param>
        /// <param name="y">y cordinate.</param>
        public void ShowContextMenu(CommandID menuID, int x, int y)
        {
            Form form = hostSurface.CurrentEditableForm;
            List<MenuCommand> customRemoveCommands = new List<MenuCommand>();
            IList controls = hostSurface.GetSelectedItems();

            // Swap step: any original command sharing an ID with a wrapped one is removed and
            // remembered, then the wrapped command is added in its place. The menu therefore shows
            // the wrapped behaviour.
            foreach (MenuCommand cmd in this.designerCommands.Values)
            {
                MenuCommand removeCommand = systemCommandService.FindCommand(cmd.CommandID);
                if (removeCommand != null)
                {
                    customRemoveCommands.Add(removeCommand);
                    systemCommandService.RemoveCommand(removeCommand);
                }
                systemCommandService.AddCommand(cmd);
            }

            if (controls.Contains(hostSurface.CurrentEditableForm))
            {
                form = hostSurface.CurrentEditableForm;
            }

            bool showContextMenu = true;

            // If user click outside form border, don't show menu.
            if (form is IODesignerForm &&
                !IgnoreClickOnControlVerification)
            {
                // The search starts at the form's parent using screen coordinates. Null means no
                // visible designer component lies under the click, for example a click outside the
                // form border.
                var clickedControl = FindClickedControl(form.Parent, x, y) as IDesignerComponent;
                if (clickedControl == null)
                {
                    showContextMenu = false;
                }
            }

            if (showContextMenu)
            {
                this.ContextMenuPoint.X = x - form.AutoScrollPosition.X;
                this.ContextMenuPoint.Y = y - form.AutoScrollPosition.Y;
                // A selection that contains the form gets the form menu; any other selection gets
                // the control menu.
                if (controls.Contains(form))
                {
                    ShowFormContextMenu(x, y, controls);
                }
                else
                {
                    ShowControlContextMenu(controls, x, y);
                }
            }

            // Restore step: the wrapped commands are removed first, so re-adding the remembered
            // originals with the same IDs does not clash.
            if (systemCommandService != null)
            {
                foreach (MenuCommand cmd in this.designerCommands.Values)
                {
                    systemCommandService.RemoveCommand(cmd);
                }

                foreach (MenuCommand cmd in customRemoveCommands)
                {
                    systemCommandService.AddCommand(cmd);
                }
            }
        }

        /// <summary>
        /// Builds two GetHtmlCommand instances for the first selected component, one with false and
        /// one with true. Callers only reach this after AllowWebCommands has confirmed the
        /// selection is not empty.
        /// </summary>
        private List<Object> AddHtmlCommand(IList controls)
        {
           
            List<Object> addCommands = new List<Object>();
            OleMenuCommand webMS = new GetHtmlCommand((IDesignerComponent)controls[0], false);
            addCommands.Add(webMS);
            webMS = new GetHtmlCommand((IDesignerComponent)controls[0], true);
            addCommands.Add(webMS);
            return addCommands;
        }
        private void ShowControlContextMenu(IList controls, int x, int y)
        {
            List<Object> addCommands = null;
            List<Object> webCommands = null;
            // Logic commands are built from the first selected control's ControlData and added
            // before the menu opens.
            if (this.AllowedLogicRelatedCommands(controls))
            {
                addCommands = new LogicRelatedCommandsBuilder(hostSurface.Package, ((IDesignerComponent)controls[0]).DesignerComponentPeer.ControlData).BuildCommands();
                AddCommands(addCommands);
            }

            if (this.AllowWebCommands(controls))
            {
                webCommands = AddHtmlCommand(controls);
                AddCommands(webCommands);
            }
          
            systemCommandService.ShowContextMenu(new CommandID(Guids.guidMagicStudioCmdSet, (int)StudioCommand.FormDesignerControlContextMenu), x, y);

            
            // Both lists may be null when their group was not added; RemoveCommand(List) treats
            // null as nothing to remove.
            this.RemoveCommand(addCommands);
            this.RemoveCommand(webCommands);
          
            
        }

       

        /// <summary>
        /// The form menu only gets web commands; logic commands are never offered for it.
        /// </summary>
        private void ShowFormContextMenu(int x, int y, IList controls)
        {
            List<Object> addCommands1 = null;
           
            if (this.AllowWebCommands(controls))
            {
                addCommands1 = AddHtmlCommand(controls);
                AddCommands(addCommands1);
            }

            systemCommandService.ShowContextMenu(new CommandID(Guids.guidMagicStudioCmdSet, (int)StudioCommand.FormDesignerFormContextMenu), x, y);

            this.RemoveCommand(addCommands1);
        
        }

        /// <summary>
        /// Commands whose ID is already found through FindCommand, locally or in the original
        /// service, are not added again. Every element must be a MenuCommand, because the loop
        /// casts it.
        /// </summary>
        private void AddCommands(List<object> addCommands)
        {
            foreach (MenuCommand oleMcs in addCommands)
            {
                if (FindCommand(oleMcs.CommandID) == null)
                {
                    systemCommandService.AddCommand(oleMcs);
                }
            }
        }

        private void RemoveCommand(List<Object> commandToBeRemove)
        {
            
            if (commandToBeRemove != null && systemCommandService != null)
            {
                foreach (MenuCommand oleMcs in commandToBeRemove)
                {
                    systemCommandService.RemoveCommand(oleMcs);
                }
            }

        }

        /// <summary>
        /// Get all available verbs.
        /// </summary>
        public DesignerVerbCollection Verbs 
        {
            get
            {
                // Verbs from the current selection come first, followed by the original service's
                // verbs.
                DesignerVerbCollection designerVerbs = SelectedItemVerbs;
                designerVerbs.AddRange(systemCommandService.Verbs);
                return designerVerbs;
            }
        }

        /// <summary>
        /// Walks down from parent through the child under the point at each level, converting the
        /// screen point to that child's client coordinates. It returns the deepest visible
        /// IDesignerComponent found. For example, over a panel that is a designer component holding
        /// a label that is not, the panel is returned.
        /// </summary>
        private Control FindClickedControl(Control parent, int x, int y)
        {
            var point = new System.Drawing.Point(x, y);
            Control control = parent.GetChildAtPoint(parent.PointToClient(point));
            Control newControl = null;
            while (control != null)
            {
                if (control is IDesignerComponent && control.Visible)
                {
                    newControl = control;
                }
                control = control.GetChildAtPoint(control.PointToClient(point));
            }
            return newControl;
        }

        /// <summary>
        /// True only for a single selected control whose parent is not the root container's
        /// ancestor form. The project must also be neither zoomed from a parent task form nor
        /// read-only, and the form's own check must agree.
        /// </summary>
        private bool AllowedLogicRelatedCommands(IList controls)
        {
            bool allowLogicRelatedCommands = false;

            if (HideLogicCommands)
                return allowLogicRelatedCommands;

            if (controls.Count == 1)
            {

                DesignerContainerControl designerContainerControl = hostSurface.DesignerHost.RootComponent as DesignerContainerControl;
                DesignerForm parentForm = null;

                if (designerContainerControl != null)
                {
                    parentForm = designerContainerControl.AncestorForm;
                }
                if (parentForm != null && parentForm.Equals(((IDesignerComponent)controls[0]).DesignerComponentPeer.GetParent()))
                {
                    allowLogicRelatedCommands = false;
                }
                else
                {
                    allowLogicRelatedCommands = !ProjectManager.Instance.ZoomedFromParentTaskForm && !ProjectManager.Instance.IsSelectedItemsReadOnly;
                }
            }

            // When the selection is not exactly one item, allow is false and the && stops before
            // controls[0] is read.
            return allowLogicRelatedCommands && hostSurface.CurrentEditableForm.DesignerComponentPeer.ParentForm.AllowedLogicRelatedCommands(((IDesignerComponent)controls[0]).DesignerComponentPeer.ControlData);
        }

        private bool AllowWebCommands(IList controls)
        {

            // An empty selection gets no web commands. Otherwise only the first selected item's
            // parent form decides.
            if(controls.Count <= 0)
            {
                return false;
            }
            return ((IDesignerComponent)controls[0]).DesignerComponentPeer.ParentForm.IsWebClient;
        }

        private bool AllowDesignerActions(object obj)
        {
            return (obj as IDesignerComponent).DesignerComponentPeer.AllowDesignerActions();
        }

        /// <summary>
        /// After this, members that use either field would dereference null.
        /// </summary>
        public void Clean()
        {
            this.systemCommandService = null;
            this.hostSurface = null;
        }
    }
}
