using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util.notifyCollection;
using Xunit;

namespace Enterprise.Tests.ComTorrimex
{
    public class ControlsTests
    {
        [Fact]
        public void TableControlPlacesItsColumnsAndTellsOfAMove()
        {
            using (var table = new TableControl { Bounds = new Rectangle(0, 0, 300, 150), BorderStyle = BorderStyle.None, VerticalScrollBar = false })
            {
                table.Columns.Add(new TableColumn { Text = "A", Width = 100 });
                table.Columns.Add(new TableColumn { Text = "B", Width = 80 });
                NotifyCollectionChangedEventArgs moved = null;
                table.CollectionChanged += (s, e) => moved = e;

                Assert.Equal(new Rectangle(100, 20, 80, 130), table.GetColumnRectangle(1, false));
                TableHitTestResult hit = table.HitTest(new Point(150, 60));
                Assert.Equal(TableHitTestArea.Column, hit.Area);
                Assert.Equal("B", hit.TableColumn.Text);
                Assert.Equal(TableHitTestArea.Title, table.HitTest(new Point(10, 5)).Area);

                table.Columns.Move(1, 0);
                Assert.Equal(NotifyCollectionChangedAction.Move, moved.Action);
                Assert.Equal(1, moved.OldStartingIndex);
                Assert.Equal(0, moved.NewStartingIndex);
                Assert.Equal(new Rectangle(0, 20, 80, 130), table.GetColumnRectangle(0, false));
            }
        }

        [Fact]
        public void SplitContainerResizesAPanelOnlyWhenAllowed()
        {
            using (var split = new EnhancedSplitContainer { Size = new Size(200, 300), SplitterThinkness = 4 })
            {
                split.SplitPanelsCount = 2;
                split.CanResizeEvent += (s, args) => args.Size >= 50;

                Assert.False(split.ResizePanel(split.Panels[0], 20));
                Assert.True(split.ResizePanel(split.Panels[0], 120));
                Assert.Equal(120, split.Panels[0].Height);
                // the second panel follows the splitter and fills the rest
                Assert.Equal(124, split.Panels[1].Top);
                Assert.Equal(300 - 124, split.Panels[1].Height);
            }
        }
    }
}
