namespace com.torrimex.util
{
    /// <summary>
    /// UndoRedoAction values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum UndoRedoAction
    {
        Undo = 0,
        Redo = 1,
        UNDO = Undo,
        REDO = Redo,
    }
}
