namespace com.torrimex.util
{
    /// <summary>
    /// DataViewOperationType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum DataViewOperationType
    {
        DataViewOperationTypeNone = 0,
        DataViewOperationTypeVariable = 1,
        DataViewOperationTypeField = 2,
        DataViewOperationTypeParameter = 3,
        INTERVAL = 4,
        SetCor = 5,
        SetPar = 6,
        SetVar = 7,
        COLUMN = 8,
        PARAMETER = 9,
        VIRTUAL = 10,
    }
}
