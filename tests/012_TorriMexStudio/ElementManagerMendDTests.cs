using Moq;
using TorriMex.Studio.DataElement;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class ElementManagerMendDTests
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
    }
}
