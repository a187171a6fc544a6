/*
 * Arranges child presenters side by side in panes inside a single grid, split one way only, and
 * keeps pane focus and an optional active-pane visualizer in step with the presenter list. Adding
 * a presenter first registers it with the composite base class. A SplitPane is then made through
 * the split helper, and that pane and the grid are stored in a SplitPresenterContext on the
 * returned PresenterInfo. The orientation is fixed by the first SplitOrientation assignment, or it
 * becomes vertical when the first pane is added. The class-wide MoveToPane command shifts the
 * current presenter one step and focuses it.
 */
using TorriMex.Common.Controls;
using TorriMex.Studio.Forms.SplitPanel;
using TorriMex.Studio.Program;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Utils;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Forms
{
	/// <summary>
	/// The SplitPresenter takes a list of content elements and displays it spreading the content evenly over the
	/// available visual space (with an orientation that is set using the SplitOrientation property).
	/// </summary>
	public class SplitPresenter : CompositePresenterBase
	{
		private const string GridSplitterDefaultStyle = "pack://application:,,,/TorriMex.Studio;component/Themes/GridSplitterStyle.xaml";

		public static readonly DependencyProperty ActivePaneVisualizerProperty =
			DependencyProperty.Register("ActivePaneVisualizer", typeof(ActivePaneVisualizerBase),
				typeof(SplitPresenter), new UIPropertyMetadata((object) null,
					OnActivePaneVisualizerChanged));
		
		/// <summary>
		/// This style is read only when the split helper is created, so setting it later does not
		/// restyle existing splitters.
		/// </summary>
		public static readonly DependencyProperty GridSplitterStyleProperty =
			DependencyProperty.Register("GridSplitterStyle", typeof(Style), typeof(SplitPresenter),
				new UIPropertyMetadata((PropertyChangedCallback)null));
		
		/// <summary>
		/// The command parameter must be a FocusNavigationDirection; both handlers cast e.Parameter
		/// to it.
		/// </summary>
		public static RoutedCommand MoveToPaneCommand = new RoutedCommand("MoveToPane", typeof(SplitPresenter));
		protected Grid splitterGrid;
		
		private SplitHelper splitHelper;
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The binding is registered once for the class, so every SplitPresenter handles MoveToPane
		/// without instance bindings.
		/// </summary>
		static SplitPresenter()
		{
			CommandBinding moveToPaneCommandBinding = new CommandBinding(MoveToPaneCommand,
				MoveToPane_Executed,
				MoveToPane_CanExecute);
			
			CommandManager.RegisterClassCommandBinding(typeof(SplitPresenter), moveToPaneCommandBinding);
		}

		public static void MoveToPane_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// e.Source is cast to SplitPresenter. CanMoveToPane returns true unless a subclass
			// overrides it.
			e.CanExecute = ((SplitPresenter)e.Source).CanMoveToPane((FocusNavigationDirection)e.Parameter);
		}

		public static void MoveToPane_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			((SplitPresenter)e.Source).MoveRelativeToPane((FocusNavigationDirection)e.Parameter);
		}

		/// <summary>
		/// The old visualizer is deactivated. The new one is reset, given every pane that already
		/// exists, and then activated; panes added afterwards reach it through AddSplitPane.
		/// </summary>
		private static void OnActivePaneVisualizerChanged(DependencyObject obj,
			DependencyPropertyChangedEventArgs args)
		{
			SplitPresenter splitPresenter = obj as SplitPresenter;
			ActivePaneVisualizerBase previousVisualizer = (ActivePaneVisualizerBase) args.OldValue;
			ActivePaneVisualizerBase currentVisualizer = (ActivePaneVisualizerBase) args.NewValue;

			if (previousVisualizer != null)
			{
				previousVisualizer.Deactivate();
			}

			if (currentVisualizer != null)
			{
				currentVisualizer.Reset();
				foreach (SplitPane pane in splitPresenter.Panes)
				{
					currentVisualizer.AddPane(pane);
				}

				currentVisualizer.Activate();
			}
		}

		public SplitPresenter()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary
			{
				Source = new Uri(GridSplitterDefaultStyle)
			});

			splitterGrid = new Grid();
			splitterGrid.VerticalAlignment = VerticalAlignment.Stretch;
			splitterGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			// splitterGrid is the only child, and every pane and splitter is placed inside it by
			// the split helper.
			AddChild(splitterGrid);
		}

		public string PresenterName { get; set; }

		public ActivePaneVisualizerBase ActivePaneVisualizer
		{
			get
			{
				return (ActivePaneVisualizerBase)GetValue(ActivePaneVisualizerProperty);
			}

			set
			{
				SetValue(ActivePaneVisualizerProperty, value);
			}
		}

		public Style GridSplitterStyle
		{
			get
			{
				return (Style) GetValue(GridSplitterStyleProperty);
			}

			set
			{
				SetValue(GridSplitterStyleProperty, value);
			}
		}

		public KeyboardNavigationMode PaneNavigationMode { get; set; }
		
		public Orientation SplitOrientation
		{
			set
			{
				// The first assignment wins; later values are ignored because the helper already
				// exists.
				if (splitHelper != null)
				{
					return;
				}

				if (value == Orientation.Horizontal)
				{
					// This will result in a horizontally split presenter.
					splitHelper = new HorizontalSplitter(splitterGrid);	
				}
				else
				{
					// This will result in a vertically split presenter.
					splitHelper = new VerticalSplitter(splitterGrid);	
					
				}
				
				// The current GridSplitterStyle is copied into the helper at this moment only.
				splitHelper.GridSplitterStyle = GridSplitterStyle;
			}
		}

		/// <summary>
		/// Assumes every PresenterInfo carries a SplitPresenterContext, which holds for presenters
		/// added through this class's AddPresenter overloads.
		/// </summary>
		private IEnumerable<SplitPane> Panes
		{
			get
			{
				foreach (PresenterInfo info in presenters)
				{
					yield return ((SplitPresenterContext) info.Context).Pane;
				}
			}
		}

		public PresenterInfo AddPresenter(object title, IPresenter newPresenter,
			int index = -1, double paneProportionWeight = 1)
		{
			return AddPresenter(title, newPresenter, null, index, paneProportionWeight);
		}

		/// <summary>
		/// The customization callback runs after the pane has its content and context, so it sees a
		/// fully set-up pane.
		/// </summary>
		public PresenterInfo AddPresenter(object title, IPresenter newPresenter, Action<SplitPane> paneCustomizationCallback,
			int index = -1, double paneProportionWeight = 1)
		{
			PresenterInfo presenterInfo = base.AddPresenter(title, newPresenter, index);
			SplitPane newPane = AddSplitPane(presenterInfo, index, paneProportionWeight);
			if (paneCustomizationCallback != null)
			{
				paneCustomizationCallback(newPane);
			}

			return presenterInfo;
		}

		public override PresenterInfo AddPresenter(object title, IPresenter newPresenter, int index = -1)
		{
			PresenterInfo presenterInfo = base.AddPresenter(title, newPresenter, index);
			AddSplitPane(presenterInfo, index, 1);
			return presenterInfo;
		}

		private SplitPane AddSplitPane(PresenterInfo presenterInfo, int index, double paneProportionWeight)
		{
			if (splitHelper == null)
			{
				SplitOrientation = Orientation.Vertical;
			}

			if (presenterInfo.Presenter is PresenterBase)
			{
				// IsStretched is a helper-wide setting, overwritten by each PresenterBase added
				// before its pane is created.
				splitHelper.IsStretched = ((PresenterBase)presenterInfo.Presenter).IsStretched;
			}

			// The base class has already added the presenter, so -1 means append at the last
			// index. For example, two existing presenters plus the new one gives Count 3, so the
			// index becomes 2.
			if (index == -1)
			{
				index = presenters.Count - 1;
			}

			SplitPane newPane = splitHelper.AddSplitPane(splitterGrid, index, paneProportionWeight);

			if (ActivePaneVisualizer != null)
			{
				ActivePaneVisualizer.AddPane(newPane);
			}

			newPane.Content = presenterInfo.Presenter;

			SplitPresenterContext context = new SplitPresenterContext();
			context.Pane = newPane;
			context.SplitterGrid = splitterGrid;
			presenterInfo.Context = context;

			// We don't need the SplitPane itself to get keyboard focus. It will forward the focus to the
			// presenter it encloses.
			KeyboardNavigation.SetIsTabStop(newPane, false);
			// The focus handler is attached only if ManagesKeyboardFocus is true at this moment;
			// removal checks the flag again.
			if (ManagesKeyboardFocus)
			{
				newPane.IsKeyboardFocusWithinChanged += pane_IsKeyboardFocusWithinChanged;
			}
			
			return newPane;
		}

		public bool MoveToNextPane()
		{
			return MoveRelativeToPane(FocusNavigationDirection.Next);
		}

		public bool MoveToPreviousPane()
		{
			return MoveRelativeToPane(FocusNavigationDirection.Previous);
		}

		/// <summary>
		/// Only the first pane whose content is the presenter is removed. If no pane matches, the
		/// base removal is not called either.
		/// </summary>
		public override void RemovePresenter(PresenterBase presenterToRemove)
		{
			foreach (UIElement child in splitterGrid.Children)
			{
				if (child is SplitPane)
				{
					SplitPane pane = child as SplitPane;
					IPresenter presenter = pane.Content as IPresenter;
					if (presenter == presenterToRemove)
					{
						if (ManagesKeyboardFocus)
						{
							pane.IsKeyboardFocusWithinChanged -= pane_IsKeyboardFocusWithinChanged;
						}
						
						splitHelper.RemoveSplitPane(pane, splitterGrid);
						base.RemovePresenter(presenterToRemove);
						break;
					}
				}
			}
		}

		public List<double> GetProportion()
		{
			// Both proportion methods need the split helper, which exists only after an
			// orientation is set or a pane is added.
			return splitHelper.GetProportions(splitterGrid);
		}

		public void SetProportion(List<double> proportions)
		{
			splitHelper.SetProportions(splitterGrid, proportions);
		}

		public override void UnregisterEventHandlers()
		{
			base.UnregisterEventHandlers();
			foreach (object child in splitterGrid.Children)
			{
				if (child is SplitPane && ManagesKeyboardFocus)
				{
					((SplitPane)child).IsKeyboardFocusWithinChanged -= pane_IsKeyboardFocusWithinChanged;
				}
			}
		}

		protected virtual bool CanMoveToPane(FocusNavigationDirection focusNavigationDirection)
		{
			return true;
		}

		private bool MoveRelativeToPane(FocusNavigationDirection direction)
		{
			int delta = 1;
			if (direction == FocusNavigationDirection.Previous)
			{
				delta = -1;
			}

			// Example with three presenters: from position 2, Next gives 3, which is out of range.
			// In Cycle or Contained mode it wraps to (3+3)%3 = 0. From position 0, Previous wraps
			// to (3-1)%3 = 2. In any other mode the move fails and returns false.
			int newPosition = PresentersView.CurrentPosition + delta;
			if (newPosition < 0 || newPosition >= PresentersView.Count)
			{
				if ((PaneNavigationMode == KeyboardNavigationMode.Cycle || PaneNavigationMode == KeyboardNavigationMode.Contained) && PresentersView.Count > 0)
				{
					newPosition = (PresentersView.Count + newPosition) % PresentersView.Count;
				}
				else
				{
					return false;
				}
			}

			// Focus moves only if the view accepted the new current position.
			if (PresentersView.MoveCurrentToPosition(newPosition))
			{
				MoveFocusToCurrentPresenter();
				return true;
			}

			return false;
		}

		private void pane_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Focus entering a pane makes that pane's presenter the current one, so clicking or
			// tabbing into a pane updates PresentersView.
			if ((bool)e.NewValue)
			{
				log.DebugFormat("Got keyboard focus within {0}", sender);
				MoveToPresenterOf((FrameworkElement)((SplitPane)sender).Content);
			}
		}
		
		/// <summary>
		/// Returns the list of SplitPresenter that is inside the current instance of the SplitPresenter.
		/// </summary>
		public virtual List<SplitPresenter> GetAllSplitPresenterChildrens()
		{
			// Searches the visual tree below this presenter through VisualTreeUtils.
			return VisualTreeUtils.FindAllChildren<SplitPresenter>(this).ToList();
		}
	}
}
