/*
 * Holds one data view source record and moves it across the native boundary. ConvertFromDllElement
 * copies Isn, Type, Idx and PropListIdx out of the native DATAVIEWSRC struct, and
 * ConvertToDllElement writes the same four fields back. Three read-only flags test Type for the
 * main, DSQL and declaration kinds.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Program
{
    public class DataviewSrc : TableDataElementBase<StudioDllWrapper.DATAVIEWSRC>
    {
        public DataviewType Type { get; set; }
        public int Idx { get; set; }
        public int PropListIdx { get; set; }

        #region IDataElement Implementation
        
        public override int HeaderIsn { get; set; }
        public override int Isn { get; set; }

        #endregion

        #region TableDataElementBase Implementation

        protected override void ConvertFromDllElement(StudioDllWrapper.DATAVIEWSRC dllElement)
        {
            Isn = dllElement.Isn;
            // The native Type field is cast straight to DataviewType with no range check.
            // HeaderIsn is not touched by either conversion.
            Type = (com.torrimex.util.DataviewType)dllElement.Type;
            Idx = dllElement.Idx;
            PropListIdx = dllElement.PropListIdx;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.DATAVIEWSRC dllElement)
        {
            dllElement.Isn = Isn;
            // Type is narrowed to char on the way out, so every DataviewType value stored here
            // must fit in a char.
            dllElement.Type = (char)Type;
            dllElement.Idx = Idx;
            dllElement.PropListIdx = PropListIdx;
        }

        #endregion

        public bool IsMainSource
        {
            get
            {
                return Type == DataviewType.MAIN;
            }
        }
        public bool IsDsql
        {
            get
            {
                return Type == DataviewType.DSQL;
            }
        }
        
        public bool IsDeclaration
        {
            get
            {
                return Type == DataviewType.DECLARATION;
            }
        }
    }
}
