using System;
using System.ComponentModel;
using System.Reflection;
using com.torrimex.util;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Utils;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class PropertyTests
    {
        [Fact]
        public void AValueSetOnAPropertyListIsReadBackWithItsExpression()
        {
            var list = new MagicSystemPropList(ModelType.Field);

            list.Length = 12L;
            list.SetPropertyExpression(PropType.Length, 3);

            Assert.Equal(12L, list.Length);
            Assert.Equal(3, list.GetPropertyExpression(PropType.Length));
            Assert.False(list.CanBreakProperty(PropType.Length));
            Assert.True(list.CanBreakProperty(PropType.Picture));
            Assert.Equal(0, list.GetPropertyExpression(PropType.Picture));
        }

        [Fact]
        public void ChangeEventsWaitUntilEveryDisableIsMatchedByAnEnable()
        {
            var list = new MagicSystemPropList(ModelType.Field);
            int raised = 0;
            list.PropertyChanged += (s, e) => raised++;

            list.DisableEvents();
            list.DisableEvents();
            list.PropertyChangedCallback(new PropertyChangedEventArgs("PropertyValue"));
            list.EnableEvents();
            list.PropertyChangedCallback(new PropertyChangedEventArgs("PropertyValue"));
            Assert.Equal(0, raised);

            list.EnableEvents();
            list.PropertyChangedCallback(new PropertyChangedEventArgs("PropertyValue"));
            Assert.Equal(1, raised);
        }

        [Fact]
        public void ANarrowStringReachesTheEngineAsAnsiText()
        {
            var list = new MagicSystemPropList(ModelType.Field);
            StudioSystem.SystemMapDetails[ModelType.Field][PropType.Name] = new MapDetails { DataType = DataTypes.ZString };
            var name = new Property(PropType.Name);
            name.SetValue("Orders");

            // read back as the engine's ANSI string
            Assert.Equal("Orders", list.UnmarshalValue(name, list.MarshalValue(name)));
        }

        [Fact]
        public void AControlColorIsPickedForItsOwnProperty()
        {
            var list = new MagicSystemPropList(ModelType.CtrlGui0Edit);
            list.Color = 3;
            list.HintColor = 5;
            list.ZoomButtonColor = 7;
            list.DividerColor = list.DisabledColor = list.FrozenColumnsDivColor = 0;

            var hint = ColorStrategy("ControlHintColorStrategy", list);
            var zoomButton = ColorStrategy("ControlZoomButtonColorStrategy", list);

            Assert.Equal(5L, hint.SelectedColorIndex);
            Assert.Equal(PropType.HintColor, EditedProperty(hint));
            Assert.Equal(7L, zoomButton.SelectedColorIndex);
            Assert.Equal(PropType.ZoomButtonColor, EditedProperty(zoomButton));
            Assert.Equal(PropType.DividerColor, EditedProperty(ColorStrategy("ControlDividerColorStrategy", list)));
            Assert.Equal(PropType.DisabledColor, EditedProperty(ColorStrategy("ControlDisabledColorStrategy", list)));
            Assert.Equal(PropType.FrozenColumnsDivColor, EditedProperty(ColorStrategy("ControlFrozenColumnsColorStrategy", list)));
        }

        static ControlColorStrategyBase ColorStrategy(string name, MagicPropListBase list)
        {
            Type type = typeof(ControlColorStrategyBase).Assembly.GetType(typeof(ControlColorStrategyBase).Namespace + "." + name);
            return (ControlColorStrategyBase)Activator.CreateInstance(type, null, null, list);
        }

        // the property the color editor validates the picked color against
        static object EditedProperty(ControlColorStrategyBase strategy)
        {
            return typeof(UIEditorDialog).GetField("propType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(strategy.GetEditor());
        }

        [Fact]
        public void ALogicalValueIsEditedAsText()
        {
            Type type = typeof(MgVal).Assembly.GetType("TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field.MgValConverter");
            var converter = (TypeConverter)Activator.CreateInstance(type, ValType.LOGICAL);

            Assert.True(((MgVal)converter.ConvertFrom("True")).BoolVal);
            Assert.Equal("False", converter.ConvertToString(new MgVal { ValType = ValType.LOGICAL, BoolVal = false }));
        }
    }
}
