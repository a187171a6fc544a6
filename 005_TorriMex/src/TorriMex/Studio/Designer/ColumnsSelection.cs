/*
 * Keeps one selection indicator per selected table column in step with the designer's selection.
 * RefreshSelection first drops the indicators whose column has left the selection. It then creates
 * or reuses an indicator for each selected column and shows it again at the column peer's current
 * rectangle. Indicators that already exist are therefore repositioned on every refresh, not only
 * new ones.
 */
using System.Collections;
using System.Collections.Generic;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

namespace TorriMex.Studio.Designer
{
    internal class ColumnsSelection
    {
        /// <summary>
        /// Indicators owned by this class, at most one per column object; each is hidden and
        /// disposed when its column leaves the selection.
        /// </summary>
        List<ColumnSelectionDesignerIndicator> columnDesignerIndicators = new List<ColumnSelectionDesignerIndicator>();

        internal void RefreshSelection(IList newSelection)
        {
            // Removal runs before adding, so the add pass searches only indicators whose column is
            // still selected.
            RemoveUnselectedColumns(newSelection);
            AddSelectedColumns(newSelection);
        }

        void AddSelectedColumns(IList newSelection)
        {
            foreach (object item in newSelection)
            {
                // Selected items that are not table columns are ignored here.
                if (item is DesignerTableColumn)
                {
                    DesignerTableColumn column = item as DesignerTableColumn;
                    ColumnSelectionDesignerIndicator designerIndicator =
                        columnDesignerIndicators.Find(i => i.TableColumn == item);
                    if (designerIndicator == null)
                    {
                        designerIndicator = new ColumnSelectionDesignerIndicator(column);
                        columnDesignerIndicators.Add(designerIndicator);
                    }

                    // The rectangle is recomputed from the peer on every refresh, so a reused
                    // indicator follows column moves and resizes.
                    designerIndicator.Rectangle = ((DesignerTableColumnPeer) column.DesignerComponentPeer).GetIndicatorRectangle();
                    designerIndicator.Show(column.TableControl);
                }
            }
        }

        void RemoveUnselectedColumns(IList newSelection)
        {
            // Walks the list backwards so that removing an entry does not shift the entries still
            // to be visited.
            for (int i = columnDesignerIndicators.Count - 1; i >= 0; i--)
            {
                ColumnSelectionDesignerIndicator item = columnDesignerIndicators[i];
                if (!newSelection.Contains(item.TableColumn))
                {
                    item.Hide();
                    item.Dispose();
                    columnDesignerIndicators.Remove(item);
                }
            }
        }
    }
}
