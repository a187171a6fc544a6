/*
 * Defines four classification type names as string constants; because they are const, their values
 * are copied into any code that uses them when it compiles.
 */
using Microsoft.VisualStudio.Language.StandardClassification;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

namespace Studio.VelriRen.Classification.Syntax {
    public static class ClassificationTypes {
        public const string None = "none";
        public const string Literal = "literal";
        public const string Function = "function";
        public const string Variable = "variable";
    }
}
