/*
 * Program choice for web generation, shown through LocalizationEnumConverter; values start at 1,
 * so default(ProgramType), zero, names no member.
 */
namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication
{
    using System.ComponentModel;
    using com.torrimex.util;

    [TypeConverterAttribute(typeof(LocalizationEnumConverter))]
    public enum ProgramType
    {
        None = 1,
        Selected = 2,
        All = 3
    }
}
