/*
 * Lets an implementer report which dependency property it treats as editable.
 */
using System.Windows;

namespace TorriMex.Common.Controls.Utils
{
    public interface IProvideEditablePropertyInfo
    {
        DependencyProperty GetEditableProperty();
    }
}
