using com.torrimex.util;
using Xunit;

namespace Enterprise.Tests.ComTorrimex
{
    public class ChoiceUtilsTests
    {
        [Fact]
        public void ChoiceListSplitsAtUnescapedCommasAndDropsMarksOnRequest()
        {
            // The web client generator counts a tab control's pages this way.
            Assert.Equal(3, ChoiceUtils.GetDisplayListFromString("&Main,Sales\\, net,").Length);
            Assert.Empty(ChoiceUtils.GetDisplayListFromString(""));

            Assert.Equal(new[] { "&Main", "Sales\\, net ", "" },
                ChoiceUtils.GetDisplayListFromString("&Main,Sales\\, net ,"));
            Assert.Equal(new[] { "Main", "Sales, net", "R&D" },
                ChoiceUtils.GetDisplayListFromString("&Main,Sales\\, net ,R&&D", true, true, true, false));
        }
    }
}
