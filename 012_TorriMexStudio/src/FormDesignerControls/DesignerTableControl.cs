using TorriMex.Studio.FormDesignerControls.ControlDesigners;
using TorriMex.Studio.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace TorriMex.Studio.FormDesignerControls {

  [Designer(typeof(StudioTableControlDesigner))]
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed")]
  public class DesignerTableControl : com.torrimex.controls.TableControlUnlimitedItems {

    /// <summary>
    /// constructor
    /// </summary>
    protected DesignerTableControl() {
      // The studio view of a table has no border and no vertical scroll bar.
      BorderStyle = System.Windows.Forms.BorderStyle.None;
      VerticalScrollBar = false;
      // Copied once at construction. Later changes to the environment item are not picked up by a
      // table that already exists.
      SpecialTable2dPrint = Environment.StudioEnvironment.EnvironmentItem.SpecialTable2dPrint;
    }

    /// <summary>
    /// In studio the control can't have frozen columns
    /// </summary>
    protected override int WidthOfFrozenColumns { get { return 0; } }

    /// <summary>
    /// In studio the control can't have freeze columns on scroll
    /// </summary>
    public override bool FreezeColumnOnScroll() {
      return false;
    }
    /// <summary>
    /// Inheriting classes might do somthing in addition
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void OnDesignerRemoveColumn(object sender, EventArgs e) {
      // Without this guard, RemoveColumn would be called with index -1 when the table has no
      // columns.
      if (Columns.Count > 0) {
        ((DesignerTableControlPanel)Parent).DesignerTablePanelPeer.RemoveColumn(ColumnCount - 1);
      }
    }
    /// <summary>
    /// Inheriting classes might do somthing in addition
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void OnDesignerAddColumn(object sender, EventArgs e) {
      ((DesignerTableControlPanel)Parent).DesignerTablePanelPeer.AddColumn(ColumnCount - 1);
    }

    /// <summary>
    /// Inheriting classes might do somthing in addition
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void OnDesignerCreateRowEditingButtons(object sender, EventArgs e) {
      ((DesignerTableControlPanel)Parent).DesignerTablePanelPeer.CreateRowEditingButtons();
    }
    /// <summary>
    /// need to remove all the columns from the container
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (Columns != null) {
        // The columns are copied into a list first, because disposing a column can take it out of
        // Columns. Changing that collection while enumerating it would throw.
        foreach (com.torrimex.controls.TableColumn column in new List<com.torrimex.controls.TableColumn>(Columns)) {
          column.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// handle drag and drop of columns
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="ea"></param>
    protected override void header_AfterSectionTrack(object sender, com.torrimex.controls.HeaderSectionWidthEventArgs ea) {
      // One designer transaction makes a column drag a single undo step named "Move column". If
      // the base call throws, the transaction is disposed without Commit and is therefore
      // cancelled.
      using (var transaction = GetDesignerHost().CreateTransaction("Move column")) {
        base.header_AfterSectionTrack(sender, ea);
        transaction.Commit();
      }
    }

    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

  }
}
