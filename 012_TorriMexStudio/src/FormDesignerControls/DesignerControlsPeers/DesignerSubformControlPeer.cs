#region Using Directives


using com.torrimex.controls;
using com.torrimex.util;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

#endregion

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  class DesignerSubformControlPeer : DesignerControlPeer
  {
    public IDesignerComponent control;
    ComponentElementReference newValue;

    protected virtual string DefaultText
    {
      get { return Resources.SubformDefaultText_s; }
    }

    /// <summary>
    /// Placeholders are default text, kind, display index and name; for example "(Default Form)",
    /// "Program", 4 and the program name.
    /// </summary>
    public string Format = "{0}  {1} # {2} ; {3}"; // subform text: "(Default Form) Program # 4"

    public DesignerSubformControlPeer(IDesignerComponent control)
      : base(control)
    {
      // Changing either the program or task number or the subform type rebuilds the same display
      // text.
      propertySetterMethods.Add(PropType.PrgtskNum, SetSubformTextProperty);
      propertySetterMethods.Add(PropType.SubformType, SetSubformTypeProperty);
      this.control = control;
    }

    /// <summary>
    /// Sets the subform type property.
    /// </summary>
    /// <param name="propertyValue">The property value.</param>
    public void SetSubformTypeProperty(object propertyValue)
    {
      // A type change reuses the stored program or task number so the text matches the new type.
      SetSubformTextProperty(PropertyListContainer.PropList.PrgtskNum);
    }

    /// <summary>
    /// Sets the subform text property.
    /// </summary>
    /// <param name="propertyValue">The property value.</param>
    public void SetSubformTextProperty(object propertyValue)
    {
      string displayText = string.Empty;

      ComplexIsn selectedValue = propertyValue as ComplexIsn; // the PrgtskNum property.

      // For a form, the reference is built under the current task
      if (PropertyListContainer.PropList.SubformType == SubformType.FORM)
      {
        // For a form, only the number is kept, and it is placed under a program reference to the
        // current task.
        selectedValue = new ComplexIsn(MagicObjects.None, (selectedValue != null) ? selectedValue.Isn : 0);
        selectedValue.Parent = new ComplexIsn(MagicObjects.Program);
        selectedValue.Parent.Isn = PropertyListContainer.PropertiesViewModel.Task.Isn;
      }
      else if (selectedValue == null)
      {
        // With no reference, an empty program reference is used so that a text can still be built.
        selectedValue = new ComplexIsn(MagicObjects.Program);
      }
      // Stored in a field because the formatting helpers read the display index and element from
      // it.
      newValue = new ComponentElementReference(selectedValue, PropertyListContainer.PropertiesViewModel.Task);
      bool isValidItem = false;
      string resultText = GetSubformText(newValue, PropertyListContainer, ref isValidItem);

      // An invalid reference with no name shows only the default text.
      if (!isValidItem && resultText == "")
        displayText = DefaultText;
      else
      {
        switch (PropertyListContainer.PropList.SubformType)
        {
          case SubformType.PROGRAM:
            displayText = SubformTextTypeProgram(resultText, isValidItem);
            break;
          case SubformType.SUBTASK:
            displayText = SubformTextTypeSubtask(resultText, isValidItem);
            break;
          case SubformType.FORM:
            displayText = SubformTextTypeForm(resultText, isValidItem);
            break;
          case SubformType.NONE:
            displayText = Resources.SubformDefaultText_s;
            break;
        }
      }

      ((DesignerSubForm)control).SubformInfoText = displayText;
    }

    /// <summary>
    /// Gets the subform text.
    /// </summary>
    /// <param name="selectedValue">The selected value.</param>
    /// <param name="PropertyListContainer">The property list container.</param>
    /// <param name="isValidItem">if set to <c>true</c> [is valid item].</param>
    /// <returns></returns>
    private string GetSubformText(ComponentElementReference selectedValue, IPropertyListContainer PropertyListContainer, ref bool isValidItem)
    {
      string resultText = string.Empty;
      isValidItem = false;
      if (selectedValue != null)
      {
        SubformType subformtype = PropertyListContainer.PropList.SubformType;
        switch (subformtype)
        {
          case SubformType.SUBTASK:
            // Display index 0 means the subtask was not found in the current task.
            int index = PropertyListContainer.PropertiesViewModel.Task.SubTaskIsnToDisplayIndex(selectedValue.ReferencedElementKey.Isn);
            resultText = PropertyListContainer.PropertiesViewModel.Task.SubTaskName(index);
            if (index == 0)
              isValidItem = false;
            else
              isValidItem = true;
            break;
          case SubformType.PROGRAM:
            // A program reference that doesn't resolve leaves the text empty and the item invalid.
            TaskHeader taskHeader = (TaskHeader)selectedValue.ReferencedElement;
            if (taskHeader == null)
              break;
            resultText = taskHeader.Name;
            isValidItem = true;
            break;
          case SubformType.FORM:
            // A form reference that doesn't resolve, or isn't form data, leaves the text empty and
            // the item invalid.
            FormData formData = selectedValue.ReferencedElement as FormData;
            if (formData == null)
              break;
            resultText = formData.Name;
            isValidItem = true;
            break;
          // Other subform types count as valid but have no name.
          default:
            isValidItem = true;
            break;
        }
      }
      return resultText;
    }

    /// <summary>
    /// Based on the task name, subformText and itemValid flag 
    /// this method creates the subform text.
    /// </summary>
    /// <param name="subformText">The text with which subform has to be formatted.</param>
    /// <param name="isValidItem">if set to <c>true</c> [is valid item].</param>
    /// <returns></returns>
    private string SubformTextTypeProgram(string subformText, bool isValidItem)
    {
      return string.Format(Format, DefaultText, Resources.Program_s, newValue.DisplayIndex, subformText);
    }

    /// <summary>
    /// Based on the task name, subformText and itemValid flag 
    /// this method creates the subform text.
    /// </summary>
    /// <param name="subformText">The text with which subform has to be formatted.</param>
    /// <param name="isValidItem">if set to <c>true</c> [is valid item].</param>
    /// <returns></returns>
    private string SubformTextTypeSubtask(string subformText, bool isValidItem)
    {
      // The subtask number is looked up again from the task, because the reference itself carries
      // no display index for subtasks.
      int index = PropertyListContainer.PropertiesViewModel.Task.SubTaskIsnToDisplayIndex(newValue.ReferencedElementKey.Isn);
      return string.Format(Format, DefaultText, Resources.SubTask_s, index, subformText);
    }

    /// <summary>
    /// Based on the task name, subformText and itemValid flag 
    /// this method creates the subform text.
    /// </summary>
    /// <param name="subformText">The text with which subform has to be formatted.</param>
    /// <param name="isValidItem">if set to <c>true</c> [is valid item].</param>
    /// <returns></returns>
    private string SubformTextTypeForm(string subformText, bool isValidItem)
    {
      // This cast assumes the reference resolved to form data.
      return string.Format(Format, DefaultText, Resources.Form_s, ((FormData)newValue.ReferencedElement).AllFormsIndex, subformText);
    }
  }
}
