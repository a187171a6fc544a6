/*
 * Read-only font family, style, weight and size that together describe a WPF font.
 */
using System.Windows.Media;
using System.Windows;

namespace TorriMex.Common.Controls
{
    public interface IFontInfo
    {
        FontFamily FontFamily { get; }

        FontStyle FontStyle { get; }

        FontWeight FontWeight { get; }

        double FontSize { get; }
    }
}
