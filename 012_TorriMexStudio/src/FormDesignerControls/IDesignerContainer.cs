/*
 * Holds the list of designer forms plus settable current editable and zoomed forms.
 */
using System.Collections.Generic;

namespace TorriMex.Studio.FormDesignerControls
{
	public interface IDesignerContainer
	{
		DesignerForm CurrentEditableForm
		{
			get;
			set;
		}

		DesignerForm ZoomedForm
		{
			get;
			set;
		}

		List<DesignerForm> FormsList { get; }
	}
}
