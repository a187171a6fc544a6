/*
 * Makes the frameset spacing property read-only whenever the form's FramesetBorder flag is off,
 * and editable whenever it is on.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.Utils;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormFramesetSpaceingStrategy : FormStrategyBase, IPropertyReadOnly
	{
		public FormFramesetSpaceingStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// defaultReadOnly is ignored. With FramesetBorder set, spacing is editable even if the
			// caller's default was read-only.
			bool isReadOnly = false;
			if (!list.FramesetBorder)
				isReadOnly = true;
			return isReadOnly;
		}
	}
}
