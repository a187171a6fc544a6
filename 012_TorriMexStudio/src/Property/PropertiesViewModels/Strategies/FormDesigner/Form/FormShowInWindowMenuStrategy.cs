/*
 * Decides when the show-in-window-menu option is locked, based on the window type and the task's
 * open-task-window setting.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormShowInWindowMenuStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormShowInWindowMenuStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            if (list.IsPropertyExistsInModel(PropType.WindowType))
            {
                // The option is locked for MDIChild, RCmdiChild, QBEChild and QBE windows, or when
                // the task's OpenTaskWindow flag is false. For example, an SDIFrame whose task
                // opens its window stays editable.
                if (list.WindowType == WindowType.MDIChild || list.WindowType == WindowType.RCmdiChild || list.WindowType == WindowType.QBEChild || list.WindowType == WindowType.QBE || (viewModel.Task != null && viewModel.Task.TskrData.OpenTaskWindow.TrueFalse == false))
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }
    }
}
