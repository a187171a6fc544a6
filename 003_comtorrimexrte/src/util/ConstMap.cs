/*
 * Maps constant names to the integer ids returned by GetConstMsgId. The table is filled once in
 * the static constructor and only read afterwards. Lookups are exact and case-sensitive, because
 * the dictionary uses the default string comparer.
 */
using System.Collections.Generic;

namespace com.torrimex.rte.util
{
	/// <summary>
	/// Static, so it has no instances; all state lives in the one dictionary below.
	/// </summary>
	static class ConstMap
	{
		/// <summary>
		/// Filled only by the static constructor. Nothing in the class removes or changes entries,
		/// so its contents are fixed for the life of the process.
		/// </summary>
		private static Dictionary<string, int> map;

		/// <summary>
		/// Example: GetConstMsgId("STR_ERR_DATE") returns 924. A name missing from the table throws
		/// KeyNotFoundException, and a null key throws ArgumentNullException, rather than returning
		/// a default. Callers must pass one of the names added below, spelled with the same case.
		/// </summary>
		public static int GetConstMsgId(string key)
		{
			// The indexer is used, not TryGetValue, so a wrong name fails at the call site instead
			// of yielding 0.
			return map[key];
		}

		/// <summary>
		/// Runs once, before the first call to GetConstMsgId, so the map is complete before any
		/// lookup.
		/// </summary>
		static ConstMap()
		{
			// Default comparer: "str_err_date" would not match STR_ERR_DATE.
			map = new Dictionary<string, int>();
			#region "Constants Map"
			// Each Add throws ArgumentException on a repeated name. In a static constructor that
			// becomes a TypeInitializationException and leaves the class unusable for the rest of
			// the process, so every new name must be unique. Ids need not be unique or in order.
			map.Add("STR_ERR_NUM",923);
			map.Add("STR_ERR_DATE",924);
			map.Add("STR_ERR_TIME",925);
			map.Add("MONTHS_PTR",926);
			map.Add("DAYS_PTR",927);
			map.Add("STR_ERR_NEGETIVE",928);
			map.Add("STR_RNG_TXT",929);
			map.Add("EDT_ERR_STR_1",930);
			// Ids are not consecutive. Each name carries its own explicit value, so entries can be
			// added anywhere in the list without shifting others.
			map.Add("STR_ERR_PIPE_CONNECTION",956);
			map.Add("FMERROR_STR_BAD_NAME",1014);
			map.Add("FMERROR_STR_BAD_DAMAGED",1015);
			map.Add("FMERROR_STR_BAD_BADCREATE",1016);
			map.Add("FMERROR_STR_FILE_LOCKED",1017);
			map.Add("FMERROR_STR_BAD_UNEXPECTED",1018);
			map.Add("FMERROR_STR_BAD_SERVER_NOTFOUND",1019);
			map.Add("FMERROR_STR_BAD_SERVER_INIT_FAILED",1020);
			map.Add("FMERROR_STR_UNLOCKED",1021);
			map.Add("FMERROR_STR_BAD_DB_INIT_FAILED",1022);
			map.Add("FMERROR_STR_BAD_LOCK_OPEN",1023);
			map.Add("FMERROR_STR_BAD_BADOPEN",1024);
			map.Add("FMERROR_STR_BAD_BADDEF",1025);
			map.Add("FMERROR_STR_DUP_KEY",1026);
			map.Add("FMERROR_STR_COMM_LOADED",1027);
			map.Add("FMERROR_STR_COMM_CONNECT",1028);
			map.Add("FMERROR_STR_READONLY",1029);
			map.Add("FMERROR_STR_BAD_BADCLOSE",1030);
			map.Add("FMERROR_STR_REC_LOCKED",1031);
			map.Add("FMERROR_STR_TRANS_OPEN",1032);
			map.Add("FMERROR_STR_COMMIT",1033);
			map.Add("FMERROR_STR_ABORT",1034);
			map.Add("FMERROR_STR_RSRC_LOCKED",1035);
			map.Add("FMERROR_STR_NODEF",1036);
			map.Add("FMERROR_STR_DEADLOCK",1037);
			map.Add("FMERROR_STR_DB_PROT",1038);
			map.Add("FMERROR_STR_OWNR_ALRDY_SET",1039);
			map.Add("FMERROR_STR_INVALID_OWNR",1040);
			map.Add("FMERROR_STR_CLR_OWNR_FAIL",1041);
			map.Add("FMERROR_STR_NO_DATABASE",1042);
			map.Add("FMERROR_STR_DBMS_ALTER_FAIL",1043);
			map.Add("FMERROR_STR_TRANS_LOCK",1044);
			map.Add("FMERROR_STR_EXTUSE_MULU_CNFLCT",1045);
			map.Add("FMERROR_STR_DB_GW_VERSION_CNFLCT",1046);
			map.Add("FMERROR_STR_DB_CANOT_REMOVE",1047);
			map.Add("FMERROR_STR_DB_CANOT_RENAME",1048);
			map.Add("FMERROR_STR_DB_BAD_SQL_CMD",1049);
			map.Add("FMERROR_STR_REC_LOCKED_NOBUF",1050);
			map.Add("FMERROR_STR_REOPEN",1051);
			map.Add("FMERROR_STR_REC_LOCKED_NOW",1052);
			// FMERROR_STR_ names run unbroken from 1014 up to 1075; FMERROR_STR_TRANS_OPEN_FAILED
			// and FMERROR_STR_INVALID_PASSWORD sit later with higher ids.
			map.Add("FMERROR_STR_DBMS_SORT_FAIL",1053);
			map.Add("FMERROR_STR_NO_OLD_DATABASE_DBMS",1054);
			map.Add("FMERROR_STR_BAD_LOGIN",1055);
			map.Add("FMERROR_STR_ERR_EXEC_SQL",1056);
			map.Add("FMERROR_STR_ERR_UPDATE_FAIL",1057);
			map.Add("FMERROR_STR_ERR_INSERT_FAIL",1058);
			map.Add("FMERROR_STR_ERR_DELETE_FAIL",1059);
			map.Add("FMERROR_STR_PRINTER",1060);
			map.Add("FMERROR_STR_FIL_NOT_EXIST",1061);
			map.Add("FMERROR_STR_COMM_GWY_COMPTABILITY",1062);
			map.Add("FMERROR_STR_CACHE_TOO_BIG",1063);
			map.Add("FMERROR_STR_NO_ROWS_AFFECTED",1064);
			map.Add("FMERROR_STR_TARGET_FILE_EXIST",1065);
			map.Add("FMERROR_STR_FILE_IS_VIEW",1066);
			map.Add("FMERROR_STR_DB_CANOT_COPY",1067);
			map.Add("FMERROR_STR_HLP_NOT_EXIST",1068);
			map.Add("FMERROR_STR_UNUSABLE_FILE",1069);
			map.Add("FMERROR_STR_DB_BAD_QUERY",1070);
			map.Add("FMERROR_STR_NO_HDLS",1071);
			map.Add("FMERROR_STR_MAX_CONNS_REACHED",1072);
			map.Add("FMERROR_STR_CONSTRAINT_FAIL",1073);
			map.Add("FMERROR_STR_TRIGGER_FAIL",1074);
			map.Add("FMERROR_STR_MODIFY_WITHIN_TRANS",1075);
			// Insertion order has no effect on lookups; only the name matters.
			map.Add("EXPTAB_TSK_MODE_RT",1082);
			map.Add("EXPTAB_ERR_CALL_MAIN_PRG_1",1090);
			map.Add("LOCATE_STR_ERR_EOF",1096);
			map.Add("RT_STR_REC_NOTFOUND",1100);
			map.Add("RT_STR_PRG_NOTFOUND",1102);
			map.Add("RT_STR_NO_RECS_IN_RNG",1105);
			map.Add("RT_STR_FLD_MUST_UPDATED",1110);
			map.Add("RT_STR_TSK_NO_SCREEN",1111);
			map.Add("RT_STR_CRSR_CANT_PARK",1113);
			map.Add("RT_STR_MODE_NOTALLOWED",1118);
			map.Add("RT_STR_NON_MODIFIABLE",1129);
			map.Add("RT_STR_UPDATE_IN_QUERY",1132);
			map.Add("RT_STR_LOAD_RES_FAIL",1153);
			map.Add("RT_STR_NO_CREATE_ON_TREE",1171);
			map.Add("TSKR_ERR_NOTEXIST_COMP",1244);
			map.Add("TSK_ERR_BCSUBFORM_WRONG_EXP",1245);
			map.Add("TSK_ERR_NESTED_BCSUBFORM",1246);
			map.Add("TSK_ERR_CHANGE_CACHED_NESTED_BCSUBFORM",1247);
			map.Add("TSK_ERR_SUBFORM_DSQL",1248);
			map.Add("TSK_ERR_DSQL_SELECT_ONLY",1249);
			map.Add("CSTIO_STR_ERR2",1263);
			map.Add("CONFIRM_STR_SUBTASK_DELETE",1381);
			map.Add("CONFIRM_STR_DELETE",1382);
			map.Add("CONFIRM_STR_CANCEL",1383);
			map.Add("CONFIRM_STR_WINDOW_TITLE",1395);
			map.Add("WARNING_STR_WINDOW_TITLE",1396);
			map.Add("BRKTAB_STR_ERROR",1690);
			map.Add("USRINP_STR_BADPASSW",2409);
			map.Add("USRINP_STR_BADPASSW_WEBSERVER",2410);
			map.Add("USRINP_STR_BADPASSW_PROXYSERVER",2411);
			map.Add("STR_ERR_WEBCLIENT_PROGRAM_RELOADED",2412);
			map.Add("STR_ERR_EXECUTED_PROGRAM_CHANGED",2413);
			map.Add("CRF_STR_CONF_UPD",2498);
			map.Add("MENU_STR_ERROR_ENABLE",2795);
			map.Add("GUI_OK_BUTTON",3044);
			map.Add("GUI_CANCEL_BUTTON",3045);
			map.Add("BRKTAB_STOP_MODE_TITLE",4565);
			map.Add("BRKTAB_STR_ERR_FORM",4791);
			map.Add("BROWSER_OPT_INFO_SERVER_STR",5187);
			map.Add("STR_ERR_PIC_J",5337);
			map.Add("STR_ERR_PIC_S",5338);
			map.Add("STR_ERR_PIC_T",5339);
			map.Add("TASKRULE_STR_APPLICATION",5492);
			map.Add("DITDEF_STR_ERR_WINDOW_TYPE",5649);
			map.Add("DITDEF_STR_ERR_SUBFORM_PROG_PARALLEL",5657);
			map.Add("DATEHEB_MONTH_STR",6052);
			map.Add("DATEHEB_DOW_STR",6053);
			map.Add("CHK_ERR_CALL_FROM_RICH_CLIENT",6079);
			map.Add("RC_STR_F7_UNEXPECTED_ERR",6117);
			map.Add("STR_ERR_MAX_VAR_SIZE",6144);
			// Names are looked up as whole strings. Sharing a prefix such as
			// STR_RC_RECENT_ACTIVITY_ gives no grouping or range query, so each of these four must
			// be asked for by its full name.
			map.Add("STR_RC_RECENT_ACTIVITY_TOOLTIP_HDR",6145);
			map.Add("STR_RC_RECENT_ACTIVITY_TIME_LBL",6146);
			map.Add("STR_RC_RECENT_ACTIVITY_DATA_UNIT",6147);
			map.Add("STR_RC_RECENT_ACTIVITY_TIME_UNIT",6148);
			map.Add("STR_PAGE_LOADING_IN_PROGRESS",6149);
			map.Add("STR_CANNOT_PARK",6150);
			map.Add("STR_RESTART_SESSION",6151);
			map.Add("STR_ERR_INACCESSIBLE_URL",6152);
			map.Add("STR_ERR_SESSION_CLOSED",6153);
			map.Add("STR_ERR_SESSION_CLOSED_INACTIVITY",6154);
			map.Add("STR_MINUTES",6155);
			map.Add("STR_HOURS",6156);
			map.Add("STR_ERR_AUTHORIZATION_FAILURE",6157);
			map.Add("STR_WARN_UNLOAD_TIMEOUT",6158);
			map.Add("STR_WARN_PARALLEL_NOT_SUPPORTED",6159);
			map.Add("DN_ERR_MDI_FRAME_ISNOT_OPENED",6806);
			map.Add("ERR_CANNOT_HANDLE_RC_REQUEST",6807);
			map.Add("STR_MDI_FRAME_MISMATCH",6830);
			map.Add("CHK_ERR_OFFLINE_NOT_SUPPORT_FRAME_INTERFACE",6849);
			map.Add("STR_USER_ID",6859);
			map.Add("STR_PASSWORD",6860);
			map.Add("STR_LOGON_PARAMETERS",6861);
			map.Add("STR_LOGON_CAPTION",6862);
			map.Add("STR_LOGON_INSTRUCTION",6863);
			map.Add("STR_GENERIC_ERROR_MESSAGE",6864);
			map.Add("STR_GENERIC_ERROR_CONNECTION_PROBLEM_TITLE",6866);
			map.Add("STR_GENERIC_ERROR_CONNECTION_PROBLEM_MESSAGE",6867);
			map.Add("FMERROR_STR_TRANS_OPEN_FAILED",6868);
			map.Add("STR_ERR_CANNOT_CALL_OFFLINE_BYNAME_OR_BYEXP",6869);
			map.Add("RT_STR_DELETE_MODE_WITHOUT_MAINSOURCE_NOTALLOWED",6870);
			map.Add("RC_ERROR_INCOMPATIBLE_DATASOURCES",6872);
			map.Add("RC_ERROR_INVALID_SOURCES",6873);
			map.Add("RC_ERROR_OFFLINE_NEXT_EXECUTION_INVALID_SOURCES",6874);
			map.Add("RC_ERR_ANDROID_LOAD_FROM_URL",6875);
			// Adding a name that already exists elsewhere in this list, even in a different group,
			// breaks class initialization as described above.
			map.Add("STR_CLIENT_DB_DEL_OPERATION_FAILED",6877);
			map.Add("STR_DATAVIEW_TO_DATASOURCE_OPERATION_FAILED",6878);
			map.Add("STR_CLIENT_DB_DISCONNECT_DATASOURCE_OPEN",6879);
			map.Add("STR_CLIENT_DB_DISCONNECT_DATASOURCE_NOT_EXIST",6880);
			map.Add("FMERROR_STR_INVALID_PASSWORD",6881);
			map.Add("STR_MOBILE_TAB_CONTROL_CANNOT_BE_USED",6882);
			map.Add("STR_MOBILE_CONTROLS_CANNOT_BE_OUTSIDE_TAB",6883);
			map.Add("STR_MOBILE_TAB_CONTROL_LAYER_0",6884);
			map.Add("STR_MOBILE_TAB_DISPLAY_LIST_ERROR",6886);
			map.Add("RC_ERROR_ARG_TYPE_STRING_NUMBER_MISMATCH",6894);
			map.Add("RC_ERROR_ILLEGAL_ARG_ATTR_TYPE",6895);
			map.Add("RC_ERROR_ILLEGAL_RETURN_VAL_ATTR_TYPE",6896);
			map.Add("STR_FREEZE",7062);
			map.Add("STR_UNFREEZE",7063);
			map.Add("ERR_CANNOT_HANDLE_WEB_REQUEST",7077);
			// Last entry; a name added after this line is available to GetConstMsgId like any
			// other.
			map.Add("ERR_ACCESS_DENIED_TO_REQUESTED_FILES",7327);
			#endregion
		}
	}
}
