/*
 * Keeps the columns property always read-only and shows the list's Columns value cast to Int32.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlColumnsStrategy : ControlStrategyBase,IGetPropertyValue, IPropertyReadOnly 
    {
        public ControlColumnsStrategy( ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        { 
        
       
        }
        public object GetPropertyValue(bool specialDisplay)
        {
            // Because of the cast, the grid always receives a boxed Int32.
            return (Int32)list.Columns;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return true; 
        }

    }

}
