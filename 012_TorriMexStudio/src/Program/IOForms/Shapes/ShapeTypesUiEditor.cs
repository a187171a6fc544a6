/*
 * Opens the shape type selection dialog for a property editor. The presenter is wrapped in
 * OK/Cancel and revertible providers, and it receives the control's current static type and the
 * mask of shape types it may use.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property.PropertiesPresenters;

namespace TorriMex.Studio.Program.IOForms.Shapes
{
    public class ShapeTypesUiEditor : UIEditorDialog
    {
		public ShapeTypesUiEditor(IPropertyListContainer container, Property.PropType propType) : base(container, propType)
		{
		}

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
          	int availableStaticTypes;
		  	// Static text controls get a fixed mask of 97; other models get the sum of all
		  	// ShapeTypes values with the 128 bit cleared.
		  	if (container.PropList.ModelType == Property.ModelType.CtrlTextStatic)
		    	availableStaticTypes = 97;
			else
			{
				availableStaticTypes = (Enum.GetValues(typeof(com.torrimex.util.ShapeTypes)).Cast<int>()).Sum();
				availableStaticTypes &= ~128;
			}			
			
			return new SelectShapeTypesDialog(
				new ShapeSelectionDialogContentProvider(
					new OKCancelContentProvider(null) {
						ContentPresenter = new ShapeTypesPresenter(container.PropList.StaticType, (ushort)availableStaticTypes),
						Title = Resources.StaticType_s }));
		}
    }
}
