using System.Collections.Generic;
using System.Linq;
using TorriMex.Common.Utils;
using TorriMex.Common.Utils.Trees;
using TorriMex.Common.ViewModel;
using Xunit;

namespace Enterprise.Tests.Common
{
    /// <summary>
    /// The hierarchy search of HierarchyView.GetHierarchyEnumerator, run on the items' own tree
    /// enumerator: forward in pre-order, backward with the backward counters in post-order.
    /// (HierarchyView itself holds WPF collection views and does not load under Mono.)
    /// </summary>
    public class HierarchySearchTests
    {
        private static HierarchyItemView Item(string name, params HierarchyItemView[] children)
        {
            var item = new HierarchyItemView(name);
            foreach (var child in children)
            {
                item.Children.Add(child);
            }
            return item;
        }

        private static List<string> Walk(TreeEnumeratorBase<HierarchyItemView> enumerator)
        {
            var visited = new List<string>();
            while (enumerator.MoveNext())
            {
                visited.Add((string)enumerator.Current.Data);
            }
            return visited;
        }

        private static HierarchyItemView Sample()
        {
            return Item("root", Item("a", Item("a1"), Item("a2")), Item("b"));
        }

        [Fact]
        public void ANodeClearedFromItsParentCanBeAddedToAnotherNode()
        {
            var root = Sample();
            var a1 = root.Children[0].Children[0];
            root.Children[0].Children.Clear();

            root.Children[1].Children.Add(a1);

            Assert.Same(root.Children[1], a1.Parent);
        }

        [Fact]
        public void ForwardSearchVisitsParentsBeforeChildrenAndSkipsWhatFailsTheFilter()
        {
            var enumerator = Sample().GetTreeEnumerator();
            enumerator.Criteria = item => (string)item.Data != "a";

            Assert.Equal(new[] { "root", "a1", "a2", "b" }, Walk(enumerator));
        }

        [Fact]
        public void BackwardSearchVisitsFromTheLastItemBackToTheRoot()
        {
            var enumerator = Sample().GetTreeEnumerator();
            enumerator.ElementIndexerFactory = new BackwardIndexCounterFactory();
            enumerator.TraversalStrategy = new PostOrderTraversalStrategy();
            enumerator.Reset();

            Assert.Equal(new[] { "b", "a2", "a1", "a", "root" }, Walk(enumerator));
        }

        [Fact]
        public void BackwardSearchFromAStartItemFindsThePreviousMatch()
        {
            var enumerator = Sample().GetTreeEnumerator();
            enumerator.ElementIndexerFactory = new BackwardIndexCounterFactory();
            enumerator.TraversalStrategy = new PostOrderTraversalStrategy();
            enumerator.Reset();

            Assert.True(enumerator.MoveTo(item => (string)item.Data == "a2"));
            Assert.True(enumerator.MoveTo(item => ((string)item.Data).Length == 1));
            Assert.Equal("a", enumerator.Current.Data);
            Assert.False(enumerator.MoveTo(item => (string)item.Data == "b"));
        }

        private static List<string> SearchBackward(HierarchyItemView root, HierarchyItemView startItem)
        {
            var enumerator = new HierarchySearchingEnumerator(root, item => item != root, startItem, true);
            var found = new List<string>();
            while (enumerator.MoveNext())
            {
                found.Add((string)enumerator.Current);
            }
            return found;
        }

        [Fact]
        public void SearchingBackwardWithNoStartItemBeginsAtTheLastItem()
        {
            Assert.Equal(new[] { "b", "a2", "a1", "a" }, SearchBackward(Sample(), null));
        }

        [Fact]
        public void SearchingBackwardFromAnItemReportsEachEarlierItemOnceInReverseOrder()
        {
            var root = Sample();

            Assert.Equal(new[] { "a2", "a1", "a" }, SearchBackward(root, root.Children[1]));
        }
    }
}
