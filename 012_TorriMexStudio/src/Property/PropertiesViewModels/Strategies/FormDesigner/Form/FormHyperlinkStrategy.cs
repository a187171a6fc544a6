/*
 * Makes the hyperlink property read-only on every form whose model type is not an HTML form.
 * Because defaultReadOnly is ignored, HTML forms are editable here regardless of the default.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormHyperlinkStrategy : FormStrategyBase, IPropertyReadOnly
	{
		public FormHyperlinkStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			if (!list.ModelType.IsHtmlForm())
				isReadOnly = true;
			return isReadOnly;
		}
	}
}
