/*
 * Hosts a Windows Forms PropertyGrid inside a dialog to edit a secondary property list, acting as
 * the dialog's content provider. The constructor binds the grid to the secondary container's
 * properties and, inside a designer, to the root component's site. On Close it re-inherits the
 * property on the primary list when that was requested and nothing was changed. The provider
 * members it does not support throw NotSupportedException.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public partial class SecondaryPropertyListEditor : PresenterBase, IDialogContentProvider
    {
        private MagicPropList primaryPropList;
        private PropType propType;
        private SecondaryPropertiesContainer secondaryPropListContainer;
        private bool forceReInherit;

        public SecondaryPropertyListEditor(ITypeDescriptorContext context, MagicPropList PrimaryPropList, SecondaryPropertiesContainer secondaryPropListContainer, PropType propType, bool forceReInherit)
        {
            // InitializeComponent must run first because it creates propertyGrid, which the
            // following lines configure.
            InitializeComponent();
            DialogWindow.SetNoMargin(this, true);
            if (context.Container is IDesignerHost)
            {
                // Giving the grid the root component's site lets it reach the designer host's
                // services; outside a designer the site is left as it is.
                propertyGrid.Site = ((IDesignerHost)context.Container).RootComponent.Site;
            }
            propertyGrid.SelectedObject = secondaryPropListContainer.Properties;
            this.secondaryPropListContainer = secondaryPropListContainer;
            this.primaryPropList = PrimaryPropList;
            this.propType = propType;
            this.forceReInherit = forceReInherit;
        }

        public System.Windows.Forms.PropertyGrid PropertyGrid 
        {
            get
            {
                return propertyGrid;
            }
        }

        public Predicate<object> IsValidSelectionDelegate { get; set; }

        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == CommonCommands.CloseCommand)
            {
                // Re-inheriting happens only when the caller asked for it and the user left the
                // secondary list unchanged; the dialog closes either way.
                if (forceReInherit && !secondaryPropListContainer.IsDirty)
                {
                    primaryPropList.ReInherit(propType);
                }
                return CommandResult.HandledClose;
            }

            return CommandResult.NotHandled;
        }

        public bool CanExecuteCommand(ICommand cmd)
        {
            return true;
        }

        public System.Windows.Controls.Control ContentPresenter
        {
            get { return this; }
        }

        /// <summary>
        /// The size is fixed at 300 by 600, and the setter throws, so callers must not try to
        /// resize through this property.
        /// </summary>
        public Size PreferredSize
        {
            get
            {
                return new Size(300,600);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Size PreferredMinimumSize { get; set; }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public System.Collections.Generic.List<DialogButtonData> ButtonsData { get; set; }

        public virtual string Title
        {
            get 
            {
                return secondaryPropListContainer.Title;
            }
        }

        public object Data
        {
            // The editor produces no result value; edits are made directly on the secondary
            // container's properties through the grid.
            get { throw new NotSupportedException(); }
        }

        public void PrepareToShowDialog()
        {
        }
    }
}
