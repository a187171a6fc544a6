namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// The studio's wait dialog as IComponentStudioUtils hands it to a component.
    /// </summary>
    public interface IWaitDialog
    {
    }
}
