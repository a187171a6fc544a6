using System.Collections.ObjectModel;
using TorriMex.Common.ViewModel;
using Xunit;

namespace Enterprise.Tests.Common
{
    /// <summary>
    /// A text filter chained to a criteria filter, as the pick lists chain them: each filter
    /// decides or hands the item on.
    /// </summary>
    public class FilterTests
    {
        private class NameFilter : TextFilter
        {
            public NameFilter(FilterBase next) : base(next) { }

            public override bool? ShouldAccept(object obj)
            {
                if (string.IsNullOrEmpty(SearchText))
                    return null;
                return ((string)obj).Contains(SearchText);
            }
        }

        private class KindFilter : CriteriaFilter
        {
            private readonly ObservableCollection<object> criteria = new ObservableCollection<object> { "all", "short" };

            public KindFilter() : base(null) { }

            public override ObservableCollection<object> CriteriaCollection { get { return criteria; } }

            public override bool? ShouldAccept(object obj)
            {
                if ((string)SelectedCriteria == "short")
                    return ((string)obj).Length <= 3;
                return null;
            }
        }

        [Fact]
        public void AnUndecidedFilterHandsTheItemToTheNextOne()
        {
            var kind = new KindFilter();
            var name = new NameFilter(kind);

            Assert.True(name.Accept("longname"));

            kind.SelectedCriteria = "short";
            Assert.False(name.Accept("longname"));
            Assert.True(name.Accept("abc"));

            name.SearchText = "x";
            Assert.False(name.Accept("abc"));
            Assert.True(name.Accept("longxname"));
            Assert.True(name.Accept(null));
        }

        [Fact]
        public void ClearingTheFiltersRestoresTheirDefaults()
        {
            var kind = new KindFilter { SelectedCriteria = "short" };
            var name = new NameFilter(kind) { SearchText = "x" };

            name.ClearFilter();
            kind.ClearFilter();

            Assert.Equal(string.Empty, name.SearchText);
            Assert.Equal("all", kind.SelectedCriteria);
            Assert.True(name.Accept("longname"));
        }

        [Fact]
        public void AHeaderLastInTheChainIsKeptForItsChildren()
        {
            var header = new HierarchyItemView("group", data => (string)data == "group");
            header.Children.Add(new HierarchyItemView("item"));

            Assert.True(new HeaderFilter(null, false).Accept(header));
        }
    }
}
