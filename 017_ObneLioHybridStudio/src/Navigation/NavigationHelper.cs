/*
 * Turns a reported location (window id, row ISN, column id and flag bits) into an ordered list of
 * navigation hints that lead to a task, tab, form, property, expression or dialog, and then to a
 * line and a field inside it. The static constructor fills two lookup tables once: WinDataMap
 * picks the presenter kind for each window id, and ColumnDataMap ties a window/column pair to the
 * validation id of the value shown there. BuildNavigationHints reads WinDataMap, appends hints to
 * the caller's list and stores the last real window id in static currWindowID. Because of that,
 * the result of a call depends on the calls before it, and hints appended earlier to the same list
 * are read back by GetLastPropertyIdInLastNavigationHints.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.Program.CustomValidators;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Program.FieldRange;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation;
using System;
using System.Collections.Generic;
using System.Text;

namespace ObneLio.HybridStudio.Navigation
{
    public class NavigationHelper
	{
		#region Private Enums

		/// <summary>
		/// Kind of presenter a window id opens; each value selects one case of the switch in
		/// BuildNavigationHints.
		/// </summary>
		private enum PresenterType
		{
			Task,
			Tab,
			Form,
			PropertySheet,
			ChildPropertySheet,
			PropertyEditor,
			Expression,
			ZoomableDialog,
			Dialog,
			None
		}

		#endregion

		#region Private members

		/// <summary>
		/// Keys are real window ids from MgConstIDs plus the pseudo ids below; BuildNavigationHints
		/// uses the indexer, so an id missing here throws KeyNotFoundException.
		/// </summary>
		private static Dictionary<int, PresenterType> WinDataMap;
		/// <summary>
		/// Each value is either a DataValidationId, whose selector casts the row object to the
		/// concrete type of that window's rows and picks one member, or a PropertyValidationId
		/// naming a property type and whether its expression side is meant.
		/// </summary>
		internal static Dictionary<ColumnData, IValidationId> ColumnDataMap;

		/// <summary>
		/// Shared by every call and kept between calls; it starts at 0 and is updated to every
		/// window id except CRF_NOWINDOW, so a call with no window reuses the previous one.
		/// </summary>
		private static int currWindowID;
		#endregion

		#region Constants
		/// <summary>
		/// Pseudo window id for the property sheet; a following CRF_NOWINDOW call is turned into
		/// CRF_CHILD_PROP_WIN.
		/// </summary>
		private const int CRF_PROP_WIN = -2;
		/// <summary>
		/// Pseudo id meaning the report names no new window.
		/// </summary>
		private const int CRF_NOWINDOW = -1;
		// Pseudo window ID to indidate the destination is the child prop window
		private const int CRF_CHILD_PROP_WIN = -9; 

        /// <summary>
        /// When this bit is set in the flags, rowISN in the task rule or data view window is looked
        /// up as an operation ISN rather than a handler ISN.
        /// </summary>
        private const int CRF_FLG_TASKCONTAINER_OPR = 0x00010000;
		private const int CRF_FLG_IO_FORMS = 0x00040000;    //Display form / IO form
        #endregion

        /// <summary>
        /// Runs once before the first use of the class. If any Add below throws on a duplicate key,
        /// type initialization fails and every later use of NavigationHelper throws
        /// TypeInitializationException.
        /// </summary>
        static NavigationHelper()
		{
			WinDataMap = new Dictionary<int, PresenterType>();
			ColumnDataMap = new Dictionary<ColumnData, IValidationId>();

            InitializeNavigationMaps();
		}

		/// <summary>
		/// All window ids added here must differ from each other and from the pseudo ids -1, -2 and
		/// -9, and every ColumnData key must be unique, since Dictionary.Add throws on a repeated
		/// key.
		/// </summary>
		private static void InitializeNavigationMaps()
		{         
			WinDataMap.Add(CRF_NOWINDOW, PresenterType.None);
			WinDataMap.Add(CRF_PROP_WIN, PresenterType.PropertySheet);
			WinDataMap.Add(CRF_CHILD_PROP_WIN, PresenterType.ChildPropertySheet);

			WinDataMap.Add(MgConstIDs.TASKEDT_WIN, PresenterType.Task);
			WinDataMap.Add(MgConstIDs.DATAVIEW_WIN, PresenterType.Tab);
			WinDataMap.Add(MgConstIDs.TASKRULE_WIN, PresenterType.Tab);
			WinDataMap.Add(MgConstIDs.DSPTAB_WIN, PresenterType.Tab);

			WinDataMap.Add(MgConstIDs.DSPEDT_WIN_FOOTER_FE, PresenterType.Form);

			WinDataMap.Add(MgConstIDs.ARGTAB_WIN_WIDE, PresenterType.PropertyEditor);
			WinDataMap.Add(MgConstIDs.CUSTOM_PROPERTIES_WIN, PresenterType.PropertyEditor);
			WinDataMap.Add(MgConstIDs.DTCTL_FLDRNG_WIN, PresenterType.PropertyEditor);

			WinDataMap.Add(MgConstIDs.EXPTAB_WIN, PresenterType.Expression);

			WinDataMap.Add(MgConstIDs.IOFTAB_WIN, PresenterType.Tab);
			WinDataMap.Add(MgConstIDs.MRGTAB_WIN, PresenterType.PropertyEditor);

			WinDataMap.Add(MgConstIDs.EVENT_TAB_WIN_MAINPRG, PresenterType.Tab);
			WinDataMap.Add(MgConstIDs.EVENT_TAB_WIN, PresenterType.Tab);

			WinDataMap.Add(MgConstIDs.EVENTTAB_PARAM_WIN, PresenterType.ZoomableDialog);

			// This window id is given directly rather than through MgConstIDs; any report carrying
			// it reaches the Dialog case.
			WinDataMap.Add(-996, PresenterType.Dialog);

			WinDataMap.Add(MgConstIDs.CUSTOM_VALIDATORS_WIN, PresenterType.PropertyEditor);

			// Data view columns 30 and 31 both resolve to the line type of the typed task line.
			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 30},
				new DataValidationId(x => ((TypedTaskLineView)x).LineType));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 31 },
				new DataValidationId(x => ((TypedTaskLineView)x).LineType));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 17 },
				new PropertyValidationId { PropType = PropType.Text, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 14 },
                new PropertyValidationId { PropType = PropType.TimeOut, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 10 },
                new PropertyValidationId { PropType = PropType.RecPrefix, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 13 },
				new DataValidationId(x => ((DataViewDsql)x).SqlStatement));

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 11 },
                new PropertyValidationId { PropType = PropType.ReadOnly, IsForExpression = false });


			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 25 },
                new PropertyValidationId { PropType = PropType.Condition, IsForExpression = true });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 18 },
                new PropertyValidationId { PropType = PropType.PageNumber, IsForExpression = false });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 21 },
                new PropertyValidationId { PropType = PropType.OnExit, IsForExpression = true });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 23 },
                new PropertyValidationId { PropType = PropType.OnPrint, IsForExpression = true });


            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DATAVIEW_WIN, ColumnId = 15 },
                new PropertyValidationId { PropType = PropType.Desc, IsForExpression = false }); 



            // Several task rule columns share one target: 24 and 16 both give OnOkButton, and 27
            // and 22 both give OnRefresh.
            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 9 },
                  new DataValidationId(x => ((TypedTaskLineView)x).LineType));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 34 },
				new PropertyValidationId { PropType = PropType.Text, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 27 },
				new PropertyValidationId { PropType = PropType.OnRefresh, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 24 },
				new PropertyValidationId { PropType = PropType.OnOkButton, IsForExpression = false });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 16 },
				new PropertyValidationId { PropType = PropType.OnOkButton, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 23 },
				new PropertyValidationId { PropType = PropType.TimeOut, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 36 },
				new PropertyValidationId { PropType = PropType.Enabled, IsForExpression = true });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 22 },
				new PropertyValidationId { PropType = PropType.OnRefresh, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 42 },
				new PropertyValidationId { PropType = PropType.Expression, IsForExpression = true });


            // Task lines
            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 11 },
                   new DataValidationId(x => ((TypedTaskLineView)x).LineType));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 18 },
				new PropertyValidationId { PropType = PropType.Expression, IsForExpression = true });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 37 },
                new PropertyValidationId { PropType = PropType.Refresh, IsForExpression = false });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 41 },
                new PropertyValidationId { PropType = PropType.Condition, IsForExpression = true });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 30 },
                new PropertyValidationId { PropType = PropType.Desc, IsForExpression = false });

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.TASKRULE_WIN, ColumnId = 38 },
                new PropertyValidationId { PropType = PropType.Direction, IsForExpression = true });



			// Display/IO form table: column 9 maps to a property, column 12 to the form's
			// interface type.
			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DSPTAB_WIN, ColumnId = 9 },
                new PropertyValidationId { PropType = PropType.ReturnFields, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DSPTAB_WIN, ColumnId = 12 },
				new DataValidationId(x => ((FormData)x).InterfaceType));



			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.ARGTAB_WIN_WIDE, ColumnId = 13 },
				new DataValidationId(x => ((Argument)x).Variable));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.ARGTAB_WIN_WIDE, ColumnId = 14 },
				new DataValidationId(x => ((Argument)x).Expression));



			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.CUSTOM_PROPERTIES_WIN, ColumnId = 7 },
				new DataValidationId(x => ((CustomProperty)x).Name));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.CUSTOM_PROPERTIES_WIN, ColumnId = 8 },
				new DataValidationId(x => ((CustomProperty)x).Expression));



			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.CUSTOM_VALIDATORS_WIN, ColumnId = 8 },
				new DataValidationId(x => ((CustomValidator)x).Name));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.CUSTOM_VALIDATORS_WIN, ColumnId = 9 },
				new DataValidationId(x => ((CustomValidator)x).Condition));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.CUSTOM_VALIDATORS_WIN, ColumnId = 10 },
				new DataValidationId(x => ((CustomValidator)x).ErrorExpression));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.CUSTOM_VALIDATORS_WIN, ColumnId = 11 },
				new DataValidationId(x => ((CustomValidator)x).ErrorMessage));



			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DTCTL_FLDRNG_WIN, ColumnId = 6 },
				new DataValidationId(x => ((FldRange)x).FromExpression));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.DTCTL_FLDRNG_WIN, ColumnId = 7 },
				new DataValidationId(x => ((FldRange)x).ToExpression));



			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.IOFTAB_WIN, ColumnId = 3 },
				new DataValidationId(x => ((IODevice)x).Description));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.IOFTAB_WIN, ColumnId = 18 },
				new DataValidationId(x => ((IODevice)x).MediaType));

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.IOFTAB_WIN, ColumnId = 4 },
                new PropertyValidationId { PropType = PropType.FormName, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.IOFTAB_WIN, ColumnId = 1 },
                new PropertyValidationId { PropType = PropType.IfToRun, IsForExpression = true });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.IOFTAB_WIN, ColumnId = 6 },
                new PropertyValidationId { PropType = PropType.Code, IsForExpression = false });

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.IOFTAB_WIN, ColumnId = 5 },
                new PropertyValidationId { PropType = PropType.PrintFields, IsForExpression = false });





			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.MRGTAB_WIN, ColumnId = 1 },
				new DataValidationId(x => ((MergeParam)x).Name));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.MRGTAB_WIN, ColumnId = 4 },
				new DataValidationId(x => ((MergeParam)x).NameExpression));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.MRGTAB_WIN, ColumnId = 5 },
				new DataValidationId(x => ((MergeParam)x).Variable));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.MRGTAB_WIN, ColumnId = 6 },
				new DataValidationId(x => ((MergeParam)x).VariableExpression));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.MRGTAB_WIN, ColumnId = 8 },
				new DataValidationId(x => ((MergeParam)x).Format));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.MRGTAB_WIN, ColumnId = 9 },
				new DataValidationId(x => ((MergeParam)x).FormatExpression));

            // Both event windows map column 17 to the parameter count, but only the main program
            // event window has column 16 for the public name.
            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.EVENT_TAB_WIN_MAINPRG, ColumnId = 17 },
				new DataValidationId(x => ((UserEvent)x).ParameterCount));

            ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.EVENT_TAB_WIN, ColumnId = 17 },
				new DataValidationId(x => ((UserEvent)x).ParameterCount));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.EVENT_TAB_WIN_MAINPRG, ColumnId = 16 },
				new DataValidationId(x => ((UserEvent)x).PublicName));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.EVENTTAB_PARAM_WIN, ColumnId = 13 },
				new DataValidationId(x => ((EventParameter)x).Attribute));

			ColumnDataMap.Add(new ColumnData { WinId = MgConstIDs.EVENTTAB_PARAM_WIN, ColumnId = 6 },
				new DataValidationId(x => ((EventParameter)x).Picture));
		}

		/// <summary>
		/// Appends to navigationHints without clearing it, in the order the presenter must follow:
		/// first the presenter hint, then the line, then the field. The meaning of rowISN depends
		/// on the presenter kind (subtask, control, property type, expression or row), and a window
		/// id not in WinDataMap throws KeyNotFoundException.
		/// </summary>
		public static void BuildNavigationHints(List<NavigationHintBase> navigationHints, int windowID, int rowISN, int columnID, int flags)
		{
			bool shouldNavigateToLine = true;

			// A no-window report right after the property sheet means the child property window.
			// Example: a call with -2 sets currWindowID to -2; the next call with -1 becomes -9
			// and sets currWindowID to -9, so a third call with -1 is not redirected and maps to
			// None.
			if(currWindowID == CRF_PROP_WIN && windowID == CRF_NOWINDOW)
				windowID = CRF_CHILD_PROP_WIN;

			// Keeping currWindowID on CRF_NOWINDOW lets the line and field lookups below use the
			// window from the earlier call.
			if(windowID != CRF_NOWINDOW)
			{
				currWindowID = windowID;
			}

			switch(WinDataMap[windowID])
			{
				// rowISN is the subtask ISN; the task path is the whole target, so no line hint
				// follows.
				case PresenterType.Task:
					navigationHints.Add(new NavigateToSubTaskHint(new CreateTaskPathByIsn(rowISN)));
					shouldNavigateToLine = false;
					break;

				// Only the tab is chosen here; the line and field hints below do the rest.
				case PresenterType.Tab:
					navigationHints.Add(new NavigateInTabbedPresenterHint(GetTabName(windowID, flags)));
					break;

				// rowISN is the ISN of a control in the form designer, not a row, so no line hint
				// follows.
				case PresenterType.Form:
					navigationHints.Add(new NavigateToFormDesignerHint());
					navigationHints.Add(new NavigateToControlIsnHint(rowISN));
					shouldNavigateToLine = false;
					break;

				case PresenterType.PropertySheet:
					// rowISN is cast to the property type, and column 1 selects the expression
					// side of that property.
					navigationHints.Add(new NavigateToPropertyHint(new PropertyValidationId { PropType = (PropType)rowISN, IsForExpression = columnID == 1 }));
					shouldNavigateToLine = false;
					break;

				case PresenterType.PropertyEditor:
					// The property to edit is taken from the latest property hint already in the
					// list, which an earlier call sharing the list must have added; with none, 0
					// is passed.
					navigationHints.Add(new NavigateToPropertyEditorHint(GetLastPropertyIdInLastNavigationHints(navigationHints)));
					break;

				// Opens the editor of the property named by an earlier hint, then goes to the
				// property given by rowISN inside it.
				case PresenterType.ChildPropertySheet:
					navigationHints.Add(new NavigateToPropertyEditorHint(GetLastPropertyIdInLastNavigationHints(navigationHints)));
					navigationHints.Add(new NavigateToPropertyHint(new PropertyValidationId { PropType = (PropType)rowISN, IsForExpression = columnID == 1 }));
					shouldNavigateToLine = false;
					break;

				case PresenterType.Expression:
					// The expression editor hint is added only in the full task editor; the
					// expression line hint is added in every case.
					if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
					{
						navigationHints.Add(new NavigateToExpressionEditorHint());
					}

					navigationHints.Add(new NavigateToExpressionLineHint(new FindItemByISN(rowISN)));
					shouldNavigateToLine = false;
					break;

				case PresenterType.ZoomableDialog:
					// Line and field hints below may still follow when rowISN is positive.
					navigationHints.Add(new NavigateToZoomDialogHint());
					break;

				case PresenterType.Dialog:
					navigationHints.Add(new NavigateToDialogHint());
					// columnID names the dialog field directly here, and the field hint below is
					// also added when rowISN and columnID are both positive.
					navigationHints.Add(new NavigateToFieldInDialogWindowHint(columnID));
					break;

				// Adds no presenter hint, but line and field hints below are still built against
				// currWindowID when rowISN is positive.
				case PresenterType.None:
					break;
			}

			// A rowISN of zero or below means no row, so neither a line nor a field hint is added.
			if(shouldNavigateToLine && rowISN > 0)
			{
				IItemLookupStrategy itemLookupStrategy = null;

				// Uses currWindowID rather than windowID, which differs only when this call passed
				// CRF_NOWINDOW and the previous window is reused.
				if(currWindowID == MgConstIDs.TASKRULE_WIN || currWindowID == MgConstIDs.DATAVIEW_WIN)
				{				
					if((flags & CRF_FLG_TASKCONTAINER_OPR) == CRF_FLG_TASKCONTAINER_OPR)
					{
						//This is a control OPR, we need to dive in to the control state and take it's handlers
						itemLookupStrategy = new FindTaskLineByOperationISN(rowISN);
					}
					else
					{
						// this is a container event - use the handler sub-index 
						itemLookupStrategy = new FindTaskLineByHandlerISN(rowISN);
					}
				}
				else
				{
					// Rows of all other windows are found by their own ISN.
					itemLookupStrategy = new FindItemByISN(rowISN);
				}

				navigationHints.Add(new NavigateToLineHint(itemLookupStrategy));
				// The field hint is keyed by the same window/column pair shape used for the
				// ColumnDataMap keys, so only a positive column names a field.
				if(columnID > 0)
				{
					IValidationIDLookupStrategy idStrategy =
						new ValidationIDLookupStrategy(new ColumnData { WinId = currWindowID, ColumnId = columnID });

					navigationHints.Add(new NavigateToFieldHint(idStrategy));
				}
			}
		}

		/// <summary>
		/// Walks the list from the end and returns the property type of the most recent
		/// NavigateToPropertyHint whose type is not 0; returns 0 when the list holds none. The cast
		/// of Data to PropertyValidationId matches every property hint this class adds.
		/// </summary>
		private static PropType GetLastPropertyIdInLastNavigationHints(List<NavigationHintBase> navigationHints)
		{
			PropType ret = 0;

			// The ret == 0 test stops the walk at the first match, so older property hints are
			// ignored; a hint carrying type 0 does not stop it.
			for(int i = navigationHints.Count - 1; i >= 0 && ret == 0; i--)
			{
				NavigationHintBase x = navigationHints[i];
				if(x is NavigateToPropertyHint)
				{
					ret = ((PropertyValidationId)(x as NavigateToPropertyHint).Data).PropType;
				}
			}

			return ret;
		}

		/// <summary>
		/// Maps a tab window id to a resource key and returns the localized tab name. Every window
		/// id mapped to Tab in WinDataMap has a case here; any other id leaves the key null, and
		/// GetString throws ArgumentNullException on a null name.
		/// </summary>
		private static string GetTabName(int windowID, int flags)
		{
			string resourceName = null;

			switch(windowID)
			{
				case MgConstIDs.IOFTAB_WIN:
					resourceName = "IODevices_s";
					break;

				case MgConstIDs.DSPTAB_WIN:
					// DSPTAB_WIN serves both form kinds. The CRF_FLG_IO_FORMS bit picks the IO
					// forms tab, and without it the display forms tab is chosen.
					if((flags & CRF_FLG_IO_FORMS) == CRF_FLG_IO_FORMS)
					{
						resourceName = "IOForms_s";
					}
					else
					{
						resourceName = "DisplayForms_s";
					}
					break;

				case MgConstIDs.TASKRULE_WIN:
					resourceName = "LogicView_s";
					break;

				case MgConstIDs.DATAVIEW_WIN:
					resourceName = "DataView_s";
					break;

				// The main program event window and the ordinary event window open the same user
				// events tab.
				case MgConstIDs.EVENT_TAB_WIN_MAINPRG:
				case MgConstIDs.EVENT_TAB_WIN:
					resourceName = "UserEvents_s";
					break;
			}

			// The name is looked up for the current UI culture of the resource manager.
			return Resources.ResourceManager.GetString(resourceName);
		}
	}
}
