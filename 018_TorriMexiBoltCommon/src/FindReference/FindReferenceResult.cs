/*
 * Find-reference result type that adds nothing to SearchResult and defers copying entirely to the
 * base copy constructor.
 */
using Torrimex.iBolt.Common.Search;

namespace Torrimex.iBolt.Common.FindReference
{
    public class FindReferenceResult : SearchResult
    {       
        public FindReferenceResult(FindReferenceResult cloned)
            : base(cloned)
        {
        }

        public FindReferenceResult()
        {
        }
    }
}
