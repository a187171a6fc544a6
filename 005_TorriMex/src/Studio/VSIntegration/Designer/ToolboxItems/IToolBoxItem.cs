namespace Studio.VSIntegration.Designer.ToolboxItems
{
    /// <summary>
    /// A toolbox item whose data is loaded the first time it is drawn.
    /// </summary>
    public interface IToolBoxItem
    {
        void InitializeItem();
    }
}
