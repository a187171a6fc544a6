/*
 * Presenter exposing the IDesignerHost it works with.
 */
using System.ComponentModel.Design;

namespace TorriMex.Studio.Forms
{
	public interface IDesignerPresenter
	{
		IDesignerHost DesignerHost { get; }
	}
}
