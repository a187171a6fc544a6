/*
 * Property-grid editor that opens the frames layout dialog. It preselects the layout stored in the
 * container's property list and uses an OK/Cancel content provider titled with the frames-layout
 * resource string.
 */
using System;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.FrameSets;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Common.Forms;

namespace TorriMex.Studio.Program.FrameSets
{
	public class FramesLayoutUiEditor : UIEditorDialog
	{
        public FramesLayoutUiEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
		{
			
		}

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The context, provider and value arguments are ignored; the current layout is read
            // from container.PropList.FramesLayout each time.
            return new FramesLayoutDialog(new OKCancelContentProvider(null) { ContentPresenter = new FramesLayoutPresenter(container.PropList.FramesLayout), Title = Studio.Properties.Resources.DitdefStrFramesLayout_s });
        }
	}
}
