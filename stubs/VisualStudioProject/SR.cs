// Stand-in for the Visual Studio project framework: its user interface strings.
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// The framework's strings by name. An unknown name comes back as itself.
    /// </summary>
    internal static class SR
    {
        public const string ParameterMustBeAValidItemId = "ParameterMustBeAValidItemId";
        public const string AddReferenceDialogTitle = "AddReferenceDialogTitle";

        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
        {
            { ParameterMustBeAValidItemId, "The parameter must be a valid item identifier." },
            { AddReferenceDialogTitle, "Add Reference" },
            { "DocumentOutlineToolStripAccessibleName", "Document Outline" },
            { "DocumentOutlineFullNameButtonText", "Show full name" },
            { "DocumentOutlineFullNameButtonAccessibleName", "Show full name" },
            { "DocumentOutlineExpandButtonText", "Expand all" },
            { "DocumentOutlineExpandButtonAccessibleName", "Expand all" },
            { "DocumentOutlineCollapseButtonText", "Collapse all" },
            { "DocumentOutlineCollapseButtonAccessibleName", "Collapse all" },
            { "DocumentOutlineDownButtonText", "Move down" },
            { "DocumentOutlineDownButtonAccessibleName", "Move down" },
            { "DocumentOutlineUpButtonText", "Move up" },
            { "DocumentOutlineUpButtonAccessibleName", "Move up" },
            { "DocumentOutlineOutButtonText", "Move out" },
            { "DocumentOutlineOutButtonAccessibleName", "Move out" },
            { "DocumentOutlineInButtonText", "Move in" },
            { "DocumentOutlineInButtonAccessibleName", "Move in" },
        };

        public static string GetString(string name)
        {
            string value;
            return strings.TryGetValue(name, out value) ? value : name;
        }

        public static string GetString(string name, CultureInfo culture)
        {
            return GetString(name);
        }
    }
}
