/*
 * Controls the Line Width property: its visibility, read-only state and a display converter built
 * over the property list. Text line controls show it only when StudioEnvironment.IsJapanese is
 * true. GUI1 controls that show RTF text as static hide it, and other controls keep the default
 * visibility.
 */
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using TorriMex.Studio.Environment;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlLineWidthStrategy : ControlStrategyBase, IPropertyVisible, IPropertyReadOnly, IPropertyDisplay
    {

        public ControlLineWidthStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {

        }
        public bool IsVisible(bool defaultVisibility)
        {
            if (list.ModelType.IsTextCtrl() && list.ModelType.IsLine())
            {
                return TorriMex.Studio.Environment.StudioEnvironment.IsJapanese;
            }
            else if ((list.ModelType.IsGui1Ctrl()) && list.IsRtfTextAsStatic())
            {
                return false;
            }
            return defaultVisibility;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Outside HTML forms, the width locks for any non-solid line style, any 3D style, or
            // static text in a GUI0, GUI1 or text control. HTML form controls never lock it.
            if (!list.ModelType.IsHtmlForm())
            {
                //for fixing bug #707131
                if (list.LineStyle != CtrlLineType.SOLID || list.Style3d.Is3D() ||// CtrlLineTypes default value = 1 or CtrlStyle3D_Default
                    ((list.ModelType.IsGui0Ctrl() || list.ModelType.IsGui1Ctrl() || list.ModelType.IsTextCtrl()) &&
                    list.ModelType.IsStatic() && list.IsStaticText()))
                {
                    return true;
                }
            }
            return false;
        }

        public TypeConverter GetConverter()
        {
            return new LineWidthDisplayConverter(list);
        }
    }
}
