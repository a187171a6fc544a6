namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// When adding a new help window, the enum value must be added here, and 
    /// the window must be added to TabbedControlFactory.InitWindowList.
    /// </summary>
    public enum HelpWindowId
    {
        /// <summary>
        /// None is the default value, meaning no help window.
        /// </summary>
        None,
        Arguments,
        Variable,
        PickListSubTask,
        Font,
        Placement,
        AlphaPicture,
        NumericPicture,
        LogicPicture,
        DataPicture,
        TimePicture,
        DataViewControlVariable,
        InternalEvents,
        ExpressionPickList,
        FunctionPickList,
        QuickAccessMenu,
        RepeatEntries,
        MoveEntries,
        OverwriteCurrent,
        LogicalName,
        GeneralPane,
        MobilePreViewPane,
        DocumentOutlinePane,
        ToolboxPane,
        SelectService,
        CustomProperties,
        GenerateWebApplication,
        WebApplicationSettings,
        WebModuleProperties,
        VerifyWebEnvironment,
		/// <summary>
		/// Items are numbered by their position, so new entries go at the end to keep the others
		/// unchanged.
		/// </summary>
		CustomValidators,
    } ;
}
