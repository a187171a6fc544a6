/*
 * Plain data holders: ValueExp pairs a value with an expression flag, AlignmentInfo holds optional
 * alignments, and HintInfo groups hint text and color.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class ValueExp
    {
        public object value = null;
        public bool has_exp = false;
    }

    class AlignmentInfo
    {
        public com.torrimex.util.AlignmentTypeHori? horizontal;
        public com.torrimex.util.AlignmentTypeVert? vertical;
    }

    public class HintInfo
    {
        public ValueExp text;
        public ValueExp hint_color;
    }
}
