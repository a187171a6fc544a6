/*
 * A plain generic list of IElementExtender, typed for the Extenders attached property.
 */
using System.Collections.Generic;

namespace TorriMex.Common.Controls.Extensibility
{
    public class ExtendersCollection : List<IElementExtender>
    {
    }
}
