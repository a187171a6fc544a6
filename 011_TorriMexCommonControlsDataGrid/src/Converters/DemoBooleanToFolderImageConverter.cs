/*
 * Converts a bool into a WPF image of an open folder for true or a closed folder for false, built
 * from GDI bitmaps in the project's Resource class. Any non-bool value gives null, and converting
 * back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Globalization;
using TorriMex.Common.Controls.DataGrid.Properties;

namespace TorriMex.Common.Controls.DataGrid.Converters {
  public class DemoBooleanToFolderImageConverter : IValueConverter {
    /// <summary>
    /// Each GetHbitmap call below creates a GDI handle; the finally blocks release it through this
    /// import whether or not the BitmapSource was built.
    /// </summary>
    [DllImport("gdi32.dll")]
    public static extern bool DeleteObject(IntPtr hObject);

    private const string OpenFolder = "../Images/open_folder.png";
    private const string ClosedFolder = "../Images/closed_folder.png";
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      if (value is bool) {
        if ((bool)value) {
          IntPtr hBitmapOpenedFolder = Resource.OpenedFolder.GetHbitmap();

          try {
            return Imaging.CreateBitmapSourceFromHBitmap(
              hBitmapOpenedFolder,
              IntPtr.Zero, Int32Rect.Empty,
              BitmapSizeOptions.FromEmptyOptions()
            );

          } catch {
            // A failure while building the image yields null, so the binding shows nothing instead
            // of throwing.
            return null;
          } finally {
            DeleteObject(hBitmapOpenedFolder);
          }

        } else {
          IntPtr hBitmapClosedFolder = Resource.ClosedFolder.GetHbitmap();
          try {
            return Imaging.CreateBitmapSourceFromHBitmap(
              hBitmapClosedFolder,
              IntPtr.Zero, Int32Rect.Empty,
              BitmapSizeOptions.FromEmptyOptions()
            );
          } catch {
            return null;
          } finally {
            DeleteObject(hBitmapClosedFolder);
          }
        }
      }
      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
