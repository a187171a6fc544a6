/*
 * Maps a data item to the resource key of its template.
 */
using System.Windows;

namespace TorriMex.Common.Controls
{
    public interface ITemplateResourceNameProvider
    {
        object GetTemplateResourceKey(object dataItem);
    }
}
