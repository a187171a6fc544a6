/*
 * Fixed colors for logic text: constant strings are black, remarks green, values red and keywords
 * blue.
 */
using System.Windows.Media;

namespace TorriMex.Studio.Program.TaskItem
{
    class LogicBrushes
    {
        public static Brush ConstString { get { return Brushes.Black; } }
        public static Brush Remark { get { return Brushes.Green; } }
        public static Brush Value { get { return Brushes.Red; } }
        public static Brush Keyword { get { return Brushes.Blue; } }
    }
}
