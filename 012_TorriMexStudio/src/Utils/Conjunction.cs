/*
 * Two-way logical joiner; And is the default zero value and Or is 1.
 */
namespace TorriMex.Studio.Utils
{
    public enum Conjunction
    {
        And,
        Or
    }
}
