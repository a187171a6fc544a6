/*
 * Creates the environment item on first access and reloads it from the DLL side. The
 * EnvironmentItem getter runs Init under a lock while the manager is still null. Init wraps the
 * item in a SingleElementManager and, when StudioDllWrapper.Instance exists, opens it and loads
 * its data. EnvironmentItemInitData reloads the data and pushes the theme settings into the
 * controls library.
 */
using log4net;
using System;
using System.Reflection;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using com.torrimex.controls;
using com.torrimex.controls.utils;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Environment
{
    public class EnvironmentItemManager
    {
        public SingleElementManager<EnvironmentItem> environmentItem { get; set; }
        /// <summary>
        /// environment item
        /// </summary>
        public EnvironmentItem EnvironmentItem
        {
            get
            {
                // Double-checked: the outer test skips the lock once the manager exists, and the
                // inner test stops a thread that waited on the lock from creating a second
                // manager.
                if (environmentItem == null)
                {
                    lock (this)
                    {
                        if (environmentItem == null)
                        {
                            Init();
                        }
                    }
                }
                return environmentItem.Element;
            }
        }

        /// <summary>
        /// initializes the environment item
        /// </summary>
        void Init()
        {
            environmentItem = new SingleElementManager<EnvironmentItem>(() => new EnvironmentItem(), DllObjectType.EnvironmentItem,log);
            if (StudioDllWrapper.Instance != null)
            {
                environmentItem.Open(0, 1, DllObjectType.EnvironmentItem);
                // This runs after environmentItem has been assigned, so its reads of
                // EnvironmentItem find a non-null manager and do not re-enter Init.
                EnvironmentItemInitData();
            }
        }

        public void Close()
        {
            environmentItem.Close();
        }

        /// <summary>
        /// called when studio Compute Client Changes occurs
        /// </summary>
        public void EnvironmentItemInitData()
        {
            if (environmentItem != null)
            {
                var previousXPValue = EnvironmentItem.UseWindowsXPThemes;
                environmentItem.InitData();
                // XP themes are switched only when the reload changed UseWindowsXPThemes. For
                // example, false before and true after calls EnableXPThemes(true), while an
                // unchanged value makes no call.
                if (previousXPValue != EnvironmentItem.UseWindowsXPThemes)
                { 
                    ControlUtils.EnableXPThemes(StudioEnvironment.EnvironmentItem.UseWindowsXPThemes);
                }
                
                // These two flags are copied on every reload, whether they changed or not.
                com.torrimex.controls.utils.Utils.SpecialFlatEditOnClassicTheme = StudioEnvironment.EnvironmentItem.SpecialFlatEditOnClassicTheme;
                com.torrimex.controls.utils.Utils.SpecialRadioSpacingV9Compatibility = StudioEnvironment.EnvironmentItem.SpecialRadioSpacingV9Compatibility;
            }
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
