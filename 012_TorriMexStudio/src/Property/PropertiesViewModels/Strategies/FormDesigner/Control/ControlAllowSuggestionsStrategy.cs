/*
 * Makes the allow-suggestions property read-only for any control whose storage attribute is
 * neither ALPHA nor UNICODE, so a DATE control, for example, gets true. For ALPHA and UNICODE
 * controls it returns the default read-only state passed in.
 */
using System;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlAllowSuggestionsStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlAllowSuggestionsStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm,list) { }
        
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // readonly if the control is not of type Alpha or Unicode
            if (list.Attribute != com.torrimex.util.StorageAttributeType.ALPHA &&
                list.Attribute != com.torrimex.util.StorageAttributeType.UNICODE)
                return true;
            else
                return defaultReadOnly;
        }
    }
}
