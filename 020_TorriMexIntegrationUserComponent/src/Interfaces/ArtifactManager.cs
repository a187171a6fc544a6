using System.Collections.Generic;
using System.IO;

namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Represents a small struct for holding old and new value of a property
    /// </summary>
    public class ValueChange
    {
        /// <summary>
        /// Gets or sets the old value of the property
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// Gets or sets the new value of the property
        /// </summary>
        public string NewValue { get; set; }
    }

    /// <summary>
    /// Represents a collection of domain Artifact actions.
    /// </summary>
    public class ArtifactsDescription
    {
        /// <summary>
        /// Default c'tor
        /// </summary>
        public ArtifactsDescription()
        {
            // Both lists start empty and have private setters, so callers add actions but cannot
            // replace the lists.
            OnApplyActions = new List<ArtifactAction>();
            OnCancelActions = new List<ArtifactAction>();
        }

        /// <summary>
        /// Gets a collection of actions to be performed on Apply
        /// </summary>
        public List<ArtifactAction> OnApplyActions { get; private set; }

        /// <summary>
        /// Gets a collection of actions to be performed on Cancel
        /// </summary>
        public List<ArtifactAction> OnCancelActions { get; private set; }
    }

    /// <summary>
    /// Represents an Artifact related action
    /// </summary>
    public class ArtifactAction
    {
        /// <summary>
        /// Gets or sets the action type
        /// </summary>
        public ArtifactActionType ActionType { get; set; }

        /// <summary>
        /// Gets or sets the old file/folder path to act upon
        /// </summary>
        public string OldObjectPath { get; set; }

        /// <summary>
        /// Gets or sets the new file/folder path to act upon
        /// </summary>
        public string ObjectPath { get; set; }



        /// <summary>
        /// Executes the action according to its settings
        /// </summary>
        public void Execute()
        {
            // A missing source is skipped without error, but an existing target still makes Move
            // throw IOException.
            switch (ActionType)
            {
                case ArtifactActionType.DeleteFile:
                    // File.Delete on a missing path does not throw; the Exists check keeps the
                    // pattern matching the move cases.
                    if (File.Exists(ObjectPath)) File.Delete(ObjectPath);
                    break;
                case ArtifactActionType.MoveFile:
                    // The file is moved only when the old path exists; ObjectPath must not already
                    // exist.
                    if (File.Exists(OldObjectPath)) File.Move(OldObjectPath, ObjectPath);
                    break;
                case ArtifactActionType.DeleteFolder:
                    // The true argument deletes recursively, so everything inside the folder is
                    // removed too.
                    if (Directory.Exists(ObjectPath)) Directory.Delete(ObjectPath, true);
                    break;
                case ArtifactActionType.MoveFolder:
                    // Directory.Move fails if ObjectPath already exists or lies on another volume.
                    if (Directory.Exists(OldObjectPath)) Directory.Move(OldObjectPath, ObjectPath);
                    break;
                default:
                    // Values outside the four defined action types do nothing.
                    break;
            }
        }

        /// <summary>
        /// Gets whether this object represents a file action
        /// </summary>
        public bool IsFileAction
        {
            // Exactly one of IsFileAction and IsFolderAction is true for the four defined types,
            // and both are false for any other value.
            get { return ActionType == ArtifactActionType.MoveFile || ActionType == ArtifactActionType.DeleteFile; }
        }

        /// <summary>
        /// Gets whether this object represents a folder action
        /// </summary>
        public bool IsFolderAction
        {
            get { return ActionType == ArtifactActionType.MoveFolder || ActionType == ArtifactActionType.DeleteFolder; }
        }
    }
}
