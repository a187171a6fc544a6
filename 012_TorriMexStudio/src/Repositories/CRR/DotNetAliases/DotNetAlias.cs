/*
 * Holds one .NET alias row, pairing an alias name with a .NET type and the assembly it belongs to,
 * and converts it to and from the native DOTNETALIAS structure. Alias and DotNetType are the only
 * visible columns, at display indices 1 and 2. Strings travel to the native layer as pointers to
 * unmanaged ANSI memory.
 */
#region Using Directives

using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Builders;

#endregion

namespace TorriMex.Studio.Repositories.CRR.DotNetAliases
{
    public class DotNetAlias : TableDataElementBase<StudioDllWrapper.DOTNETALIAS>
    {
        #region Properties

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        [ColumnProperties(DisplayIndex = 1, IsVisible = true), PropertyUsedInHashCode]
        public string Alias { get; set; }

        [ColumnProperties(DisplayIndex = 2, IsVisible = true), PropertyUsedInHashCode]
        public string DotNetType { get; set; }

        public int AssemblyId { get; set; }

        public Boolean IsDuplicate { get; set; }

        #endregion Properties

        #region Methods

        protected override void ConvertFromDllElement(StudioDllWrapper.DOTNETALIAS DotNetAliase)
        {
            Isn = DotNetAliase.Isn;
            // The native structure holds string pointers, so both strings are read through
            // MarshalObject.UnmarshalAndFreeAnsi rather than assigned directly.
            Alias = MarshalObject.UnmarshalAndFreeAnsi(DotNetAliase.Alias);
            DotNetType = MarshalObject.UnmarshalAndFreeAnsi(DotNetAliase.DotNetType);
            AssemblyId = DotNetAliase.AssemblyId;
            IsDuplicate = DotNetAliase.IsDuplicate;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.DOTNETALIAS DotNetAliase)
        {
            DotNetAliase.Isn = Isn;
            // Each string becomes a pointer to an ANSI copy allocated with the COM task allocator.
            // That memory stays allocated after this method returns.
            DotNetAliase.Alias = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(Alias);
            DotNetAliase.DotNetType = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(DotNetType);
            DotNetAliase.AssemblyId = AssemblyId;
            DotNetAliase.IsDuplicate = IsDuplicate;
        }

        #endregion
    }
}
