using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes {
    /// <summary>
    /// NonEditableTextColumn
    /// 
    /// Allow the user to view text inside a read/only textbox control, 
    /// this cell does not support editing mode at all
    /// 
    /// This control support below features:
    /// 
    /// 1.DataTemplate
    /// 1.DataTemplateSelector
    /// 1.StringFormat Binding format
    /// 
    /// This features must be used inside xaml, not from code behind.
    /// </summary>
	public class NonEditableTextColumn : BaseTextColumn {
        private String cellTemplateName;

            /// <summary>
            /// This is the default template. SetCellTemplateName can replace it.
            /// </summary>
            public NonEditableTextColumn() {
            this.cellTemplateName = "SimpleTextCellTemplate";
            }

            protected internal override string CellTemplateName
            {
                get
                {
                    return this.cellTemplateName;
                }
            }

            protected internal override string CellEditingTemplateName
            {
                get
                {
                    // Should use the same DataTemplate as CellDataTemplate, 
                    // but DataGridTemplateColumnCellEditingTemplate needs a template.
                    return this.CellTemplateName;
                }
            }

            /// <summary>
            /// Because the editing name follows this one, this call changes both the regular and
            /// the editing template.
            /// </summary>
            public void SetCellTemplateName(string cellTemplateName)
            {
                this.cellTemplateName = cellTemplateName;
            }
    }
}
