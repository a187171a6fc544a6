namespace TorriMex.Studio.NodeTypes.Task
{
    /// <summary>
    /// Commits the task editor's pending edits; false when they could not be committed.
    /// </summary>
    public delegate bool CommitChangesDelegate();
}
