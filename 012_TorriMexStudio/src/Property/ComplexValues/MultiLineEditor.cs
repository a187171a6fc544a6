/*
 * Edits a string, or the Value of a ComplexValue, with the framework's MultilineStringEditor while
 * a keyboard hook is installed on the current thread. After the editor closes, the hook is removed
 * and the result is passed through the descriptor's converter for validation. A ComplexValue input
 * is returned as a new ComplexValue that keeps the original Expression.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System;
using com.torrimex.win32;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.Security.Permissions;

namespace TorriMex.Studio.Property.ComplexValues
{
    class MultiLineEditor : UITypeEditor
    {
        /// <summary>
        /// Shared by all instances; a nonzero hHook marks an installed hook.
        /// </summary>
        static int hHook;
        /// <summary>
        /// Kept in a static field so the delegate handed to native code is not garbage-collected
        /// while the hook is active.
        /// </summary>
        static NativeWindowCommon.WindowsHookProc hookProcDelegate;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var editor = new MultilineStringEditor();
            HookKeyboardMessage();
            object editedValue;
            if (value is ComplexValue)
                editedValue = (string)editor.EditValue(provider, ((ComplexValue)value).Value);
            else
                editedValue = editor.EditValue(provider, value);
            UnhookKeyboardMessage();
            // ConvertFrom on a ValidationDisplayConverter is called only for its validation
            // effect, and its result is discarded.
            ValidateValue(context.PropertyDescriptor.Converter, editedValue);
            
            if (value is ComplexValue)
                return new ComplexValue { Value = editedValue, Expression = ((ComplexValue)value).Expression};

            return editedValue;
        }

        void ValidateValue(TypeConverter converter, object value)
        {
            if (converter is ValidationDisplayConverter)
                ((ValidationDisplayConverter)converter).ConvertFrom(value);
        }

        static void HookKeyboardMessage()
        {
            // Installs a hook only when none is active, so repeated calls do not stack hooks.
            if (hookProcDelegate == null && hHook == 0)
            {
                hookProcDelegate = KeyboardMessageCallback;
                hHook = (int)NativeWindowCommon.SetWindowsHookEx(2, hookProcDelegate, IntPtr.Zero,
                    NativeWindowCommon.GetCurrentThreadId());
            }
        }

        static void UnhookKeyboardMessage()
        {
            hookProcDelegate = null;
            NativeWindowCommon.UnhookWindowsHookEx((IntPtr)hHook);
            hHook = 0;
        }
        static int KeyboardMessageCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            bool duplicateMessage = (lParam.ToInt32() & (1 << 31)) != 0;

            // When nCode is 0, bit 31 of lParam is clear and wParam is 27, the hook sends
            // Ctrl+Enter instead and returns 1, so the key is not passed on. Every other message
            // goes to the next hook.
            if (nCode == 0 && !duplicateMessage && wParam == (IntPtr)27)
            {
                SendKeys.Send(@"^{ENTER}");
                return 1;
            }
            return NativeWindowCommon.CallNextHookEx((IntPtr)hHook, nCode, wParam, lParam);
        }
    }
}
