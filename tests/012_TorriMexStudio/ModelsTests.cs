using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class ModelsTests
    {
        [Fact]
        public void TheBrowserAndTheOleControlOfAGui0FormAreEachFoundByTheirLetter()
        {
            var manager = new ModelsDataManager();
            // the Studio's registrator is internal; its models table needs no resources
            Type registrator = typeof(ModelsDataManager).Assembly.GetType("TorriMex.Studio.Repositories.Models.ModelsDataRegistrator");
            registrator.GetMethod("RegisterModels").Invoke(Activator.CreateInstance(registrator, manager), null);
            var ole = new DesignerControlTypeData { AllowedModelTypes = new List<ModelType> { ModelType.CtrlGui0Ole2 } };
            var browser = new DesignerControlTypeData { AllowedModelTypes = new List<ModelType> { ModelType.CtrlGui0Browser } };
            manager.RegisterDesignerControl(ole);
            manager.RegisterDesignerControl(browser);

            var found = Enumerable.Range('A', 26).Select(letter => manager.GetDesignerControlTypeDataByModelAttr(ModelType.FormGui0, (char)letter)).ToList();

            Assert.Contains(ole, found);
            Assert.Contains(browser, found);
        }
    }
}
