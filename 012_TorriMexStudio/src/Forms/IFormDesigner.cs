/*
 * Contract for a form designer that hosts a control and raises NewSelection. It routes external
 * commands by CommandID through can-execute, status and visibility queries. It also manages the
 * selection, undo and redo counters and event registration. Being IDisposable, it must be disposed
 * by its owner.
 */
using System;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;

namespace TorriMex.Studio.Forms
{
    public interface IFormDesigner : IDisposable, INotifyNewSelection
	{
		bool IsUnSelectingAllControls
		{
			get;
			set;
		}

		Object HostedControl { get; }

		bool CanExecuteExternalCommand(CommandID commandID);
		void ExecuteExternalCommand(CommandID commandID);

		object GetExternalCommandStatus(CommandID commandID);
		bool IsExternalCommandVisible(CommandID commandID);

        IList SelectedComponents { get; set; }

		List<FormDesignerControls.DesignerForm> FormsList { get; }

		void InitializeEvents(Object eventOwner);
		void InitializeSelection();
		bool IsToolboxItemSupported(Object pDO);
		IDesignerHost DesignerHost { get; }

        void SelectComponentsQuietly(IList newSelection);
        void ResetFormData();
        void UnSelectAll();
        void ResetUndoRedoCounters();
        void UnregisterEventHandlers();
        void Init();
	}
}
