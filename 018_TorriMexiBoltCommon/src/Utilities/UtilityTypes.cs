using System;

namespace Torrimex.iBolt.Common.Utilities
{
    /// <summary>
    /// How the database wizard was left.
    /// </summary>
    public enum DatabaseWizardResult
    {
    }

    /// <summary>
    /// MEF metadata of an exported ResourceManager (ExportedResourceManagerAttribute).
    /// </summary>
    public interface IImportedResourceManagerInfo
    {
        string Prefix { get; }
    }
}
