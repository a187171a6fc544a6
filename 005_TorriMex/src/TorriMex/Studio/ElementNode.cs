using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

using Microsoft.VisualStudio.Project;

using Microsoft.VisualStudio;

using TorriMex.Common.Utils;

using TorriMex.Studio.DataElement;

using Microsoft.VisualStudio.Shell.Interop;

namespace TorriMex.Studio
{
    /// <summary>
    /// Stands for one repository element in the project tree. The caption comes from the element
    /// and the node removes itself once the reference loses its element.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    public class ElementNode : MgFileNodeBase
    {
        #region Properties

        /// <summary>
        /// Reference to the running data element
        /// </summary>
        public DataElementReference ElementReference { get; private set; }

        /// <summary>
        /// Running data element, if exists
        /// </summary>
        public IDataElement Element { get; private set; }

        /// <summary>
        /// Kept only when the node is built without an element reference.
        /// </summary>
        private string caption = "unknown caption";
        private bool disposed = false;

        private Func<DataElementReference, string> captionCallback;

        /// <summary>
        /// Callback function to be provided by subclasses so to return an updated caption
        /// </summary>
        public Func<DataElementReference, string> CaptionCallback
        {
            get
            {
                return captionCallback;
            }
            set
            {
                captionCallback = value;
                // The caption is recomputed as soon as a callback is assigned, so the value must
                // be non-null. It replaces the text taken from Element.ToString().
                caption = captionCallback(ElementReference);
            }
        }

        #endregion

        #region Ctor


        public ElementNode(ProjectNode root, DataElementReference elementReference, ProjectElement elem) : base(root, elem)
        {
            ElementReference = elementReference;
            if (ElementReference != null)
            {
                ElementReference.PropertyChanged += elementReference_PropertyChanged;
                Element = ElementReference.ReferencedElement as IDataElement;
                caption = Element?.ToString() ?? caption;
            }

        }

        #endregion
        
        protected override void Dispose(bool disposing)
        {
            // The disposed flag keeps the handler from being unhooked twice, while base.Dispose
            // still runs on every call.
            if (disposing && !disposed)
            {
                if (ElementReference != null)
                {
                    ElementReference.PropertyChanged -= elementReference_PropertyChanged;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        void elementReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the reference triggers this check. The node leaves the tree
            // once no element is referenced.
            if (!ElementReference.HasReferencedElement)
            {
                this.Remove(false);
            }
        }

        /// <summary>
        /// Return the caption of this node
        /// </summary>
        public override string Caption => caption;

        protected void SetCaption(string newCaption)
        {
            caption = newCaption;
        }

        /// <summary>
        /// Creates a document manager object to deal with opening/editing this node
        /// </summary>
        /// <returns>MgFileNodeDocumentManager</returns>
        protected internal override DocumentManager GetDocumentManager()
        {

            return new MgFileNodeDocumentManager(this);
        }

        /// <summary>
        /// Returns the string to be used in the URL property which is used
        /// as the base for most of our stuff, e.g the caption in the Task tree of the integration window
        /// </summary>
        public override string GetMkDocument()
        {
            if (Element is ITableElement)
            {
                return string.Format("item://{0}#{1}.xml", Element.GetType().Name, ((ITableElement)Element).Isn);
            }
            // All other elements of one type share a single moniker.
            return string.Format("item://{0}.xml", Element.GetType().Name);
        }

        protected override void DoDefaultAction()
        {
            MgFileNodeDocumentManager manager = this.GetDocumentManager() as MgFileNodeDocumentManager;
            Guid emptyGuid = Guid.Empty;

            // The first open keeps the frame hidden so it can be registered with the package
            // before it is shown. The second call then shows it.
            manager.Open(false, false, emptyGuid,out IVsWindowFrame frame,WindowFrameShowAction.DoNotShow);
            AddEditor(frame);
            manager.Open(false, false, emptyGuid, out frame, WindowFrameShowAction.Show);
        }

        public override object GetProperty(int propId)
        {

            // Positive ids are looked up as NodePropertiesIDs. Shell hierarchy ids are negative
            // and fall to the else branch.
            if (propId > 0 )
            {
                if ((NodePropertiesIDs)propId == NodePropertiesIDs.PROPID_RelatedObject)
                {
                    return this.Element;
                }

            }
            else
            {
                // When a callback is set, the save name is recomputed on each request rather than
                // read from the cached caption.
                if ((__VSHPROPID)propId == __VSHPROPID.VSHPROPID_SaveName && CaptionCallback != null)
                {
                    return CaptionCallback(this.ElementReference);
                }
            }
            return base.GetProperty(propId);
        }
    }
}
