/*
 * Controls the Font property. Text controls lock the value but always offer an expression. OLE
 * controls, and rich text controls that are not rich client ones, offer no expression. Editing
 * uses a font selection editor and display uses an Int64 converter. Static GUI0 and GUI1 controls
 * that show RTF text as static hide the property.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using System.Drawing.Design;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {

    public class ControlFontStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyHasExpression, IPropertyUIEditor, IPropertyDisplay, IPropertyVisible
    {
        private IPropertyListContainer container;

        public ControlFontStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (list.ModelType.IsTextCtrl())
            {
                return true;
            }
            return false;
        }

        public bool PropertyHasExpression(bool defaultHasExpression)
        {
            bool bReturn = defaultHasExpression;
            // The text control check comes first, so a text control gets an expression even if it
            // also matches the OLE or rich text case.
            if (list.ModelType.IsTextCtrl())
                bReturn = true;
            else if (list.ModelType.IsOle() || list.IsRichText() && !list.ModelType.IsRichClientCtrl())
                bReturn = false;
            return bReturn;
        }

        public UITypeEditor GetEditor()
        {
            return new FontSelectionUIEditor(container, PropType.Font);
        }

        public TypeConverter GetConverter()
        {
            return new DisplayConverters.Int64Converter();
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Only the two static model types are tested. Any other control, or a static one
            // without RTF text, keeps the default visibility.
            if (list.ModelType == ModelType.CtrlGui0Static || list.ModelType == ModelType.CtrlGui1Static)
            {
                if (list.IsRtfTextAsStatic())
                {
                    return false;
                }
            }
            return defaultVisibility;
        }
    }

}
