/*
 * Manages the single ApplicationProperties element through SingleElementManager, opening it and
 * loading its data as soon as it is constructed. OnSave with an out flag prompts only when the
 * element is dirty: Yes ends the edit and saves, while any other answer reloads the data and sets
 * saveCanceled to 1. A clean element leaves saveCanceled at 0 without prompting.
 */
using TorriMex.Studio.DataElement;
using log4net;
using System.Reflection;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using Res = TorriMex.Studio.Properties.Resources;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.ApplicationProperties {
	public class ApplicationPropertiesInfo : SingleElementManager<ApplicationProperties>{
		public ApplicationPropertiesInfo()
			: base(delegate() { return new ApplicationProperties(); }, DllObjectType.ApplicationProperties, LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)) {
			Open();
			InitData();					
		}

		internal void OnSave(out int saveCanceled) {
			saveCanceled = 0;
			if (IsDirty) {
				if (MgMessageBox.ConfirmationBox(Res.SaveData_s) == System.Windows.MessageBoxResult.Yes)
					EditSave();
				else {
					ReloadDocData(false);
					saveCanceled = 1;
				}
			}
		}

		internal void OnSave() {
			EditSave();
		}

		private void EditSave() {
			EndEdit(Element);
			Save();
		}
	}
}
