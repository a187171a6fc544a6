/*
 * Stores a new form name with trailing whitespace removed, so "Main  " is saved as "Main". A null
 * value throws at TrimEnd, and a non-string value throws at the cast.
 */
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormFormNameStrategy : FormStrategyBase, ISetPropertyData
	{
		public FormFormNameStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			string formName = ((string)newValue).TrimEnd();
			list.FormName = formName;
		}
	}
}
