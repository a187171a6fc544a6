using System;
using Moq;
using TorriMex.Studio.DataElement;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class ElementManagerTests
    {
        [Fact]
        public void AFailedEngineSaveLeavesTheDocumentDirty()
        {
            var manager = new SingleElementManager<IDataElement>(() => Mock.Of<IDataElement>(), DllObjectType.Models, null);
            manager.IsDirty = true;
            StudioEngine.Mock.Setup(w => w.Save(manager.Handle)).Returns(false);

            manager.Save();

            Assert.True(manager.IsDirty);
        }

        [Fact]
        public void AReplacedItemIsFoundUnderItsOwnKey()
        {
            var items = new KeyedTableElementCollection();
            var replacement = Mock.Of<ITableElement>(e => e.Isn == 2);
            items.Add(Mock.Of<ITableElement>(e => e.Isn == 1));

            items[0] = replacement;

            Assert.Same(replacement, items.GetItemByKey(2));
            Assert.Null(items.GetItemByKey(1));
        }

        [Fact]
        public void ALoadThatFailedOnceIsRetried()
        {
            var element = new Mock<IDataElement>();
            element.Setup(e => e.UnmarshalData(It.IsAny<IntPtr>(), It.IsAny<object>())).Throws(new InvalidOperationException());
            var manager = new SingleElementManager<IDataElement>(() => element.Object, DllObjectType.Models, null);
            manager.Invalidate(false);

            Assert.Throws<InvalidOperationException>(() => manager.InitData());

            Assert.True(manager.NeedToRefreshData);
        }
    }
}
