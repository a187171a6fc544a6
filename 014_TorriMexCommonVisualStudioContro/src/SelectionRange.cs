namespace TorriMex.Common.VisualStudio.Controls
{
    /// <summary>
    /// A selection in a code editor's text: start offset and length in characters.
    /// </summary>
    public class SelectionRange
    {
        public int Start { get; set; }

        public int Length { get; set; }
    }
}
