using System;
using System.Linq;
using Moq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Repositories.Tables.DB.Keys;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class ElementManagerTests
    {
        private delegate bool OpenChild(int parentHandle, int childHandle, int parentIsn, int childType, out IntPtr result);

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

        [Fact]
        public void TheIndexWalkYieldsEveryKeyAndASegmentsParentIsItsKey()
        {
            StudioEngine.Mock.Setup(w => w.Open(It.IsAny<int>(), It.IsAny<int>())).Returns(true);
            var manager = new DbIndexManager();
            Key first = new Key { Isn = 1 }, second = new Key { Isn = 2 };
            var segment = Mock.Of<ITableElement>(e => e.Isn == 11 && e.HeaderIsn == 1);
            manager.KeyCollection.Items.Add(first);
            manager.KeyCollection.Items.Add(second);
            manager.DataElementCollection.Items.Add(segment);

            Assert.Equal(new object[] { first, segment, second }, manager.Cast<object>().ToArray());
            Assert.Same(first, manager.GetHierarchyTraversingEnumerator().GetParent(segment));
        }

        [Fact]
        public void AControlPlacedOnTheFormHasNoTableAncestorLayer()
        {
            StudioEngine.Mock.Setup(w => w.OpenChildCollection(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<int>(), It.IsAny<int>(), out It.Ref<IntPtr>.IsAny))
                .Returns(new OpenChild((int parent, int child, int isn, int type, out IntPtr result) =>
                {
                    result = StudioEngine.Success();
                    return true;
                }));
            var form = new IOForm(null);
            form.ControlsDataMEM = new ControlsDataMultipleElementManager(form, 1);
            var control = new ControlData(form) { Isn = 5 };
            form.ControlsDataMEM.Items.Add(control);

            Assert.Equal('\0', control.AncestorLayer);
        }
    }
}
