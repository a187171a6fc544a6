/*
 * Lists the kinds of autocomplete item as an internal enum; with no explicit values, members are
 * numbered from zero in the order declared.
 */
using System.Windows;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Adornments;
using Microsoft.VisualStudio.Text.Editor;

namespace Studio.VelriRen.Intellisense {
    enum AutoCompleteItemType {
        AUTOCOMPLETE_VARIABLE,
        AUTOCOMPLETE_FUNCTION,
        AUTOCOMPLETE_LITERAL,
        AUTOCOMPLETE_DOTNET,
        AUTOCOMPLETE_PARAMETER,
    }
}
