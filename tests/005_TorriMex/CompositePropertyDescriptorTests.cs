using System;
using System.ComponentModel;
using Moq;
using Studio.VSIntegration.CommandHandling;
using TorriMex.Studio.Property.PropertiesPresenters;
using Xunit;

namespace Enterprise.Tests.VSIntegration
{
    /// <summary>
    /// The descriptor that merges one property of several selected objects in the property grid.
    /// </summary>
    public class CompositePropertyDescriptorTests
    {
        public class Plain
        {
            public string Text { get; set; }
        }

        [Fact]
        public void BreakOnAMixedSelectionBreaksTheCapableDescriptorAndSkipsThePlainOne()
        {
            var capable = new Mock<PropertyDescriptor>("Text", new Attribute[0]) { CallBase = true };
            capable.Setup(d => d.PropertyType).Returns(typeof(string));
            var studioDescriptor = capable.As<IMgPropertyDescriptor>();
            studioDescriptor.Setup(d => d.CanBreak()).Returns(true);
            var plain = TypeDescriptor.GetProperties(typeof(Plain))["Text"];
            var type = typeof(MappedCommandsService).Assembly.GetType("Studio.VSIntegration.Helpers.CompositePropertyDescriptor");
            var composite = (IMgPropertyDescriptor)Activator.CreateInstance(type, "Text", new[] { capable.Object, plain }, new Attribute[0]);

            Assert.True(composite.CanBreak());
            composite.BreakProperty();

            studioDescriptor.Verify(d => d.BreakProperty(), Times.Once());
        }
    }
}
