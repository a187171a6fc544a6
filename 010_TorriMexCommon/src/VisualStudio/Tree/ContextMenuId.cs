/*
 * Holds a class ID GUID together with an integer menu identifier.
 */
namespace TorriMex.Common.VisualStudio.Tree {
    using System;

    public class ContextMenuId {
        public Guid ClsidActive;
        public int MenuId;
    }
}
