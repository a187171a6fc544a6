using Microsoft.VisualStudio;

namespace TorriMex.Studio
{
    /// <summary>
    /// The clipboard buttons of the shell's edit menu, as the form designer receives them in an
    /// external command's CommandID.
    /// </summary>
    public enum MenuButtonConstants
    {
        Cut = VSConstants.VSStd97CmdID.Cut,
        Copy = VSConstants.VSStd97CmdID.Copy,
        Paste = VSConstants.VSStd97CmdID.Paste,
        Delete = VSConstants.VSStd97CmdID.Delete
    }
}

namespace TorriMex.Studio.Shell
{
    /// <summary>
    /// The Studio's layout buttons as the form designer receives them in an external command's
    /// CommandID. The spacing buttons are the shell's own commands; arrange, wizardification and
    /// duplicate are Studio buttons that no pane of this package registers, so they take ids
    /// above the shell's standard command range and reach the designer only from a host that
    /// sends them.
    /// </summary>
    public enum StudioMenuButtons
    {
        MsoMagicHorizontalSpace = VSConstants.VSStd97CmdID.HorizSpaceMakeEqual,
        MsoMagicVerticalSpacee = VSConstants.VSStd97CmdID.VertSpaceMakeEqual,
        MsoMagicArrange = 0x8001,
        MsoMagicWizardification = 0x8002,
        MsoMagicDuplicate = 0x8003
    }
}
