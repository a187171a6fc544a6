/*
 * Designer component exposing custom type description and its DesignerComponentPeer.
 */
using System.ComponentModel;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
namespace TorriMex.Studio.FormDesignerControls
{
	public interface IDesignerComponent : ICustomTypeDescriptor
	{
		DesignerComponentPeer DesignerComponentPeer { get; }
	}
}
