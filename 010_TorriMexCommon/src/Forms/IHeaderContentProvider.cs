using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Forms
{
	/// <summary>
	///   Defines a provider for the header of a Dialog.
	/// </summary>
    public interface IHeaderContentProvider
    {
        /// <summary>
        ///   Gets/sets the contained presenter object
        /// </summary>
        Control HeaderContentPresenter { get; set; }
    }
}
