/*
 * Object kinds exchanged with the native DLL. Explicit numbers restart the count: Models to
 * Components are 1 to 8, Folders is 10000 and Program 10001, TaskTree is 10010, and VEE drops back
 * to 10002 so that FLW through BRK take 10003 to 10009. ComponentObject is 10011 and PropertyList
 * 10012, and Property restarts at 10014. Values are cast from integers received from the DLL, so
 * existing numbers must not change.
 */
namespace TorriMex.Studio.DataElement {
	public enum DllObjectType {
		None = 0,
		Models,
		DataSources,
		Programs,
		Helps,
		Rights,
		Menus,
		ApplicationProperties,
		Components,
		Folders = 10000,
		Program,
		TaskTree = 10010,
		VEE = 10002,
		FLW,
		DBTAB,
		REMARK,
		DATAVIEW_SRC,
		LINK,
		TSKR,
		BRK,
		ComponentObject = 10011,
		PropertyList,
		Property = 10014,
		ComponentPropDetails,
		FLD,
		KEY,
		FOR_KEY,
		SEG,
		DataSourceObject,
		Verify,
		Logic,
		DisplayForm,
		Control,
		Update,
		Block,
		DataView,
		Sort,
		Evaluate,
		Expression,
		UserEvent,
		DNAlias,
		IODevice,
		IndexSegment,
		ForKeySegment,
		Subtask,
		ComponentMap,
		IOForm,
		FMInfo,
		MetaTreeObject,
		MergeParam,
		HtmlRetrieve,
		StorageType,
		EnvironmentDatabase,
		TemplateTag,
		FldRange,
		EnvironmentSqlDatabaseInfo,
		EnvironmentDatabaseTableObject,
		ApplicationColorTableObject,
		EventParameter,
		MenuTree,
		ApplicationFontTableObject,
		Range,
		PrinterTableObject,
		EnvironmentItem,
		EnvMobileDeviceItemObject,
		LogicalNameObject,
		UserFunctionsObject,
		BreakPointIntegrationPane,
		CheckerIntegrationPane,
		CRFIntegrationPane,
		PrintAttributeObject,
		TaskHeader,
		ServicesListObject,
		TaskVirtualDBH,
		/// <summary>
		/// Types that callers name and the list lacked; they take the next numbers.
		/// </summary>
		DocProperties,
		OPERATION,
		TABLE
	}
}
