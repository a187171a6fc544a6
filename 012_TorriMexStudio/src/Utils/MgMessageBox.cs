/*
 * Shows Windows Forms message boxes while accepting and returning WPF MessageBox types, and
 * records that a box is open. Every overload reaches the Show method that takes an owner handle.
 * That method calls BeforeMessageBox to set the static title, the owner handle and
 * MainWindowHelper.IsMessageBoxOpended, shows the box, converts the result, and then calls
 * AfterMessageBox to clear that state. While a box is open, GetMessageBoxHwnd uses the stored
 * title and owner to find the box's window handle. Because this state is static, it describes one
 * box at a time.
 */
using System;
using System.Windows;
using TorriMex.Studio.Project;
using WF_Interop = System.Windows.Forms;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Customized message box to support checking the number of message boxes that are showing
    /// while studio is closing , to avoid exiting the studio while there are message boxes showing.
    /// </summary>
    public sealed class MgMessageBox
    {
        /// <summary>
        /// Non-null only between BeforeMessageBox and AfterMessageBox. GetMessageBoxHwnd searches
        /// for windows with this text.
        /// </summary>
        public static String TitleMessageBox { get; set; }
        /// <summary>
        /// Handle of the window that BeforeMessageBox chose as owner. It is zero when there is none
        /// and after AfterMessageBox has run.
        /// </summary>
        public static IntPtr OwnerMessageBoxHwnd { get; set; }
    
        public static MessageBoxResult ConfirmationBox(string message)
        {
            // This overload defaults to No, while the overload that takes a title defaults to Yes.
            return Show(message, Properties.Resources.Confirmation_s, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
        }

        public static MessageBoxResult ConfirmationBox(string message, string title)
        {
            return Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
        }

        public static MessageBoxResult ConfirmationBoxYesNoCancel(string message)
        {
            return ConfirmationBoxYesNoCancel(message, MessageBoxResult.No);
        }

        public static MessageBoxResult ConfirmationBoxYesNoCancel(string message, MessageBoxResult defaultButton)
        {
            return Show(message, Properties.Resources.Confirmation_s, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, defaultButton);
        }

        public static void ErrorBox(string message)
        {
            Show(message, Properties.Resources.Error_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(string message, string title, MessageBoxButton messageBoxButton, MessageBoxImage image, MessageBoxResult defaultButton)
        {
            // The owner passed is the value OwnerMessageBoxHwnd holds before BeforeMessageBox
            // updates it. AfterMessageBox resets the property to zero, so this is zero unless the
            // property was set beforehand.
            return Show(OwnerMessageBoxHwnd, message, title, messageBoxButton, image, defaultButton);  
        }

        /// <summary>
        /// The first button is the default.
        /// </summary>
        public static MessageBoxResult Show(string message, string title, MessageBoxButton messageBoxButton, MessageBoxImage image)
        {
            // None matches no branch in ConvertDefaultButtonToMessageBoxDefaultButton, so Button1
            // stays the default.
            return Show(message, title, messageBoxButton, image, MessageBoxResult.None);
        }

        private static void AfterMessageBox()
        {
            TitleMessageBox = null;
            OwnerMessageBoxHwnd = IntPtr.Zero;
            MainWindowHelper.IsMessageBoxOpended = false;
        }

        private static void BeforeMessageBox(string title)
        {
            MainWindowHelper.IsMessageBoxOpended = true;
            TitleMessageBox = title;
            Window window;
            // The owner is the open dialog if there is one. Otherwise it is the main window, which
            // is activated first when it lacks focus.
            if (Common.Forms.DialogWindow.Current != null) // this is a dialog
            {
                window = Common.Forms.DialogWindow.Current;
            }
            else // this is InspectWindow etc.
            {
                Window mainWindow = ProjectManager.SystemWindowMainWindow;

                if (!mainWindow.IsFocused)
                {
                    mainWindow.Activate(); //when focus is not on main window or dialog win
                }
                window = mainWindow;
            }
            try
            {
                // If getting the handle throws, OwnerMessageBoxHwnd keeps its earlier value.
                OwnerMessageBoxHwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
            }
            catch
            {
                // if the main window is not shown, an exception will be thrown. There is no
                // owner window in that case
            }
        }

        /// <summary>
        /// Returns zero when no box is being shown, because the title is null then.
        /// </summary>
        internal static IntPtr GetMessageBoxHwnd()
        {
            IntPtr msgBoxHwnd = IntPtr.Zero;
            if (TitleMessageBox != null)
            {
                var windows = MainWindowHelper.FindWindowsWithText(OwnerMessageBoxHwnd, TitleMessageBox);
                // count is currently 2 - one owner and one for the message.
                if (windows.Count > 0)
                { 
                    // The last window found is taken as the message box; when there is a single
                    // match, that window is returned.
                    msgBoxHwnd = windows[windows.Count - 1];
                }
            }
            return msgBoxHwnd;
        }
        public static MessageBoxResult Show(IntPtr ownerMessageBoxHwnd, string message,  string title, MessageBoxButton messageBoxButton, MessageBoxImage image, MessageBoxResult defaultButton)
        {
            BeforeMessageBox(title);
            WF_Interop.DialogResult result = WF_Interop.DialogResult.None;
            // A WindowWrapper is built only for a nonzero handle; with a zero handle, the
            // owner-less Show overload below is used.
            WF_Interop.IWin32Window owner = (ownerMessageBoxHwnd == IntPtr.Zero ? null : new WindowWrapper(ownerMessageBoxHwnd));
            
            // Each enum pair shares the Win32 numbers (YesNoCancel is 3 and Question is 32 in
            // both), so a direct cast maps them.
            var buttons = (WF_Interop.MessageBoxButtons)messageBoxButton;
            var icon = (WF_Interop.MessageBoxIcon)image;
            var defaultMessageBoxButton = ConvertDefaultButtonToMessageBoxDefaultButton(messageBoxButton, defaultButton);
          
            if (ownerMessageBoxHwnd == IntPtr.Zero)
            {
                /* Have to call MessageBox this way, to generate the overload where owner window is null.
                 * If null is entered in a call to MessageBox.Show(owner....), the message box will be thrown in a different thread.
                 */ 
                result = WF_Interop.MessageBox.Show(message, title, buttons, icon, defaultMessageBoxButton);
            }
            else
            {
                result = WF_Interop.MessageBox.Show(owner, message, title, buttons, icon, defaultMessageBoxButton);
            }

            // State is cleared only after the box has closed, so IsMessageBoxOpended stays true
            // for as long as the box is shown.
            var dialogResult = ConvertDialogResultToMessageBoxResult(result);
            AfterMessageBox();
            return dialogResult;
       }

       /// <summary>
       /// Maps the wanted default result to its button position for the chosen button set; for
       /// example, YesNoCancel with Cancel gives Button3. A result that is not in the set, such as
       /// Cancel for YesNo, keeps Button1.
       /// </summary>
       private static WF_Interop.MessageBoxDefaultButton ConvertDefaultButtonToMessageBoxDefaultButton(MessageBoxButton messageBoxButton, MessageBoxResult defaultButton)
       {
           WF_Interop.MessageBoxDefaultButton defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button1;

           switch (messageBoxButton)
           {
               case MessageBoxButton.OK:
                   defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button1;
                   break;

               case MessageBoxButton.OKCancel:
                   if (defaultButton == MessageBoxResult.OK)
                   {
                       defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button1;
                   }
                   else if (defaultButton == MessageBoxResult.Cancel)
                   {
                       defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button2;
                   }
                   break;

               case MessageBoxButton.YesNo:
                   if (defaultButton == MessageBoxResult.Yes)
                   {
                       defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button1;
                   }
                   else if (defaultButton == MessageBoxResult.No)
                   {
                       defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button2;
                   }
                   break;

               case MessageBoxButton.YesNoCancel:
                   if (defaultButton == MessageBoxResult.Yes)
                   {
                       defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button1;
                   }
                   else if (defaultButton == MessageBoxResult.No)
                   {
                       defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button2;
                   }
                   else if (defaultButton == MessageBoxResult.Cancel)
                   {
                       defaultMessageBoxButton = WF_Interop.MessageBoxDefaultButton.Button3;
                   }

                   break;
           }

           return defaultMessageBoxButton;
       }

       /// <summary>
       /// Results other than Cancel, No, OK and Yes, such as Abort, Retry or Ignore, become None.
       /// </summary>
       private static MessageBoxResult ConvertDialogResultToMessageBoxResult(WF_Interop.DialogResult dialogResult)
       {
           MessageBoxResult messageBoxResult = MessageBoxResult.None;

           switch (dialogResult)
           {
               case WF_Interop.DialogResult.Cancel:
                   messageBoxResult = MessageBoxResult.Cancel;
                   break;

               case WF_Interop.DialogResult.No:
                   messageBoxResult = MessageBoxResult.No;
                   break;

               case WF_Interop.DialogResult.OK:
                   messageBoxResult = MessageBoxResult.OK;
                   break;

               case WF_Interop.DialogResult.Yes:
                   messageBoxResult = MessageBoxResult.Yes;
                   break;

               default:
               case WF_Interop.DialogResult.None:
                   messageBoxResult = MessageBoxResult.None;
                   break;
           }

           return messageBoxResult;
       }
    }
}
