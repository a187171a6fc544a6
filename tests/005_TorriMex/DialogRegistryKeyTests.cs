using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Enterprise.Tests.Studio;
using Microsoft.Win32;
using Moq;
using TorriMex.Common.Utils;
using TorriMex.Studio;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using Xunit;

namespace Enterprise.Tests.VSIntegration
{
    /// <summary>
    /// The key under which every dialog keeps its bounds, as the package's start sets it.
    /// </summary>
    public class DialogRegistryKeyTests
    {
        private delegate bool GetData(int handle, out IntPtr line);

        [Fact]
        public void ADialogsBoundsAreReadUnderTheEnvironmentsRegistryKey()
        {
            // the engine's environment item names the Studio's registry key
            StudioEngine.Mock.Setup(w => w.GetData(It.IsAny<int>(), out It.Ref<IntPtr>.IsAny))
                .Returns(new GetData((int handle, out IntPtr line) =>
                {
                    line = MarshalObject.MarshalStructure(new StudioDllWrapper.ENVIRONMENT_ITEM { MagicRegistryKey = Marshal.StringToCoTaskMemAnsi(@"Software\EnterpriseTests") });
                    return true;
                }));
            typeof(StudioPackageBase).GetMethod("SetDialogRegistryKeys", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (RegistryKey saved = Registry.CurrentUser.CreateSubKey(@"Software\EnterpriseTests\Dialog Window\Export"))
                saved.SetValue("Width", "640");
            try
            {
                // what DialogWindow and PersistTargetSizeHook do as an Export dialog opens
                WindowLocationRegistryUtils.BuildRegistryKey(WindowLocationRegistryUtils.GetDialogRegistryKeyIdDelegateRef("Export"));
                object left, top, width, height;
                FormStateManager.GetInstance().GetWindowRectangle(WindowLocationRegistryUtils.registryKey, out left, out top, out width, out height);

                Assert.Equal(@"Software\EnterpriseTests\Dialog Window\Export", WindowLocationRegistryUtils.registryKey);
                Assert.Equal("640", width);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\EnterpriseTests");
            }
        }
    }
}
