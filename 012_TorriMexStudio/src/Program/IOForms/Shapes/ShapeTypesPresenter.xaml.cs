/*
 * Code-behind for the shape type selection view. The two-argument constructor binds it to a new
 * ShapeTypesViewModel built from the current and supported shape masks, and IsDirty exposes that
 * view model's dirty flag.
 */
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Program.IOForms.Shapes
{
	public partial class ShapeTypesPresenter : PresenterBase
	{
		#region Constructors

		public ShapeTypesPresenter()
		{
			InitializeComponent();
		}

		public ShapeTypesPresenter(ushort shapes, ushort supportedShapes)
		{
			InitializeComponent();
			DataContext = new ShapeTypesViewModel(shapes, supportedShapes);
		}

		#endregion

		#region Event Handlers

		void PresenterBase_Loaded(object sender, RoutedEventArgs e)
		{
			itemsControl1.Focus();
            // Focus on the first check box is deferred to ContextIdle priority so the items
            // control has generated its check boxes by then; if none is found, the step is
            // skipped.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
				{
					var item = VisualTreeUtils.GetFirstChildOfType<CheckBox>(itemsControl1);
					if (item != null)
					{
						item.Focus();
					}
				}));
		}

		#endregion

        #region Public Properties

        public bool IsDirty
        {
            get
            {
                return ((ShapeTypesViewModel)DataContext).IsDirty;
            }

        }
        #endregion
    }
}
