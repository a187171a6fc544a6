/*
 * Navigation step that focuses the first child of the property grid's internal view whose type is
 * a nested PropertyGridView type. When that child is a TextBox, all of its text is selected. The
 * preceding target is passed on unchanged.
 */
using System;
using System.Reflection;
using TorriMex.Studio.Property;
using System.Windows.Forms;

namespace TorriMex.Studio.Navigation {
	/// <summary>
	/// Switch focus in the property grid to a value of a specific property
	/// </summary>
	internal class NavigateToPropertyGridValue : INavigation {
		private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private StudioPackageBase package;
		public NavigateToPropertyGridValue(StudioPackageBase package) {
			this.package = package;
		}

		public object Execute(object precedingNavigationTarget) {
			PropertyGrid propertyGrid = precedingNavigationTarget as PropertyGrid;
			// Falls back to the package's property grid when the preceding target is not a
			// PropertyGrid.
			if(propertyGrid==null) {
				propertyGrid = package.PropertyGrid;
			}
			log.Debug("Navigating to propertygrid value");
			foreach (Control control in PropertyGridHelper.FindPropertyGridView(propertyGrid).Controls) {
				if (control.GetType().FullName.Contains("System.Windows.Forms.PropertyGridInternal.PropertyGridView+")) {
					control.Focus();
					if (control is TextBox) {
						((TextBox)control).SelectAll();
					}
					break;
				}
			}
			return precedingNavigationTarget;
		}
	}
}
