/*
 * Holds navigation ID constants as compile-time Int32 values.
 */
using System;

namespace TorriMex.Studio.Navigation.NavigationIDs
{
    public class NavigationWinIDs
    {
        //web
        public const Int32 WEB_MODULE_PROPERTIESIDS = -996;
    }
}
