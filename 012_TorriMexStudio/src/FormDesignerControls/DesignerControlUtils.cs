namespace TorriMex.Studio.FormDesignerControls

{
    /// <summary>
    /// Utilities for the Studio Design Surface controls.
    /// </summary>
    public class DesignerControlUtils
    {
        /// <summary>
        /// Determine if the passed control is one of the controls that provide text editing capabilities: the control itself
        ///  provide text editable capability or in case of a container control, one of the controls which it contains. 
        /// </summary>
        /// <param name="designerControl"></param>
        /// <returns></returns>
        public static bool IsTextEditableControl(IDesignerComponent designerControl)
        {
            // Only the component's own type is checked, and children are not examined. A new
            // text-bearing control type has to be added to this list to count.
            return designerControl is DesignerIOGroup
                      || designerControl is DesignerTableColumn
                      || designerControl is DesignerGroup
                      || designerControl is DesignerCheckBox
                      || designerControl is DesignerRichText
                      || designerControl is DesignerLabel;
        }
    }
}
