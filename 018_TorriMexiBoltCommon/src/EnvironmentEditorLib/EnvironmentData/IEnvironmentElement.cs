/*
 * Contract for a node in an environment element tree. It covers identity, a parent link through
 * ParentElementId, type, path, a dirty flag, visibility and saved name, plus flags for adding,
 * deleting and renaming children.
 */
namespace EnvironmentEditorLib.EnvironmentData
{
    public interface IEnvironmentElement
    {
        string Id { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string ParentElementId { get; set; }
        string ElementType { get; set; }
        int ElementTypeId { get; set; }
        string PhysicalPath { get; set; }
        bool IsDirty { get; set; }
        bool CanAddChildren { get; }
        bool CanDeleteChildren { get; }
        bool CanRenameChildren { get; }
        string Visibility { get; set; }
        bool IsDefaultResource { get; set; }
        string SavedName { get; set; }
        IEnvironmentElement Clone();
    }
}
