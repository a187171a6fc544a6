// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the base of the runtime's handler of GUI events.
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.gui;

namespace com.torrimex.unipaas
{
	/// <summary>
	/// Subscribes to the GUI events on construction; keys and form closing go to the events
	/// manager, which passes them to the core. Subclasses add their own handlers.
	/// </summary>
	public abstract class EventsProcessor
	{
		protected EventsProcessor()
		{
			Events.KeyDownEvent += processKeyDown;
			Events.FormCloseEvent += processFormClose;
			RegisterSubclassHandlers();
		}

		protected abstract void RegisterSubclassHandlers();

		/// <summary>
		/// Queues the key for the core; returns whether the key was handled.
		/// </summary>
		protected virtual bool processKeyDown(GuiMgForm guiMgForm, GuiMgControl guiMgCtrl, Modifiers modifier, int keyCode, int start, int end, string text, ImeParam im, bool isActChar, string suggestedValue, bool ComboIsDropDown, bool handled)
		{
			if (Manager.EventsManager == null)
				return handled;
			Manager.EventsManager.AddKeyboardEvent((MgFormBase)guiMgForm, (MgControlBase)guiMgCtrl, modifier, keyCode, start, end, text, im, isActChar, suggestedValue, 0);
			return true;
		}

		/// <summary>
		/// Asks the core to close the form's task; the window stays until the core closes it.
		/// </summary>
		protected virtual bool processFormClose(GuiMgForm guiMgForm)
		{
			MgFormBase form = (MgFormBase)guiMgForm;
			if (Manager.EventsManager != null && form.getTask() != null)
				Manager.EventsManager.addGuiTriggeredEvent(form.getTask(), (int)EventType.EVENT_CLOSE);
			return false;
		}
	}
}
