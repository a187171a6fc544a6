/*
 * ConnectionRefreshErrorViewModel gives read access to an SQL statement, an error message and a
 * title, and can copy the statement to the clipboard. ContextMenuItemViewModel and
 * ContextMenuViewModelBase raise PropertyChanged so bound views update.
 * SelectionChangedEventManager delivers ISelectionService.SelectionChanged through the WPF weak
 * event pattern, so a selection service does not keep listeners alive.
 */
using System;
using System.Windows.Forms;
using Torrimex.iBolt.Common.Logger;

namespace Torrimex.iBolt.Common.ViewModels
{
    public class ConnectionRefreshErrorViewModel
    {
        private readonly string sqlStatement;
        private readonly string errorMessage;
        private readonly string title;
       
        public ConnectionRefreshErrorViewModel(string sqlStatement, string errorMessage, string title)
        {
            this.sqlStatement = sqlStatement;
            this.errorMessage = errorMessage;
            this.title = title;
           
        }

        public void CopyStatementToClipBord()
        {
            try
            {
                // Clipboard.SetText throws on null or empty text and can fail when the clipboard
                // is busy or the thread is not STA. Every such failure is caught and logged here,
                // and nothing propagates to the caller.
                Clipboard.SetText(sqlStatement,TextDataFormat.UnicodeText);
            }
            catch (Exception)
            {
                iBLog.AddToLogger("ConnectionRefreshErrorViewModel - CopyStatementToClipBord method failed.");
                // The null check lets a missing statement be logged as empty instead of throwing
                // inside the catch.
                iBLog.AddToLogger("SQL Statment: " + (sqlStatement ?? string.Empty).Trim());     
            }
        }

        public string GetDisplayMessage()
        {
            return errorMessage;
        }

        public string GetTitle()
        {
            return  title;
        }

        public string GetContentMessage()
        {
            return sqlStatement;
        }
    }

    public class ContextMenuItemViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private string name;
        /// <summary>
        /// New items start visible and enabled.
        /// </summary>
        private bool isVisible = true;
        private bool isEnabled = true;

        public ContextMenuItemViewModel()
        {
        }

        public ContextMenuItemViewModel(string name):this()
        {
            Name = name;
        }

        public bool IsVisible
        {
            get { return isVisible; }
            // Each assignment raises the event, even when the value is unchanged.
            set { isVisible = value; RaisePropertyChanged("IsVisible"); }
        }
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; RaisePropertyChanged("IsEnabled"); }
        }
        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged("Name"); }
        }

        /// <summary>
        /// The Command is not bound to Name, IsVisible or IsEnabled here; callers set it
        /// separately.
        /// </summary>
        public Torrimex.iBolt.Common.RelayCommand Command { get; set; }

        #region INotifyPropertyChanged members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion

    }

    /// <summary>
    /// Abstract base that supplies only change notification; derived menu view models raise it from
    /// their own setters.
    /// </summary>
    public abstract class ContextMenuViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {
        #region INotifyPropertyChanged members
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
        
        #endregion

        protected ContextMenuViewModelBase()
        {
        }

    }
    
    public class SelectionChangedEventManager : System.Windows.WeakEventManager
    {

        /// <summary>
        /// Fetches the single registered instance of this manager type, creating and registering it
        /// on first use.
        /// </summary>
        public static SelectionChangedEventManager CurrentManager
        {
            get
            {
                var managerType = typeof(SelectionChangedEventManager);
                var manager = GetCurrentManager(managerType) as SelectionChangedEventManager;

                if (manager == null)
                {
                    manager = new SelectionChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }


        /// <summary>
        /// The source keeps only a weak reference to the listener, which receives the event through
        /// ReceiveWeakEvent. Each AddListener call should be paired with a RemoveListener call.
        /// </summary>
        public static void AddListener(System.ComponentModel.Design.ISelectionService source, System.Windows.IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }


        public static void RemoveListener(System.ComponentModel.Design.ISelectionService source, System.Windows.IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        #region Event registration

        /// <summary>
        /// The base class calls this when it begins tracking a source, and DeliverEvent passes the
        /// event on to every live listener.
        /// </summary>
        protected override void StartListening(object source)
        {
            ((System.ComponentModel.Design.ISelectionService)source).SelectionChanged += new EventHandler(DeliverEvent);
        }

        /// <summary>
        /// Removal works with a new delegate because delegates compare equal when they have the
        /// same target and method.
        /// </summary>
        protected override void StopListening(object source)
        {
            ((System.ComponentModel.Design.ISelectionService)source).SelectionChanged -= new EventHandler(DeliverEvent);
        }

        #endregion Event registration
    }

   
}
