using System.Windows.Forms.Design;

namespace TorriMex.Studio.Designer
{
    /// <summary>
    /// The form designer's options ("WindowsFormsDesigner\General": GridSize, ShowGrid,
    /// SnapToGrid, UseSnapLines), which HostSurface sets from the studio's grid settings.
    /// </summary>
    internal class MgDesignerOptionService : WindowsFormsDesignerOptionService
    {
    }
}
