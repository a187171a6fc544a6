/*
 * Creates preview controls for designer control data by looking up a creation delegate keyed by
 * the control's model type. This constructor fills the common table, and subclasses add
 * platform-specific entries in their own constructors. Subclasses also set
 * SupportsVerticalAlignment, which InitializeControl passes to every mapped control and table
 * column. The public Create builds the control, obtains a coordinator for it, and only then
 * initializes it with the component and coordinator. Model types with no entry fall back to an
 * unsupported placeholder control.
 */
namespace TorriMex.Studio.Program.MobilePreview
{
    public abstract class PreviewControlFactory
    {
        /// <summary>
        /// Set by subclasses and read only when InitializeControl runs, so it must be set before
        /// any control is created.
        /// </summary>
        protected bool SupportsVerticalAlignment { get; set; }
        
        private Controls.PreviewButton.PreviewButtonControlFactory previewButtonControlFactory;
        protected delegate Controls.IPreviewControl CreateControlDelegate(Forms.ControlData controlData);
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so a subclass cannot register a type that is
        /// already registered here.
        /// </summary>
        protected System.Collections.Generic.Dictionary<Property.ModelType, CreateControlDelegate> previewControlsDictionary = new System.Collections.Generic.Dictionary<Property.ModelType, CreateControlDelegate>();

        public PreviewControlFactory()
        {
            this.previewButtonControlFactory = new Controls.PreviewButton.PreviewButtonControlFactory();

            //Controls
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientLabel, controlData => new Controls.LogicalControls.PreviewLabel(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientEdit, controlData => new Controls.LogicalControls.PreviewEdit.PreviewEdit(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientSubform, controlData => new Controls.LogicalControls.PreviewSubform(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientBrowser, controlData => new Controls.LogicalControls.PreviewBrowser(controlData));
            // Push buttons are created by a separate button factory rather than directly by a
            // constructor.
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientPushButton, controlData => this.previewButtonControlFactory.Create(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientCombobox, controlData => new Controls.LogicalControls.PreviewComboBox(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientImage, controlData => new Controls.LogicalControls.PreviewImage(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientGroup, controlData => new Controls.PreviewGroup.PreviewGroup(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientLine, controlData => new Controls.LogicalControls.PreviewLine(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientTable, controlData => new Controls.PreviewTable.PreviewTableControl(controlData));
            previewControlsDictionary.Add(Property.ModelType.CtrlRichClientRadio, controlData => new Controls.LogicalControls.PreviewRadioControl(controlData));            
        }

        /// <summary>
        /// Order matters: the coordinator is made from the freshly created control and then handed
        /// to Initialize together with the designer component.
        /// </summary>
        public Controls.IPreviewControl Create(Forms.ControlData controlData, System.Windows.Forms.Control component, Controls.ICoordinatorFactory coordinatorFactory)
        {
            Controls.IPreviewControl control = Create(controlData);
            global::Controls.com.torrimex.ICoordinator coordinator = coordinatorFactory.Create(control);
            control.Initialize(component, coordinator);
            return control;
        }

        public abstract Controls.PreviewForm.PreviewLogicalForm CreatePreviewLogicalForm(Forms.FormData formData, System.Drawing.Size deviceSize);


        /// <summary>
        /// Only mapped types get SetAlignment; the unsupported placeholder is returned without it.
        /// </summary>
        private Controls.IPreviewControl Create(Forms.ControlData controlData)
        {
            Controls.IPreviewControl control = null;
            if (previewControlsDictionary.ContainsKey(controlData.PropList.ModelType))
            {
                control = previewControlsDictionary[controlData.PropList.ModelType](controlData);
                InitializeControl(control);
            }
            else
            {
                control = new Controls.LogicalControls.PreviewUnsupportedControl(controlData);
            }
            return control;
        }
        /// <summary>
        /// Columns bypass the type table: after alignment and Init, each column is inserted at
        /// Layer minus one, so Layer 3 gives position 2, together with the table's right-to-left
        /// flag.
        /// </summary>
        public Controls.PreviewTable.PreviewLogicalTableColumn CreateColumn(Forms.ControlData controlData, System.ComponentModel.Component designerComponent, global::com.torrimex.controls.ITableManager tableManager)
        {
            Controls.PreviewTable.PreviewLogicalTableColumn column = new Controls.PreviewTable.PreviewLogicalTableColumn(controlData, tableManager);
            InitializeControl(column);
            column.Init(designerComponent);
            tableManager.ColumnsManager.Insert(column, controlData.PropList.Layer - 1, tableManager.RightToLeftLayout);
            return column;
        }

        /// <summary>
        /// Shared step for mapped controls and table columns.
        /// </summary>
        protected void InitializeControl(Controls.IPreviewControl control)
        {
            control.SetAlignment(this.SupportsVerticalAlignment);
        }
    }
}
