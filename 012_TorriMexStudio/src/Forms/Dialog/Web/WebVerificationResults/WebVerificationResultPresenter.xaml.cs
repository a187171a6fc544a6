/*
 * A WPF presenter that runs the web environment verification the first time it is loaded. It
 * exposes the results to its own XAML through change notification and supplies the help id for the
 * verification page. The converter below maps false to a red brush and true to a black one.
 */
using TorriMex.Studio.Forms.Dialog.Web.WebVerificationResults;
using TorriMex.Studio.Program.WebClientGenerator;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;

namespace TorriMex.Studio.Forms.Dialog.Web.WebVerificationResults
{
    /// <summary>
    /// Interaction logic for WebVerificationResultPresenter.xaml
    /// </summary>
    public partial class WebVerificationResultPresenter : PresenterBase, INotifyPropertyChanged
    {
        List<WebVerificationResult> results;

        public event PropertyChangedEventHandler PropertyChanged;

        public override HelpWindowId HelpWindowId
        {
            get
            {
                return HelpWindowId.VerifyWebEnvironment;
            }
        }

        public List<WebVerificationResult> Results
        {
            get
            {
                return results;
            }
            set
            {
                results = value;
                OnPropertyChanged("Results");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }



        public WebVerificationResultPresenter()
        {
            // This is set before InitializeComponent so that bindings declared in the XAML resolve
            // against this presenter's Results.
            DataContext = this;
            InitializeComponent();
            Loaded += WebVerificationResultPresenter_Loaded;
        }

        void WebVerificationResultPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means the check runs only on the first Loaded, even if the
            // control is loaded again.
            this.Loaded -= WebVerificationResultPresenter_Loaded;
            // The check runs synchronously on the thread raising Loaded, and the setter then
            // raises PropertyChanged so bound views refresh.
            Results = new VerifyWebEnvironment().Check();
        }
    }

    public class WebVerificationForegroundColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool; any other value, null included, throws when it is
            // unboxed.
            if(false == (bool)value){
                return Brushes.Red;
            }
            return Brushes.Black;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
