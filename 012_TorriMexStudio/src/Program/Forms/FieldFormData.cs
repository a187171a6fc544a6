/*
 * Declares two delegates that build a PresenterBase designer: one from a FormData, the other from
 * a list of IO forms.
 */
namespace TorriMex.Studio.Program.Forms
{
	using System.Runtime.CompilerServices;
	using TorriMex.Studio.Forms;
	using TorriMex.Studio.Properties;
	using TorriMex.Studio.Builders;
	using System.Collections.Generic;

	public delegate PresenterBase CreateFormDesignerDelegate( FormData formData );
  public delegate PresenterBase CreateIOFormDesignerDelegate( List<IOForms.IOForm> forms ); 
}
