/*
 * Keeps a process-wide DisableValidation flag in step with the property grid's dialog button:
 * pressing the mouse on the button sets it, and a click on the button or a change of the selected
 * grid item clears it. HookPropertyGrid reaches the button through the grid view's non-public
 * DialogButton property and subscribes only when the button or grid differs from the last one
 * seen. Handlers are removed before being added, so hooking the same objects again does not
 * double-subscribe. Only one grid and one button are tracked at a time.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public static class PropertyGridHook
    {
        private static PropertyGrid propertyGrid = null;
        private static Button zoomButton;
        /// <summary>
        /// UIEditorDialog.EditValue also clears this flag when its dialog is cancelled.
        /// </summary>
        public static bool DisableValidation = false;

        public static void HookPropertyGrid(PropertyGrid newValue)
        {
            Control view = PropertyGridHelper.FindPropertyGridView(newValue);
            Button zoomButtonCandidate = (Button)view.GetType().GetProperty("DialogButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view, null);
            if (!Object.ReferenceEquals(zoomButtonCandidate, zoomButton))
            {
                zoomButton = zoomButtonCandidate;
                zoomButton.Click -= new EventHandler(zoomButton_Click);
                zoomButton.Click += new EventHandler(zoomButton_Click);
                zoomButton.MouseDown -= new MouseEventHandler(zoomButton_MouseDown);
                zoomButton.MouseDown += new MouseEventHandler(zoomButton_MouseDown);
            }
            if (!Object.ReferenceEquals(propertyGrid, newValue))
            {
                propertyGrid = newValue;
                propertyGrid.SelectedGridItemChanged -= new SelectedGridItemChangedEventHandler(propertyGrid_SelectedGridItemChanged);
                propertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(propertyGrid_SelectedGridItemChanged);
            }
        }

        private static void propertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            DisableValidation = false;
        }

        private static void zoomButton_Click(object sender, EventArgs e)
        {
            DisableValidation = false;
        }

        private static void zoomButton_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown fires before Click, so the flag is true from the press until the release
            // that completes the click.
            DisableValidation = true;
        }



    }
}
