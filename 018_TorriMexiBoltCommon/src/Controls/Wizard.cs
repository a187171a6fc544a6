using System.Windows;
using Microsoft.Windows.Controls;

namespace Torrimex.iBolt.Common.Controls
{
  /// <summary>
  /// A wizard that can be extended with a <see cref="DescriptionVisibility">DescriptionVisibility</see>
  /// property (In order to hide the description area when wizard pages spread controls over the entire form), and with 
  /// a <see cref="ShowTrailPanel">ShowTrailPanel</see> property (In order to hide the whole left section of the wizard).
  /// </summary>
  public class Wizard : global::Microsoft.Windows.Controls.Wizard
  {
    #region Data

    /// <summary>
    /// Identifies the <see cref="DescriptionVisibility"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty DescriptionVisibilityProperty =
        DependencyProperty.Register("DescriptionVisibility", typeof(Visibility), typeof(Wizard),
        new UIPropertyMetadata(Visibility.Visible));

    /// <summary>
    /// Identifies the <see cref="ShowTrailPanel"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty ShowTrailPanelProperty = DependencyProperty.Register("ShowTrailPanel", typeof(bool), typeof(Wizard),
        new UIPropertyMetadata(true));

    /// <summary>
    /// Identifies the <see cref="TrailBoxStyle"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty TrailBoxStyleProperty = DependencyProperty.Register("TrailBoxStyle", typeof(Style), typeof(Wizard),
        new UIPropertyMetadata(null));
    #endregion


    #region Construction

    static Wizard()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(Wizard), new FrameworkPropertyMetadata(typeof(Wizard)));
    }
    #endregion


    #region Behavior

    /// <summary>
    /// set to visible / hidden the description area of the wizard (located on top with title bar).<para/>
    /// Note: use only if the wizard use it's regular layout (Pages have Description and so on).<para/>
    /// the property is set by wizardStep viewModel baseClass StepViewModelBase see DescriptionVisibility property".
    /// </summary>
    public Visibility DescriptionVisibility
    {
      get { return (Visibility)GetValue(DescriptionVisibilityProperty); }
      set { SetValue(DescriptionVisibilityProperty, value); }
    }

    /// <summary>
    /// indicates if welcome page is already inserted within the wizard. (by IBoltWizard binds with View Model)
    /// </summary>
    public bool HasWelcomePage
    {
      // This is a plain CLR flag that must be set before Loaded fires in order to stop the empty
      // page from being inserted.
      get;
      set;
    }
    /// <summary/>
    public bool ShowTrailPanel
    {
      get { return (bool)GetValue(ShowTrailPanelProperty); }
      set { SetValue(ShowTrailPanelProperty, value); }
    }

    /// <summary/>
    public Style TrailBoxStyle
    {
      get { return (Style)GetValue(TrailBoxStyleProperty); }
      set { SetValue(TrailBoxStyleProperty, value); }
    }

    #endregion
    #region Construction
    /// <summary/>
    public Wizard()
    {
      HasWelcomePage = false;
      this.Loaded += OnLoaded;
    }
    /// <summary>
    /// add empty welcome page if there is not any welcome page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="routedEventArgs"></param>
    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
      // The handler unsubscribes itself, so the welcome page is inserted at most once even if the
      // control is loaded again.
      this.Loaded -= OnLoaded;
      if (!HasWelcomePage)
      {
        // The empty page goes to index 0, so all existing pages move one index later.
        Items.Insert(0, new WizardPage() { Title = null });
      }
    }
  }
  #endregion
}
