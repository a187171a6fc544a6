using System.ComponentModel;
using com.torrimex.util;
using Xunit;

namespace Enterprise.Tests.ComTorrimex
{
    public class UtilTests
    {
        private enum Sample
        {
            [ItemCategory(258)]
            Plain = 1,
            [ItemCategory(10, ItemMasks.Online | ItemMasks.Desktop)]
            Masked = 2,
            NoCategory = 3,
            [DisplayString(Value = "Shown")]
            Displayed = 4,
        }

        [Fact]
        public void ItemCategoryReadsBackCategoriesAndMask()
        {
            var plain = Sample.Plain;
            ItemCategoryAttribute attribute = ItemCategoryAttribute.GetItemCategoryDetails(ref plain);
            Assert.Equal(258, attribute.Categories);
            Assert.Equal((ItemMasks)0, attribute.Mask);

            var masked = Sample.Masked;
            attribute = ItemCategoryAttribute.GetItemCategoryDetails(ref masked);
            Assert.Equal(10, attribute.Categories.Value);
            Assert.True(attribute.Mask.HasFlag(ItemMasks.Desktop));
            Assert.False(attribute.Mask.HasFlag(ItemMasks.RichClient));

            var none = Sample.NoCategory;
            Assert.Null(ItemCategoryAttribute.GetItemCategoryDetails(ref none));
            var undefined = (Sample)99;
            Assert.Null(ItemCategoryAttribute.GetItemCategoryDetails(ref undefined));
        }

        [Fact]
        public void StrUtilTokenizeDropsEmptyPieces()
        {
            Assert.Equal(new[] { "a", "b", "c" }, StrUtil.tokenize("a$$b$c$", "$"));
            Assert.Equal(new[] { "a", "b" }, StrUtil.tokenize("a;b,", ";,"));
            Assert.Empty(StrUtil.tokenize(null, "$"));
        }

        [Fact]
        public void MiscArrayRules()
        {
            Assert.Equal(new[] { 3, 0, 1 }, Misc.GetIntArray("3;x;1"));
            Assert.Empty(Misc.GetIntArray(""));
            Assert.Equal("1,2", Misc.GetCommaSeperatedString(new[] { 1, 2 }));
            Assert.True(Misc.CompareByteArray(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 4 }, 2));
            Assert.False(Misc.CompareByteArray(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 4 }, 3));
            Assert.Equal(new byte[] { 255, 1 }, Misc.ToByteArray(Misc.ToSByteArray(new byte[] { 255, 1 })));
            Assert.Equal(-1, Misc.ToSByteArray(new byte[] { 255 })[0]);
        }

        [Fact]
        public void LocalizationConverterShowsDisplayStringAndParsesItBack()
        {
            var converter = new LocalizationEnumConverter(typeof(Sample));
            Assert.Equal("Shown", converter.ConvertToString(Sample.Displayed));
            Assert.Equal("Plain", converter.ConvertToString(Sample.Plain));
            Assert.Equal(Sample.Displayed, converter.ConvertFromString("Shown"));

            var partial = new LocalizationEnumConverter(typeof(Sample), new[] { Sample.Masked });
            Assert.Equal(new object[] { Sample.Masked }, new System.Collections.ArrayList(partial.GetStandardValues(null)).ToArray());
        }

        [Fact]
        public void StorageAttributesCarryTheEngineCharacters()
        {
            Assert.Equal('A', (char)StorageAttributeType.ALPHA);
            Assert.Equal(StorageAttributeType.BOOLEAN, StorageAttributeType.LOGICAL);
            Assert.Equal((int)StorageAttribute.DOTNET, (int)StorageAttributeType.DOTNET);
            Assert.Equal(MgControlType.CTRL_TYPE_BUTTON, MgControlType.CTRL_TYPE_PUSH_BUTTON);
        }

        [Fact]
        public void TheLineToolsHandTheirScreensTheTypesTheScreensTake()
        {
            // ItemsPresenter hands Repeat, Move and Overwrite Entries on as Copy, Cut and Overwrite;
            // LineManipulationScreenFactory and its screens switch on the Linemanip names.
            Assert.Equal(LineManipulationType.LinemanipRepeat, LineManipulationType.Copy);
            Assert.Equal(LineManipulationType.LinemanipMove, LineManipulationType.Cut);
            Assert.Equal(LineManipulationType.LinemanipOverwrite, LineManipulationType.Overwrite);
        }
    }
}
