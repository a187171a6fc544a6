/*
 * Abstract base that holds only a settable NotSupportedMessage text and no behavior.
 */
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Logger;

namespace TorriMex.iBolt.Search
{
    public abstract class SearchData
    {
        #region Methods

        public string NotSupportedMessage { get; set; }

        #endregion // Methods
    }
}
