/*
 * Moves focus to one field of the selected row of a data grid produced by an earlier step. A
 * column number picks the field by position. Otherwise the field is found by validation ID, given
 * directly or worked out per row by a lookup strategy. The ID search walks the row's cells for an
 * element whose binding path resolves, through a ValidationIdProducer over the row's data, to an
 * equal ID. It then focuses that element through the grid's focus helper.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Navigation {
	public class NavigateToField : INavigation {

		static FocusHelper FocusSetter = new FocusHelper();
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private IValidationId validationId;
		private IValidationIDLookupStrategy validationIDLookupStrategy;
		/// <summary>
		/// -1 means no column was given, and Execute uses that to choose between the two kinds of
		/// lookup.
		/// </summary>
		private int columnNumber = -1;

		public NavigateToField(int columnNumber) {
			this.columnNumber = columnNumber;
		}

		public NavigateToField(IValidationIDLookupStrategy validationIDLookupStrategy) {
			this.validationIDLookupStrategy = validationIDLookupStrategy;
		}

		public NavigateToField(IValidationId validationId) {
			this.validationId = validationId;
		}

		public object Execute(object precedingNavigationTarget) {
			if (columnNumber != -1) {
				return NavigateByColumnNumber(precedingNavigationTarget);
			} else {
				return NavigateByValidationId(precedingNavigationTarget);
			}
		}

		private object NavigateByValidationId(object precedingNavigationTarget) {
			log.Debug("Navigating to field with ID " + validationId);

			DataGrid dataGrid = precedingNavigationTarget as DataGrid;
			if (dataGrid == null) {
				throw new OperationCanceledException("The " + GetType().Name + " must be executed on a DataGrid");
			}

			// The selected item must be a HierarchyItemView; its data supplies the validation IDs
			// for the binding paths.
			var data = ((HierarchyItemView)dataGrid.SelectedItem).Data;
			var validationIdProducer = new ValidationIdProducer(data as IPropertyListContainer);

			// The container exists only for a generated row; when none is returned, navigation is
			// cancelled.
			DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(dataGrid.SelectedIndex) as DataGridRow;
			if (row == null) {
				throw new OperationCanceledException("Failed retrieving selected row.");
			}

			if (validationIDLookupStrategy != null) {
				// The strategy's ID is stored in the field, replacing any ID from the constructor,
				// and it is the one later compared and logged.
				this.validationId = validationIDLookupStrategy.GetValidationID(row);
				if (this.validationId == null) {
					throw new NavigationAbortException("Failed retrieving validationID.");
				}
			}

			FrameworkElement elem = null;
			try {
				elem = row.GetVisualChild<DataGridCellsPresenter>() // Obtain the cells presenter
					.GetVisualChild<FrameworkElement>(c => MatchValidationId(c, validationIdProducer, this.validationId), SearchOrder.FirstToLast); // Obtain the write element in the line

			} catch (Exception e) {
				// A failure while searching the visual tree is logged and then treated like
				// finding no match.
				log.Error(e);
			}

			if (elem == null) {
				throw new OperationCanceledException("Failed finding an element with validation Id " + this.validationId);
			}

			// Giving the grid the focus when a single formatted value element doesn't have focus is a bug in Studio.
			// In order to avoid flaws on cake level we will fix it here.

			if (!DataGridNavigationFocusHelper.GetFocusHelper(dataGrid).MoveFocusTo(elem)) {
				// A focus failure aborts the whole path, whereas a missing element only cancels
				// this step and lets the path continue.
				throw new NavigationAbortException("Failed focusing the element " + elem + " of field " + validationId);
			}

			return elem;
		}

		/// <summary>
		/// Returns the path of the plain binding on the element's editable, content or text
		/// property, or null when there is no such property or no such binding.
		/// </summary>
		private string GetBindingExpression(FrameworkElement c) {
			var targetProperty = GetTargetProperty(c);
			if (targetProperty == null) {
				return null;
			}

			var bindingExpression = BindingOperations.GetBindingExpressionBase(c, targetProperty) as BindingExpression;
			if (bindingExpression == null) {
				return null;
			}

			return bindingExpression.ParentBinding.Path.Path;
		}

		private bool MatchValidationId(FrameworkElement c, ValidationIdProducer validationIdProducer, IValidationId validationId) {
			string bindingExpressionBase = GetBindingExpression(c);

			if (bindingExpressionBase == null) {
				return false;
			}

			// Example: a text box bound to Data.Name yields Name, which is looked up as it is.
			if (bindingExpressionBase.StartsWith("Data.")) {
				bindingExpressionBase = bindingExpressionBase.Substring("Data.".Length);
			} else {
				// This element has a directly-bound DataContext or something like it. Look for its ancestors and add the Data.
				// part back to the binding.
	
				string ancestorsBindingExpression = null;
				ContentControl cc = null;

				// Climbs through ContentControl ancestors until one is bound under Data. With an
				// element bound to City inside a content control bound to Data.Address, the path
				// becomes Address.City. The climb also stops at a DataGridCell, at an ancestor
				// with any other binding, or when no ancestor remains; in those cases the path
				// stays unprefixed.
				do {
					cc = c.GetAncestor<ContentControl>();
					if (cc != null) {
						ancestorsBindingExpression = GetBindingExpression(cc);
						if (ancestorsBindingExpression != null && ancestorsBindingExpression.StartsWith("Data.")) {
							ancestorsBindingExpression = ancestorsBindingExpression.Substring("Data.".Length);
							bindingExpressionBase = ancestorsBindingExpression + "." + bindingExpressionBase;
						} else {
							c = cc;
						}
					}
				} while (cc != null && (String.IsNullOrEmpty(ancestorsBindingExpression) && !(cc is DataGridCell)));
			}

			Object propertyOwner = null;
			var foundValidationId = validationIdProducer.FindValidationId(bindingExpressionBase, ref propertyOwner);
			log.LogMessage(log4net.Core.Level.Finer, "Validation ID of element {0} bound to {1} is {2}", c, bindingExpressionBase, foundValidationId);

			if (foundValidationId == null) {
				return false;
			}

			// Matches only when the producer finds an ID and that ID equals the wanted one.
			return foundValidationId.Equals(validationId);
		}

		/// <summary>
		/// The editable property is checked first, so a content control that has one is matched on
		/// it rather than on its content.
		/// </summary>
		private DependencyProperty GetTargetProperty(FrameworkElement c) {
			if (c.HasEditableProperty()) {
				return c.GetEditableProperty();
			} else if (c is ContentControl) {
				return ContentControl.ContentProperty;
			} else if (c is TextBlock) {
				return TextBlock.TextProperty;
			}
			return null;
		}

		private object NavigateByColumnNumber(object precedingNavigationTarget) {
			log.Debug("Navigating to field #" + columnNumber);

			DataGrid dataGrid = precedingNavigationTarget as DataGrid;
			if (dataGrid == null) {
				throw new OperationCanceledException("The " + GetType().Name + " must be executed on a DataGrid");
			}

			// Sets the current cell on the selected row. Column numbers start at one; a column number outside Columns throws.
			dataGrid.CurrentCell = new DataGridCellInfo(dataGrid.SelectedItem, dataGrid.Columns[columnNumber - 1]);

			// Returns the element FocusManager reports as focused for the grid after the current
			// cell changes, which may be null.
			var result = FocusManager.GetFocusedElement(dataGrid);
			log.Debug("Currently focused on " + result);
			return result;
		}

		private class FocusHelper {
			private int initialWaitMillis = 10;

			/// <summary>
			/// Retries Focus at a fixed interval until it succeeds or the timeout passes, with the
			/// timeout raised to at least the current wait. On success, the total time waited
			/// becomes the wait for later calls. Starting at 10 ms and succeeding on the third try
			/// sets it to 30 ms, so the next call sleeps 30 ms per try.
			/// </summary>
			public bool SetFocus(FrameworkElement targetElement, int timeoutMillis) {
				if (timeoutMillis < initialWaitMillis) {
					timeoutMillis = initialWaitMillis;
				}
				int waitMillis = initialWaitMillis;
				int totalWaited = 0;
				do {
					System.Threading.Thread.Sleep(waitMillis);
					totalWaited += waitMillis;
					if (targetElement.Focus()) {
						initialWaitMillis = totalWaited;
						return true;
					}
				} while (totalWaited < timeoutMillis);
				return false;
			}
		}
	}
}
