/*
 * Declares sequential-layout classes that mirror native menu entry records for marshalling. Each
 * one extends the shared MENU_ENTRY_ITEM head of isn, name pointer and type char with fields for
 * its own kind of entry. Field order and field types define the memory layout, so reordering or
 * retyping a field changes what is read from or written to native memory. Text is carried as
 * IntPtr values that point to native strings.
 */
using System;
using System.Runtime.InteropServices;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Bridge {
	public class MenuEntries {
		[StructLayout(LayoutKind.Sequential)]
		public class MENU_ENTRY_ITEM {
			public Int32 isn;
			public IntPtr name; //LPTSTR
			public Char type;
		}
		[StructLayout(LayoutKind.Sequential)]
		public class PROGRAM_MENU_ENTRY_ITEM : MENU_ENTRY_ITEM {
			public Int32 retCtxIdVee;
			public Char sourceContext;
			public StudioDllWrapper.COMPLEX_ISN program;
		}
		[StructLayout(LayoutKind.Sequential)]
		public class OS_MENU_ENTRY_ITEM : MENU_ENTRY_ITEM {
			public IntPtr command;
			public Char wait;
			public Int32 show;
		}
		[StructLayout(LayoutKind.Sequential)]
		public class MENU_TYPE_MENU_ENTRY : MENU_ENTRY_ITEM {
			public bool isWindowsMenu;
		}
		[StructLayout(LayoutKind.Sequential)]
		public class EVENT_MENU_ENTRY_ITEM : MENU_ENTRY_ITEM {
			/// <summary>
			/// Created with the entry, so a new event entry already has a nested trigger object to
			/// marshal.
			/// </summary>
			public StudioDllWrapper.TRIGGER_CLASS trigger = new StudioDllWrapper.TRIGGER_CLASS();
			public Int16 code;
			public IntPtr destinationContext;
		}
		[StructLayout(LayoutKind.Sequential)]
		public class APPL_MENU_ENTRY_ITEM : MENU_ENTRY_ITEM {
			public IntPtr applFile;
			public IntPtr preLoadOperFile;
			public IntPtr postOperFile;
		}
		/// <summary>
		/// Line and window-list entries carry only the shared head fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class LINE_MENU_ENTRY_ITEM : MENU_ENTRY_ITEM {
		}
		[StructLayout(LayoutKind.Sequential)]
		public class WINDOWLIST_MENU_ENTRY_ITEM : MENU_ENTRY_ITEM {
		}
	}
}
