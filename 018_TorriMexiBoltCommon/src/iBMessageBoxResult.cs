namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// iBMessageBox casts MessageBoxResult to this enum, so the values are those of MessageBoxResult.
    /// </summary>
    public enum iBMessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
