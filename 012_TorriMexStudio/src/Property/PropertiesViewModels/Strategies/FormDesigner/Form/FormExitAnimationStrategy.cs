/*
 * Controls the visibility of the form's exit animation property: it is hidden on main program
 * forms, and elsewhere the grid's proposed visibility is returned unchanged.
 */
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.DataElement;
using System.Drawing.Design;
using TorriMex.Studio.Program;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System.Windows;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormExitAnimationStrategy : FormStrategyBase, IPropertyVisible
    {
        protected IPropertyListContainer container;

        public FormExitAnimationStrategy(IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // The task comes from the container's view model and is dereferenced directly, so a
            // task must be set before visibility is queried.
            if (container.PropertiesViewModel.Task.IsMainProgram)
            {
                return false;
            }

            return defaultVisibility;
        }
    }
}
