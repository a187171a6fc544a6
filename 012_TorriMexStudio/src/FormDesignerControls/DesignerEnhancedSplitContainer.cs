using log4net;
using TorriMex.Studio.Forms;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using TorriMex.Studio.Program.IOForms;
using com.torrimex.controls;
using System.Drawing;
using TorriMex.Common.Utils;
using System.Linq;
using System;
using com.torrimex.controls.designers;
using System.Windows.Forms.Design.Behavior;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// Designer User control which holds enhanced splitter container control.
    /// </summary>
    public class DesignerEnhancedSplitContainer : DesignerContainerControl
    {
        /// <summary>
        /// Gets the Enhanced Spliter container.
        /// </summary>
        public IOFormSplitContainer EnhancedSplitContainer { get; private set; }

        /// <summary>
        /// Static and shared by every instance. It is also handed to SplitterWithExpander's static
        /// members, so all splitter captions use it.
        /// </summary>
        private static Font defaultFont = new Font(CommonEnvironment.GetDefaultFontName(true), 9);

        /// <summary>
        /// Bold variant of the same family and size, set as the splitter's BoldFont.
        /// </summary>
        private static Font boldFont = new Font(defaultFont, FontStyle.Bold);

        /// <summary>
        /// Initialization for DesignerEnhancedSplitContainer class.
        /// </summary>
        public DesignerEnhancedSplitContainer()
        {
            // The split container is built and added after the base constructor has already set up
            // AutoScroll, Dock and FormsList.
            EnhancedSplitContainer = new IOFormSplitContainer();
            EnhancedSplitContainer.SplitterThinkness = 20;
            // Resize requests are vetoed by the handler below, so a pane is not shrunk past the
            // controls of its form.
            EnhancedSplitContainer.CanResizeEvent += EnhancedSplitContainer_CanResizeEvent;
            EnhancedSplitContainer.IsExpandedChanged += EnhancedSplitContainer_IsExpandedChanged;
            Controls.Add(EnhancedSplitContainer);

            // These are static assignments, so every SplitterWithExpander is affected, not just
            // this instance.
            SplitterWithExpander.NormalFont = defaultFont;
            SplitterWithExpander.BoldFont = boldFont;
            this.EnhancedSplitContainer.ForeColor = System.Drawing.SystemColors.WindowText;
            this.EnhancedSplitContainer.BackColor = System.Drawing.SystemColors.Window;
            // Offset from the container's top-left corner, leaving a margin around the split
            // container.
            this.EnhancedSplitContainer.Location = new Point(15, 15);
        }

        /// <summary>
        /// Runs when a panel expands or collapses. The sender must be a Panel whose first child is
        /// a DesignerForm.
        /// </summary>
        private void EnhancedSplitContainer_IsExpandedChanged(object sender, EventArgs e)
        {
            Panel panelSender = sender as Panel;
            DesignerForm form = panelSender.Controls[0] as DesignerForm;


            ISelectionService selectionService = Site.GetService(typeof(ISelectionService)) as ISelectionService;
            var selectedcomponents= selectionService.GetSelectedComponents().OfType<IComponent>().ToList();
            List<IComponent> selectList=new List<IComponent>();
            // Keeps only the selected designer components that belong to a different form.
            // Selected non-designer components are dropped as well.
            selectList.AddRange(selectedcomponents.Where(x => x is IDesignerComponent && ((IDesignerComponent)x).DesignerComponentPeer.GetParentForm() != form).ToList());
         
            // If nothing remains, selects the form when its panel is visible, otherwise the split
            // container, so the selection is never left empty.
            if (selectList.Count == 0)
            {
                if (panelSender.Visible)
                {
                    selectList.Add(form);
                }
                else
                {
                    selectList.Add(EnhancedSplitContainer);
                }
            }
            // Replace discards the previous selection instead of merging with it.
            selectionService.SetSelectedComponents(selectList, SelectionTypes.Replace);
            BehaviorService behaviorService = Site.GetService(typeof(BehaviorService)) as BehaviorService;
            if (behaviorService != null)
            {
                behaviorService.SyncSelection();
            }
        }

        /// <summary>
        /// Returning true allows the resize. For horizontal orientation it is allowed when the form
        /// already scrolls vertically or the new size exceeds the lowest child bottom. Example:
        /// child bottoms 120 and 180 allow 181 and refuse 180.
        /// </summary>
        private bool EnhancedSplitContainer_CanResizeEvent(object sender, CanResizeArgs canResizeArgs)
        {
            if (canResizeArgs.Orientation == Orientation.Horizontal)
            {
                 return (canResizeArgs.Panel.Controls[0] as DesignerForm).VerticalScroll.Visible || canResizeArgs.Size > GetMinimumHeight(canResizeArgs.Panel.Controls[0] as DesignerForm);
            }

            // For vertical orientation it is allowed if any panel's form shows a horizontal
            // scrollbar, or the size exceeds the widest right edge across all forms.
            return EnhancedSplitContainer.Panels.Select(x => x.Controls[0] as DesignerForm).ToList()
                                                             .Any(x => x.HorizontalScroll.Visible)
                             || canResizeArgs.Size > GetMinimumWidth();
        }

        /// <summary>
        /// Adds panel at specified index.
        /// </summary>
        /// <param name="name"> The name of the splitter and the form. </param>
        /// <param name="index"> The index of the splitter in the Enhanced Splitter Container. </param> 
        /// <returns> The panel added. </returns>
        public Panel AddChild(string name, int index)
        {
            return EnhancedSplitContainer.AddChild(name, index);
        }

        /// <summary>
        /// Updates the text of the spliter with the name of the attached form.
        /// </summary>
        /// <param name="form"> The designer form for which to update the text. </param>
        public void UpdateText(DesignerForm form)
        {
            // The form must sit directly in one of the panels for its index to be found.
            int index = EnhancedSplitContainer.Panels.IndexOf(form.Parent as Panel);
            EnhancedSplitContainer.UpdateSplitterText(index, form.Text);
        }


        /// <summary>
        /// Largest child Bottom in the form's client coordinates. Returns 0 for a form with no
        /// children.
        /// </summary>
        public int GetMinimumHeight(DesignerForm form)
        {
            int height=0;
            foreach (Control control in form.Controls)
            {
                height = Math.Max(height, control.Bottom);
            }
            return height;

        }

        /// <summary>
        /// Largest child Right across every panel's form, taking each panel's first child as its
        /// form. Returns 0 when no form has children.
        /// </summary>
        public int GetMinimumWidth()
        {
            int width = 0;
            foreach (Panel panel in EnhancedSplitContainer.Panels)
            {
                foreach (Control control in panel.Controls[0].Controls)
                {
                    width = Math.Max(width, control.Right);
                }
            }
            return width;
        }

        /// <summary>
        /// Expands all panels.
        /// </summary>
        public void ExpandAll()
        {
            EnhancedSplitContainer.ExpandAll();
        }

        /// <summary>
        /// Gets all the ioforms.
        /// </summary>
        /// <returns> The list of all the ioForms. </returns>
        public List<IOForm> GetAllForms()
        {
            // Follows the order of Panels. A peer whose ParentForm is not an IOForm yields null in
            // the list.
            return EnhancedSplitContainer.Panels.Select(x => ((DesignerForm)x.Controls[0]).DesignerComponentPeer.ParentForm as IOForm).ToList();
        }

        /// <summary>
        /// Delegate for the FormsAdded events. It indicates which designer form component data have been added.
        /// </summary>
        public delegate void FormsAddedDelegate(List<IDesignerComponentData> designerComponentsdata, List<int> indexes);
       
        /// <summary>
        /// Event which occurs after the FormsAddedDelegate is performed.
        /// </summary>
        public event FormsAddedDelegate FormsAdded;

        private void OnFormsAdded(List<IDesignerComponentData> forms, List<int> indexes)
        {
            if(FormsAdded!= null)
            {
                FormsAdded(forms, indexes);
            }
        }

        /// <summary>
        /// Adds ioforms to the spliter container.
        /// </summary>
        /// <param name="addedForms"> The forms which need to be added. </param>
        /// <param name="indexes"> The indexes of the forms. </param> 
        public void AddForms(List<IOForm> addedForms, List<int> indexes)
        {

            // Only raises FormsAdded, and creates no panels here. The indexes are passed through
            // unchanged.
            OnFormsAdded(addedForms.Cast<IDesignerComponentData>().ToList(),indexes);
        }

        /// <summary>
        /// Deletes forms from the splitter container.
        /// </summary>
        /// <param name="deletedForms"></param>
        public void DeleteForms(List<IOForm> deletedForms)
        {
            // Only calls OnClosed on each form. No panel is removed here.
            foreach (IOForm form in deletedForms)
            {
                form.OnClosed();
            }
        }

        /// <summary>
        /// Delegate for the FormsReordered events. It indicates which designer form component data have been reordered.
        /// </summary>
        public delegate void FormsReorderedDelegate(List<IDesignerComponentData> designerComponentsdata, List<int> indexes);

        /// <summary>
        /// Event which occurs after the FormsReorderedDelegate is performed.
        /// </summary>
        public event FormsAddedDelegate FormsReordered;

        private void OnFormsReordered(List<IDesignerComponentData> forms, List<int> indexes)
        {
            if (FormsReordered != null)
            {
                FormsReordered(forms, indexes);
            }
        }

        /// <summary>
        /// Reorders the forms.
        /// </summary>
        /// <param name="reorderedForms"> The list of forms which are being reordered. </param>
        /// <param name="indexes"> The new indexes of the forms . </param>
        public void ReorderForms(List<IOForm> reorderedForms, List<int> indexes)
        {
            // Panels are collected in the order of reorderedForms, so panels[i] pairs with
            // indexes[i]. Find gives null for a form that has no panel.
            List<Panel> panels = new List<Panel>();
            foreach (IOForm form in reorderedForms)
            {
                panels.Add(EnhancedSplitContainer.Panels.Find(x => (IOForm)((DesignerForm)x.Controls[0]).DesignerComponentPeer.ParentForm == form));
            }

            EnhancedSplitContainer.Reorder(panels, indexes);
        }

    }
}
