/*
 * Computes WPF visibility for a task line's condition field and for its header and operation combo
 * boxes. Each result depends on the line's state and on whether the row is in edit mode. Each
 * getter reads both objects when it is called, so the results follow later changes to either.
 */
using TorriMex.Studio.Utils;
using System.Windows;
using TorriMex.Studio.Property;
using System.Windows.Controls;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Program.TaskItem
{
    public class TaskLineVisibilityManager 
    {

        TaskLine operation = null;
        IEditState editable;

        public TaskLineVisibilityManager(TaskLine operation, IEditState editable)
        {   this.operation = operation;
            this.editable = editable;
        }

       public virtual Visibility ConditionVisibility
        {
            get
            {
                // Edit mode always shows the condition. Outside edit mode, only a condition that
                // differs from its default value is shown.
                if (editable.IsInEdit)
                    return Visibility.Visible;

                else if (operation.ConditionIsDefaultValue == false)
                    return Visibility.Visible;
          
                return Visibility.Hidden;
            }
        }

       //getter for Header based combos in "edit mode"
       public virtual Visibility ComboBoxHeaderLineIsVisiblity
        {
            get
            {
                // Hidden rather than Collapsed, so the combo keeps its layout space when it is not
                // shown.
                if (editable.IsInEdit && operation.ComboBoxHeaderLineIsVisible)
                    return Visibility.Visible;
                return Visibility.Hidden;
            }
        }

       // getter for Operation based combos in "edit mode"
       public virtual Visibility ComboBoxOperationLineIsVisiblity
       {
           get
           {
               if (editable.IsInEdit && operation.ComboBoxOperationLineIsVisible) //combos are visible if and only if editable and not "JUST_REMARK"
                   return Visibility.Visible;
               return Visibility.Hidden;
           }
       }
    }
}
