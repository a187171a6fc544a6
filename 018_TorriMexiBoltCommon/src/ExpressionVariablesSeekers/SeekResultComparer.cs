/*
 * Provides equality for SeekResult in the seekers' Distinct calls. Two results are equal when
 * their VariableGUIDs match by ordinal ==. The hash uses VariableGUID, then falls back to
 * NodePath, then to 0.
 */
namespace Torrimex.iBolt.Common.ExpressionVariablesSeekers
{
    using System.Collections.Generic;

    /// <summary>
    ///   just to properly be able to remove duplicated <see cref="SeekResult" /> instances
    /// </summary>
    public class SeekResultComparer : IEqualityComparer<SeekResult>
    {
        public bool Equals(SeekResult x, SeekResult y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // BP, flow and step ids are ignored, so the same guid with different ids counts as one
            // result.
            return x.VariableGUID == y.VariableGUID;
        }

        public int GetHashCode(SeekResult obj)
        {
            if (obj == null)
            {
                return 0;
            }

            return obj.VariableGUID != null ? obj.VariableGUID.GetHashCode() : obj.NodePath != null ? obj.NodePath.GetHashCode() : 0;
        }
    }
}
