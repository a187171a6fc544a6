/*
 * Hides this form property from the property grid outright, because IsVisible returns false
 * whatever default visibility it is given.
 */
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormContextMenuOld1Strategy : FormStrategyBase, IPropertyVisible
	{
		public FormContextMenuOld1Strategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }
	
		public bool IsVisible(bool defaultVisibility)
		{
			return false;
		}
	}
}
