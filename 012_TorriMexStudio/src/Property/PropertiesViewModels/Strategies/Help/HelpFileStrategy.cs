/*
 * Specializes the file-picking strategy for a help window's File property. The dialog offers help
 * files plus an all-files choice.
 */
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Program.Forms;


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help
{
	public class HelpFileStrategy : FileStrategy
    {
		/// <summary>
		/// Binds to PropType.File, unlike the component help strategy, which uses
		/// PropType.HelpFile. The two filter resources are joined with "|" so the dialog lists both
		/// entries.
		/// </summary>
		public HelpFileStrategy(IPropertyListContainer container)
            : base(container, PropType.File)
        {
			//MAGIC:HTML Help Files (*.chm)|*.chm|All Files (*.*)|* [OE][Help Files]
			extraData = new FileDialogData(Resources.HelpFilesFilter_s + "|" + Resources.AllFilesFilter_s, Resources.HelpFiles_s, true, true);
		}
	
	};
}
