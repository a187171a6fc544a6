/*
 * Provides the content of the find and replace confirmation box. In replace mode it shows the
 * property name, its value and a replace prompt. It keeps a given span of the value selected by
 * reapplying the selection on focus, mouse and key events. In find mode all three elements are
 * collapsed and no handlers are attached.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.Properties;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Studio.MgCustomMessageBox
{
    /// <summary>
    /// Interaction logic for FindAndReplaceControl.xaml
    /// </summary>
    public partial class FindAndReplaceControl : UserControl
    {
        public int selectTextOffset { get; set; }
        public int selectTextLen { get; set; }
        public FindAndReplaceControl(bool showReplaceText, string propertyName, string propertyValue, int selectTextOffset, int selectTextLen, string replaceText)
        {
            this.InitializeComponent();
            // The offset and length are stored only in replace mode; in find mode both stay 0.
            if (showReplaceText)
            {
                this.PropertyName.Text = propertyName;
                this.selectTextOffset = selectTextOffset;
                this.selectTextLen = selectTextLen;
                
                this.PropertyValue.Text = propertyValue;

                // Each of these events reapplies the stored selection, so the span is highlighted
                // again after the user interacts with the value box.
                this.PropertyValue.MouseMove += SelectText;
                this.PropertyValue.MouseEnter += SelectText;
                this.PropertyValue.MouseLeave += SelectText;
                this.PropertyValue.MouseDoubleClick += SelectText;
                this.PropertyValue.KeyDown += SelectText;
                this.PropertyValue.GotFocus += SelectText;
                this.PropertyValue.GotKeyboardFocus += SelectText;


                // A leading newline is added when the environment language is 'J'. The replacement
                // text is then formatted into the resource message.
                this.ReplaceMessage.Text = ((StudioEnvironment.EnvironmentItem.LANGUAGE == 'J') ? "\n" : "") + String.Format(TorriMex.Studio.Properties.Resources.ReplaceSelectedText_s, replaceText);
                SelectText();
                // Key releases anywhere in the control also restore the selection.
                this.KeyUp += FindAndReplaceControl_KeyUp;
            }
            else
            {
                //this is for find
                this.PropertyName.Visibility = System.Windows.Visibility.Collapsed;
                this.PropertyValue.Visibility = System.Windows.Visibility.Collapsed;
                this.ReplaceMessage.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void FindAndReplaceControl_KeyUp(object sender, KeyEventArgs e)
        {
            SelectText();
        }

        private void SelectText(object sender, EventArgs e)
        {
            SelectText();
        }

        private void SelectText()
        {
            // Focus is moved to the value box each time before the selection is applied.
            PropertyValue.Focus();

            // For example, an offset of 4 with a length of 3 selects characters 4 to 6. An offset
            // and length that are both 0 select nothing, leaving the caret at the start.
            if (selectTextOffset != 0 || selectTextLen != 0)
                PropertyValue.Select(selectTextOffset, selectTextLen);
            else
                PropertyValue.Select(0, 0);

        }
    }
}
