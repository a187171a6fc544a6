using System.Windows;
using System.Windows.Input;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.Input;
using TorriMex.Common.Utils;
using Torrimex.iBolt.Common.ZoomManager;
using System;
using System.Windows.Controls;
using System.Reflection;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.Controls
{
	/// <summary>
	/// Exposes IBolt zooming capability to other windows of the editor.
	/// </summary>
	/// <remarks>
	/// The class exposes <see cref="ZoomIn(TorriMex.Common.Controls.Zoomable)">service</see> of so called 'iBolt window-zoom' as a <see cref="ZoomHandler">method</see>.
	/// Hopefully, the only world that an inheriting class should known about the IBolt window-zoom is that it <see cref="System.Windows.UIElement.RaiseEvent">routes</see>
	/// its <see cref="TorriMex.Common.Controls.Zoomable.ZoomEvent">event</see> in order to resolve its subject and activate the point and window which is capable to handle
	/// the zoom event (by calling the ZoomHandler).
	/// </remarks>
	public class ContentPresenterBase : UserControl
	{
		public ContentPresenterBase()
		{

			// Text-box selection behaviour is switched on for everything hosted in this presenter.
			TextBoxSelector.SetApply(this, true);
			AddHandler(Zoomable.ZoomEvent, new RoutedEventHandler(ZoomHandler));
		}

		#region IBolt zooming handler (By Window)
		/// <summary>
		/// Hand over the current window-zoom event handling, by forwarding the ZoomEvent to the zoomable object
		/// which keyboard-focuses is in.
		/// </summary>
		/// <remarks>
		/// The Specialedit manager of an inheriting class (or the specialzies child controls called by its SpecialDataGrid member)
		/// are supposed to handle the inherited ZoomHandler method which may eventually utilized of iBolt's or their own infra-structure
		/// to open a new child editing window.
		/// </remarks>
		/// <remarks>
		/// Note, zooming to the related child editor, may also be applicable by the zoomable-object's own window (rather that this ContentPresenterBase class).
		/// </remarks>
		public void ZoomIn()
		{

			bool zoomExecuted = false;

			// zoomExecuted records whether any zoom event was raised while the command ran, but
			// the result is never returned.
			RoutedEventHandler ret = (object obj, RoutedEventArgs args) =>
			{
				zoomExecuted = true;
			};

			// handledEventsToo is true, so the flag is set even when ZoomHandler has already
			// marked the event handled.
			AddHandler(Zoomable.ZoomEvent, ret, true);
			// The zoom command runs with a null target, so it is routed from the current keyboard
			// focus.
			CommonCommands.ZoomCommand.Execute(null, null);
			RemoveHandler(Zoomable.ZoomEvent, ret);
		}

		public bool CanZoomIn()
		{
			// Without a focus scope or a focused element nothing can be zoomed.
			DependencyObject scope = FocusManager.GetFocusScope(this);
			if (scope == null)
			{
				return false;
			}
			IInputElement elem = FocusManager.GetFocusedElement(scope);
			if (elem == null)
			{
				return false;
			}
			return CommonCommands.ZoomCommand.CanExecute(null, elem);
		}

		public bool CanZoomIn(TorriMex.Common.Controls.DataGrid.DataGrid dataGrid)
		{
			Zoomable zoomable = GetZoomableElement(dataGrid);
			return zoomable != null && CommonCommands.ZoomCommand.CanExecute(null, zoomable.Content as IInputElement);
		}

		/// <remarks> for test purposes </remarks>
		public Zoomable GetZoomableElement(TorriMex.Common.Controls.DataGrid.DataGrid dataGrid)
		{
			DependencyObject scope = FocusManager.GetFocusScope(this);
			if (scope == null)
			{
				return null;
			}
			IInputElement elem = FocusManager.GetFocusedElement(scope);
			if (elem == null)
			{
				return null;
			}
			if (elem is DataGridCell)
			{
				// The current cell is assigned twice because a single assignment can leave
				// CurrentCell null after the first time.
				dataGrid.CurrentCell = new DataGridCellInfo(elem as DataGridCell);
				dataGrid.CurrentCell = new DataGridCellInfo(elem as DataGridCell); // hack: to fix the fact that after first time the currentCell is null (for unknown reasons)
				// BeginEdit puts the cell into edit mode so that its Zoomable editor exists in the
				// visual tree to be found.
				dataGrid.BeginEdit();
				// The search starts at the focused cell, so only a Zoomable inside that cell is
				// returned.
				return Torrimex.iBolt.Common.Utils.FindControlByType<Zoomable>(elem as DependencyObject);
			}
			return null;
		}
		/// <summary>
		/// Raising ZoomEvent to run the ZoomHandler.
		/// </summary>
		/// <param name="zoomable"></param>
		public void ZoomIn(Zoomable zoomable)
		{
			if (zoomable == null)
			{
				return;
			}
			zoomable.RaiseEvent(new RoutedEventArgs(Zoomable.ZoomEvent, zoomable.Content));
		}
		/// <remarks>
		/// The response is given by the infra-stucture which intended to be inherited and completed by the iBolt types (that are
		/// by project's conrete-presenter class and the concrete-child sub-editor contained in it).
		/// In method's simplified mode, the sender-parameter is the control which raise the zoom event
		/// and it's info reveals to app-designer what to do, in order to service the event.
		/// </remarks>
		/// <param name="sender">The control which raised the ZoomEvent</param>
		/// <param name="args">Zoom event arguments</param>
		/// <remarks>
		/// To handle the Zoom event by a client has to override the ZoomHandler method
		/// and handle there the server side request to open an editor.
		/// </remarks>
		protected virtual void ZoomHandler(object sender, RoutedEventArgs args)
		{
			FrameworkElement zoomedControl = args.OriginalSource as FrameworkElement;
			var info = GetZoomableInfo(zoomedControl) as ZoomableInfo;
			if (info == null)
			{
				return;
			}

            
            // An ExpressionPropertyPath that does not lead to a non-null iBExpressionExt leaves
            // the event unhandled.
            iBExpressionExt dataContext = GetDataContextExpression(zoomedControl, info);
            if (dataContext == null)
            {
                return;
            }
	
           
            switch (info.ZoomType)
			{
				case ZoomType.Expression:
					dataContext.StudioUtils.ShowExpressionEditor(dataContext, false, info.ComponentName, info.GroupName, info.LableName);
					break;
				case ZoomType.Picklist:
					dataContext.StudioUtils.ShowPickList(dataContext, info.Filters);
					break;
			}
			// The event is marked handled even for a zoom type that has no case here.
			args.Handled = true;
		}

		private iBExpressionExt GetDataContextExpression(FrameworkElement zoomedControl, ZoomableInfo info)
		{
			// The path is dotted and walked one property at a time, for example "A.B" reads A from
			// the DataContext and then B from that value.
			string[] properties = info.ExpressionPropertyPath.Split('.');
			object dataContext = zoomedControl.DataContext;
			Type type = zoomedControl.DataContext.GetType();
			PropertyInfo prop = null;
			foreach (var currProp in properties)
			{
				if (prop != null)
				{
					// The value of the previous property becomes the object on which the next
					// property name is looked up.
					dataContext = prop.GetValue(dataContext, null);
					type = dataContext.GetType();
				}
				// A name that does not exist leaves prop null, and that makes the next step of the
				// walk use the type of the same object again.
				prop = type.GetProperty(currProp);
			}
			if (prop != null)
			{
				return (iBExpressionExt)prop.GetValue(dataContext, null);
			}
			return null;
		}

		protected object GetZoomableInfo(DependencyObject element)
		{
			object info = null;
			if (Zoomable.GetZoomType(element) != null)
			{
				info = Zoomable.GetZoomType(element);
			}
			return info;
		}
		#endregion
	}
}
