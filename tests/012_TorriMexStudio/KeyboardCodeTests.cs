using System.Windows.Forms;
using TorriMex.Studio.Utils;
using Xunit;

namespace Enterprise.Tests.Studio
{
    public class KeyboardCodeTests
    {
        [Fact]
        public void AnAltCtrlKeyIsReadBackAsTheKeyItWasStoredFrom()
        {
            foreach (var key in new[] { Keys.P, Keys.Q, Keys.R })
            {
                var pressed = key | Keys.Control | Keys.Alt;
                Assert.Equal(pressed, KeyboardCodeConverter.GetKeyCombination(KeyboardCodeConverter.GetMagicKeyCombination(pressed)));
            }
        }
    }
}
