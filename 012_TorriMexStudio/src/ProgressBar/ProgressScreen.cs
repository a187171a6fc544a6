/*
 * Bindable state for a progress dialog: maximum and current values, a text line, a header, the
 * header row height, the text weight and a cancel flag, with the control serving as its own
 * DataContext. The value, text and header setters fire private change events. Their handlers,
 * attached in the constructor, raise PropertyChanged with the property name. The row height and
 * font weight setters raise it directly. Setting IsCancelPressed also forwards the flag to the
 * native library.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Common.Utils;
using com.torrimex.util;
namespace TorriMex.Studio.ProgressBar
{
    /// <summary>
    /// Interaction logic for ProgressScreen.xaml
    /// </summary>
    public partial class ProgressScreen : PresenterBase, INotifyPropertyChanged
    {
        #region members
        private int maximumValue;
        private int currentValue;
        /// <summary>
        /// Private events route setter changes to the PropertyChanged handlers below; code outside
        /// this class cannot subscribe to them.
        /// </summary>
        private event EventHandler ProgressCurrentValueChanged;
        private event EventHandler ProgressMaximumValueChanged;
        private event EventHandler ProgressTextChanged;
        private event EventHandler ProgressHeaderChanged;
        private string progressbarText;
        private string progressbarHeader;
        /// <summary>
        /// The header row is 60 high until a caller sets another value.
        /// </summary>
        private int progressbarHeaderGridRowHeight = 60;
        private FontWeight progressbarTextFontWeight = FontWeights.Normal;
        /// <summary>
        /// The setter is protected, so only this class and subclasses such as
        /// ProgressScreenPresenter set it. Every assignment, true or false, is sent on to
        /// CancelProgressBarOperation.
        /// </summary>
        public bool IsCancelPressed
        {
            get { return isCancelPressed; }
            protected set
            {
                isCancelPressed = value;
                StudioDllWrapper.Instance.CancelProgressBarOperation(isCancelPressed);
            }
        }

        /// <summary>
        /// Raises no PropertyChanged, so bindings only see the value present when they read it.
        /// </summary>
        public bool IsIndeterminate { get; set; }

        private bool isCancelPressed;
        #endregion

        #region properties
        /// <summary>
        /// These setters never check for an unchanged value, so every assignment raises the
        /// notification.
        /// </summary>
        public int MaximumValue
        {
            get { return maximumValue; }
            set
            {
                this.maximumValue = value;
                this.OnProgressMaximumValueChanged(EventArgs.Empty);
            }
        }

        public int CurrentValue
        {
            get { return currentValue; }
            set
            {
                this.currentValue = value;
                this.OnProgressCurrentValueChanged(EventArgs.Empty);
            }
        }

        public string ProgressbarText
        {
            get { return progressbarText; }
            set
            {
                this.progressbarText = value;
                OnProgressTextChanged(EventArgs.Empty);
            }
        }

        public string ProgressbarHeader
        {
            get { return progressbarHeader; }
            set
            {
                this.progressbarHeader = value;
                OnProgressHeaderChanged(EventArgs.Empty);
            }
        }

        public int ProgressbarHeaderGridRowHeight
        {
            get { return progressbarHeaderGridRowHeight; }
            set
            {
                this.progressbarHeaderGridRowHeight = value;
                OnPropertyChanged("ProgressbarHeaderGridRowHeight");
            }
        }

        public FontWeight ProgressbarTextFontWeight
        {
            get { return progressbarTextFontWeight; }
            set
            {
                this.progressbarTextFontWeight = value;
                OnPropertyChanged("ProgressbarTextFontWeight");
            }
        }
        #endregion properties

        #region c'tor
        /// <summary>
        /// The zero assignments pass through the setters, but no handlers are attached yet, so they
        /// notify nothing. The text fields are then set directly and the handlers attached.
        /// DataContext is set last, so bindings read the final values.
        /// </summary>
        internal ProgressScreen()
        {
            InitializeComponent();
            CurrentValue = 0;
            MaximumValue = 0;
            this.progressbarText = "";
            this.progressbarHeader = "";
            this.ProgressCurrentValueChanged += new EventHandler(ProgressScreen_ProgressCurrentValueChanged);
            this.ProgressMaximumValueChanged += new EventHandler(ProgressScreen_ProgressMaximumValueChanged);
            this.ProgressTextChanged += new EventHandler(ProgressScreen_ProgressTextChanged);
            this.ProgressHeaderChanged += new EventHandler(ProgressScreen_ProgressHeaderChanged);
            DataContext = this;
        }
        #endregion c'tor

        #region ProgressChanges
        private void ProgressScreen_ProgressHeaderChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ProgressbarHeader");
        }

        private void ProgressScreen_ProgressTextChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ProgressbarText");
        }

        void ProgressScreen_ProgressMaximumValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("MaximumValue");
        }

        void ProgressScreen_ProgressCurrentValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("CurrentValue");
        }

        /// <summary>
        /// Virtual, so a subclass can intercept the change before it becomes a PropertyChanged
        /// notification.
        /// </summary>
        protected virtual void OnProgressMaximumValueChanged(EventArgs e)
        {
            if (this.ProgressMaximumValueChanged != null)
            {
                this.ProgressMaximumValueChanged(this, e);
            }
        }

        protected virtual void OnProgressCurrentValueChanged(EventArgs e)
        {
            if (this.ProgressCurrentValueChanged != null)
            {
                this.ProgressCurrentValueChanged(this, e);
            }
        }

        protected virtual void OnProgressTextChanged(EventArgs e)
        {
            if (this.ProgressTextChanged != null)
            {
                this.ProgressTextChanged(this, e);
            }
        }

        /// <summary>
        /// Unlike the three methods above, this one is private and non-virtual, and it copies the
        /// event to a local before testing it.
        /// </summary>
        private void OnProgressHeaderChanged(EventArgs e)
        {
            var handler = ProgressHeaderChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion ProgressChanges
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so code outside the class can raise a change for any property name.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged
    }
}
