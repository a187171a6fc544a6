/*
 * Holds a position and size (X, Y, DX, DY), copies them to and from the native PLACEMENT_ITEM
 * struct, and supplies value equality and a matching hash code so two placements with the same
 * four numbers compare equal.
 */
using TorriMex.Studio.Bridge;

using TorriMex.Studio.DataElement;

using TorriMex.Studio.Environment;

using StudioResources = TorriMex.Studio.Properties.Resources;

namespace TorriMex.Studio.Utils
{

    /// <summary>
    /// Provide data container for placement travel
    /// </summary>
    [System.Serializable]
    public class Placement : IConvertible<StudioDllWrapper.PLACEMENT_ITEM>
    {
        public int X
        {
            get;
            set;
        }

        public int Y
        {
            get;
            set;
        }

        public int DX
        {
            get;
            set;
        }

        public int DY
        {
            get;
            set;
        }

        public int DYFieldColumnIndex
        {
            get
            {
                // Column indexes swap when StudioEnvironment.IsHebrew is true: DY uses column 0
                // and X column 2, otherwise the other way round.
                return StudioEnvironment.IsHebrew ? 0 : 2;
            }
        }

        public int XFieldColumnIndex
        {
            get
            {
                return StudioEnvironment.IsHebrew ? 2 : 0;
            }
        }

        public Placement()
        {

        }

        public Placement(Placement fromPlacement)
        {
            // A null source leaves all four values at 0.
            if (fromPlacement != null)
            {
                X = fromPlacement.X;
                Y = fromPlacement.Y;
                DX = fromPlacement.DX;
                DY = fromPlacement.DY;
            }
        }

        #region IConvertible<StudioDllWrapper.PLACEMENT_ITEM>

        public void ConvertToDllElement(ref StudioDllWrapper.PLACEMENT_ITEM dllElement)
        {
            // Each value is cast to char, a 16-bit unsigned type, so only values from 0 to 65535
            // come back unchanged from ConvertFromDllElement.
            dllElement.x = (char)X;
            dllElement.y = (char)Y;
            dllElement.dx = (char)DX;
            dllElement.dy = (char)DY;
        }

        public void ConvertFromDllElement(StudioDllWrapper.PLACEMENT_ITEM dllElement)
        {
            X = dllElement.x;
            Y = dllElement.y;
            DX = dllElement.dx;
            DY = dllElement.dy;
        }

        #endregion

        /// <summary>
        /// Equality is decided by matching X, Y, DX and DY values of another placement.
        /// </summary>
        public override bool Equals(object obj)
        {            
            if (obj == null)
            {
                return false;
            }
            
            Placement other = obj as Placement;
            // The as-cast also accepts subclasses of Placement, which then compare by the same
            // four values.
            if (other == null)
            {
                return false;
            }

            return X == other.X && Y == other.Y && DX == other.DX && DY == other.DY;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = 23;

                // Uses the same seed 23 and multiplier 37 as HashCodeGenerator, inside an
                // unchecked block so overflow wraps. Example: X=1, Y=2, DX=3, DY=4 gives 852,
                // 31526, 1166465, then 43159209.
                result = (result * 37) + X;
                result = (result * 37) + Y;
                result = (result * 37) + DX;
                result = (result * 37) + DY;
                return result;
            }
        }
    }
    
}
