/*
 * Holds the text and type of one remark and converts it to and from the native REMARK struct,
 * passing the text as an ANSI string in COM task memory.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Program
{
    public class Remark : TableDataElementBase<StudioDllWrapper.REMARK>
    {
        #region IDataElement Implementation

        private string text;

        [PropertyUsedInHashCode]
        public string Text
        {
            get { return text; }
            set
            {
                String remarkOldValue = this.Text;
                // Trailing whitespace is trimmed before the comparison. Assigning "note  " when
                // Text is "note" therefore changes nothing and raises no notification. A null
                // value throws here.
                String remarkNewValue = value.TrimEnd();
                if (!remarkNewValue.Equals(remarkOldValue))
                {
                    text = remarkNewValue;
                    OnPropertyChanged("Text");
                }
            }
        }
        public com.torrimex.util.RemarkType RemarkType_ { get; set; }
        public int PropListIdx { get; set; }
        public override int HeaderIsn { get; set; }
        public override int Isn { get; set; }

        #endregion

        #region TableDataElementBase Implementation

        protected override void ConvertFromDllElement(StudioDllWrapper.REMARK dllElement)
        {
            // Loading goes through the Text setter, so the stored text is trimmed. Isn and
            // HeaderIsn are not read from the native record.
            Text = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Text);
            RemarkType_ = (com.torrimex.util.RemarkType)dllElement.RemarkType;
            PropListIdx = dllElement.PropListIdx;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.REMARK dllElement)
        {
            // The ANSI buffer is allocated here and its pointer is handed to the native struct;
            // this class does not free it.
            dllElement.Text = Marshal.StringToCoTaskMemAnsi(Text);
            dllElement.RemarkType = (int)RemarkType_;
            dllElement.PropListIdx = PropListIdx;
        }

        #endregion
    }
}
