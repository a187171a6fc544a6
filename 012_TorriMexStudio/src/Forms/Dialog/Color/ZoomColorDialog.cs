/*
 * Opens a native color dialog for one side of a ColorItem and writes the result back into the same
 * item. ShowDialog converts the item to the DLL's struct layout and copies it into unmanaged
 * memory. The native dialog edits it through the pointer, and the struct is then read back and
 * converted into the ColorItem. SelectedItem then returns the background or foreground text,
 * chosen by the same column test.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Forms.Dialog.Color
{
    class ZoomColorDialog : ISelectionDialog
    {
        /// <summary>
        /// These are selector values passed to the native dialog to pick which side of the color it
        /// shows.
        /// </summary>
        static int COLOR_VAR_FG_C = 5;
        static int COLOR_VAR_BG_C = 6;
        String zoomedColumn;
        ColorItem selectedColorItem;

        public ZoomColorDialog(Object selectedColor, string zoomedColumn)
        {
            this.zoomedColumn = zoomedColumn;
            selectedColorItem = selectedColor as ColorItem;
        }
        public bool? ShowDialog()
        {
            StudioDllWrapper.ColorItem zoomColorItem = new StudioDllWrapper.ColorItem();
            selectedColorItem.CallConvertToDllElement(zoomColorItem);

            IntPtr bytePtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(zoomColorItem));
            Marshal.StructureToPtr(zoomColorItem, bytePtr, false);

            int showColorType;
            // Only a column name equal to the Background resource string opens the background
            // side; any other name opens the foreground side.
            if (zoomedColumn == Resources.Background_s)
                showColorType = COLOR_VAR_BG_C;
            else
                showColorType = COLOR_VAR_FG_C;
            StudioDllWrapper.Instance.ShowOldColorsDialog((int)MainWindowHelper.CurrentWindowHwnd, showColorType, ref bytePtr);
            zoomColorItem = (StudioDllWrapper.ColorItem)Marshal.PtrToStructure(bytePtr, typeof(StudioDllWrapper.ColorItem));

            selectedColorItem.CallConvertFromDllElement(zoomColorItem);

            // Reports success whatever the user did in the native dialog.
            return true;
        }

        public object SelectedItem
        {
            get
            {
                if (zoomedColumn == Resources.Background_s)
                    return selectedColorItem.BackgroundColorText;
                else
                    return selectedColorItem.ForegroundColorText;
            }
        }
    }
}
