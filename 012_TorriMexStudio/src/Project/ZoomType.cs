/*
 * Lists the kinds of zoom action. Some members carry a ZoomType attribute that ties them to a
 * DllObjectType, and the others have none. Models, DataSources, Programs and Subtask are each
 * named by two members, so the attribute alone does not tell those members apart.
 */
namespace TorriMex.Studio.Project
{
  using TorriMex.Studio.DataElement;

// ReSharper disable InconsistentNaming
  public enum ZoomType
  {
    /// <summary>
    /// Undefined is first, so its value is 0, which is also the default of any ZoomType field.
    /// </summary>
    Undefined,
    [ZoomType(DllObjectType.Models)] SelectModels,
    [ZoomType(DllObjectType.DataSources)] SelectDataSource,
    [ZoomType(DllObjectType.Programs)] SelectProgram,
    [ZoomType(DllObjectType.Subtask)] SelectSubtask,
    [ZoomType(DllObjectType.Helps)] SelectHelp,
    [ZoomType(DllObjectType.Rights)] SelectRight,
    [ZoomType(DllObjectType.Menus)] SelectMenu,
    [ZoomType(DllObjectType.Components)] SelectComponent,
    /// <summary>
    /// Values are implicit and follow declaration order, so SelectOpenFile is 9, and a member
    /// inserted above any point changes the value of every member after it.
    /// </summary>
    SelectOpenFile,
    SelectSaveFile,
    SelectExpression,
    SelectExpressionReadOnly,
    SelectVariable,
    SelectInternalEvent,
    SelectFunction,
    ModifyPicture,
    SelectSystemEvent,
    APGFieldsList,
    APGLinksList,
    SelectDataSourceColumns,
    SelectDataSourceKeys,
    [ZoomType(DllObjectType.DataSources)] SelectAllDataSources,
    [ZoomType(DllObjectType.Programs)] SelectAllPrograms,
    [ZoomType(DllObjectType.Models)] SelectAllModels,
    [ZoomType(DllObjectType.UserEvent)] SelectUserEvent,
    SelectUserEventReadOnly,
    SelectIoForm,
    SelectIoDevice,
    SelectControls,
    SelectDisplayForm,
    SelectNewTags,
    [ZoomType(DllObjectType.Subtask)] ComplexIsnBasedSelectSubtask,
    Arguments,
    SelectDatabase,
    EventParameters,
    SelectPrinter,
    SelectMobileDevice,
    SelectBackgroundColor,
    SelectForegroundColor,
    SelectAllWebServices,
    OpenDotNetSnippet,
    SQLCommand,
    WebSArguments,
    DotNetEventName,
    InvokeWebService,
    InvokeCom,
    SelectOpenRootFolder,
    /// <summary>
    /// SelectOpenImageFolder is the last member and has the value 48.
    /// </summary>
    SelectOpenImageFolder,
  }
// ReSharper restore InconsistentNaming
}
