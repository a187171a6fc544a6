/*
 * Grid column that fills a whole row with one template and handles focus and keyboard navigation
 * inside it. The same selector chooses both the display and the editing template. Each generated
 * cell gets preview mouse and key handlers. A click on an Expander toggles it. Any other click
 * moves focus to the nearest focusable element, searching from the click point upward. Tab is
 * swallowed so the grid does not move between cells, and HandleTab moves focus around in a cycle
 * instead. HandleKeyboardNavigation moves focus to the element in the new cell whose layout centre
 * is nearest the last focused element.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.Utils;

using log4net;

using Rect = System.Windows.Rect;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
	public class SingleColumn : DataGridTemplateColumn, IValidatableContainer
	{
		static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Constructors
		/// <summary>
		/// Display and editing share one selector, so a cell keeps the same template whether or not
		/// it is being edited. ValidationRules starts out empty.
		/// </summary>
		public SingleColumn(DataGrid ownerDataGrid, DataTemplateSelector templateSelector)
		{
			OwnerDataGrid = ownerDataGrid;
			CellEditingTemplateSelector = templateSelector;
			CellTemplateSelector = CellEditingTemplateSelector;

			ValidationRules = new ObservableCollection<IExtendedValidationRule>();
		}
		#endregion

		#region DataGridColumn overrides
		/// <summary>
		/// The handlers are attached to every cell this column generates, each time an element is
		/// generated for it.
		/// </summary>
		protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
		{
			var elem = base.GenerateElement(cell, dataItem);
			cell.PreviewMouseDown += DataGridCell_PreviewMouseDown;
			cell.PreviewKeyDown += DataGridCell_PreviewKeyDown;
			return elem;
		}
		#endregion

		#region Current cell navigation event handlers
		private static void DataGridCell_PreviewMouseDown(object sender, MouseButtonEventArgs eventArgs)
		{
			LoggingExtensions.LogSeparator(Log, log4net.Core.Level.Debug);
			Log.DebugFormat("Mouse down on single column: sender = {0}, source = {1}, original source = {2}",
				sender, eventArgs.Source, eventArgs.OriginalSource);

			FrameworkElement source = eventArgs.Source as FrameworkElement;

			// Only SingleColumn cells are handled, so the handlers do nothing if the cell's column
			// is anything else.
			if (((DataGridCell)sender).Column is SingleColumn)
			{
				var expander = source as Expander;
				if (expander != null)
				{
					expander.IsExpanded = !expander.IsExpanded;
					// Marking the click handled keeps it from going further once the expander has
					// been toggled.
					eventArgs.Handled = true;
					return;
				}

				var originalElem = eventArgs.OriginalSource as FrameworkElement;		// Might be the scrollViewer....
				if (originalElem != null)
					TryFocus(originalElem);
			}
		}

		/// <summary>
		/// Starts at the nearest input element at or above elem and climbs through parent input
		/// elements until one accepts focus or none is left.
		/// </summary>
		private static void TryFocus(FrameworkElement elem)
		{
			elem = VisualTreeUtils.FindFirstParentOrSelfInputElement(elem);

			bool focused = false;
			while (!focused)
			{
				focused = elem.Focus() || elem.Focus();
				if (focused)
					break;

				elem = VisualTreeUtils.FindFirstParenInputElement(elem);
				if (elem == null)
					break;
			}
		}

		private static void DataGridCell_PreviewKeyDown(object sender, KeyEventArgs eventArgs)
		{
            // Tab and Shift+Tab are marked handled for SingleColumn cells so the grid's own
            // cell-to-cell Tab handling does not run. Tab with Ctrl or Alt passes through.
            if ( eventArgs.Key == Key.Tab )
            {
                if ( Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.Shift )
                {
                    // Inside edit mode we are responsible for the navigation...
                    if ( ((DataGridCell)sender).Column is SingleColumn )
                        eventArgs.Handled = true;
                }
            }
		}
		#endregion

		public DataGrid						OwnerDataGrid { get; set; }

		public ObservableCollection<IExtendedValidationRule> ValidationRules { get; private set; }

		public T GetOldValue<T>(object item)
		{
			return default(T);
		}

		public T GetNewValue<T>()
		{
			return default(T);
		}

		public string GetBindingPath( object dataItem )
		{
			return string.Empty;
		}

		public void HandleTab( FocusNavigationDirection direction )
		{
			// Move focus to next.
			TabNavigationHelper.MoveFocusToNextItemCircular( direction );
		}

		/// <summary>
		/// A null newCell falls back to the owning grid's first editable cell. Focus goes to the
		/// focusable descendant of the cell's first Panel whose layout centre is closest to that of
		/// lastFocusedElement. Because the test is &lt;=, a tie goes to the later element in the
		/// list. With a null lastFocusedElement the reference point is (0,0).
		/// </summary>
		public void HandleKeyboardNavigation( DataGridCell newCell, FrameworkElement lastFocusedElement )
		{
			if ( newCell == null )
				newCell = ((DataGrid)DataGridOwner).GetFirstEditableCell();

			if ( newCell.Column is SingleColumn )
			{
				// The cell takes focus first, so focus stays in the cell even when no Panel or
				// focusable child is found.
				newCell.Focus();
				Panel first = VisualTreeUtils.GetFirstChildOfType<Panel>( newCell.Content as ContentPresenter );
				if ( first != null )
				{
					var all = VisualTreeUtils.FindChildren<FrameworkElement>( first ).Where( (e) => e.Focusable ).ToArray();
					double d = double.MaxValue;
					FrameworkElement toFocus = null;
					var lastCenter = GetCenter(lastFocusedElement);
					for ( int i = 0; i < all.Length; i++ )
					{
						var f = all[i];
						var center = GetCenter(f);
						var dist = GetDistance(lastCenter, center);
						if ( dist <= d )
						{
							d = dist;
							toFocus = f;
						}
					}
					if ( toFocus != null )
						toFocus.Focus();
				}
			}
		}

		/// <summary>
		/// Returns the midpoint of the layout slot that the parent reserved for the element. For
		/// example, a slot with Left 10, Right 30, Top 0 and Bottom 20 gives (20, 10). A null
		/// element gives (0, 0).
		/// </summary>
		private Point GetCenter(FrameworkElement element)
		{
			Point res = new Point();
			if ( element == null )
			{
				return res;
			}

			Rect r = System.Windows.Controls.Primitives.LayoutInformation.GetLayoutSlot( element );
			res.X = ( r.Left + r.Right ) / 2;
			res.Y = ( r.Bottom + r.Top ) / 2;
			return res;
		}

		/// <summary>
		/// Get distance between 2 points in a layout space.
		/// </summary>
		/// <param name="p1">First point.</param>
		/// <param name="p2">Second point.</param>
		/// <returns>The distance between the given points.</returns>
		private double GetDistance(Point p1, Point p2)
		{
			double dx = p1.X - p2.X;
			double dy = p1.Y - p2.Y;
			// For example, (0,0) and (3,4) give a distance of 5.
			return Math.Sqrt( dx * dx + dy * dy );
		}

		public bool HandleVerticalNavigationKey( KeyEventArgs keyArgs )
		{
			// Navigation is usually handled by the inner template (like expandableText)
			// Navigation is ok in textboxes
			if( keyArgs.OriginalSource is TextBox )
				return true;
			return false;
		}
	}
}
