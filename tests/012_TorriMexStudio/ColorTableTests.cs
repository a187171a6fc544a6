using System.Drawing;
using System.Reflection;
using com.torrimex.unipaas.management;
using TorriMex.Studio.Environment;
using Xunit;

namespace Enterprise.Tests.Studio
{
    /// <summary>
    /// The colour table's entries, through 021's colours.
    /// </summary>
    public class ColorTableTests
    {
        private static Color Colour(ColorItem item, string method, params object[] args)
        {
            return (Color)typeof(ColorItem).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, args);
        }

        [Fact]
        public void TheTooltipColoursFollowTheWindowsNumbers()
        {
            var tooltip = new ColorItem { Attribute = ColorUtils.ColorAttributes.ForegroundSystem | ColorUtils.ColorAttributes.BackgroundSystem, ForegroundColor = 23, BackgroundColor = 24 };

            Assert.Equal("InfoText", tooltip.ForegroundColorText);
            Assert.Equal("Info", tooltip.BackgroundColorText);
            Assert.Equal(SystemColors.InfoText.ToArgb(), Colour(tooltip, "GetForeColor").ToArgb());
            Assert.Equal(SystemColors.Info.ToArgb(), Colour(tooltip, "GetBackColor", false, false).ToArgb());
        }

        [Fact]
        public void AUsersBlackIsNotTakenForTheWindowColour()
        {
            // opaque black in both (the alpha byte is kept inverted); no system flag
            var black = new ColorItem { ForegroundColor = 0, BackgroundColor = 0 };

            Assert.Equal(Color.Black.ToArgb(), Colour(black, "GetForeColor").ToArgb());
            Assert.Equal(Color.Black.ToArgb(), Colour(black, "GetBackColor", false, false).ToArgb());
        }
    }
}
