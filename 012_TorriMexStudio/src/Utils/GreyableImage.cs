/*
 * Image control that shows a grey, half-transparent copy of its picture while disabled and the
 * original picture while enabled. The static constructor hooks IsEnabled for this type, and each
 * change runs ApplyGreyScaleImage, which swaps Source between the original bitmap and a
 * Gray32Float conversion of it; the original is recovered from the conversion's own Source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Provides support for greying out the image.
    /// </summary>
    public class GreyableImage : Image
    {
        static GreyableImage()
        {
            // Greying runs only when IsEnabled changes, and the default value stays true.
            IsEnabledProperty.OverrideMetadata(typeof(GreyableImage),
                                            new FrameworkPropertyMetadata(true, 
                                                                          new PropertyChangedCallback(OnAutoGreyScaleImageIsEnabledPropertyChanged)));
        }

        protected static GreyableImage GetImageWithSource(DependencyObject source)
        {
            GreyableImage img = source as GreyableImage;
            if (img == null)
            {
                return null;
            }

            // An image with no Source has nothing to convert, so the change is ignored.
            if (img.Source == null)
            {
                return null;
            }

            return img;
        }

        protected static void OnAutoGreyScaleImageIsEnabledPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            GreyableImage img = GetImageWithSource(source);
            if (img != null)
            {
                bool isEnabled = Convert.ToBoolean(args.NewValue);
                ApplyGreyScaleImage(img, isEnabled);
            }
        }

        protected static void ApplyGreyScaleImage(GreyableImage autoGreyScaleImg, bool isEnabled)
        {
            try
            {
                if (!isEnabled)
                {
                    BitmapSource bitmapImage = null;
                    if (autoGreyScaleImg.Source is FormatConvertedBitmap)
                    {
                       // Image is already in grey mode
                        return;
                    }
                    else if (autoGreyScaleImg.Source is BitmapSource)
                    {
                        bitmapImage = (BitmapSource)autoGreyScaleImg.Source;
                    }
                    else
                    {
                        // A source that is not a BitmapSource is reloaded from the URI its
                        // ToString gives.
                        bitmapImage = new BitmapImage(new Uri(autoGreyScaleImg.Source.ToString()));
                    }
                    FormatConvertedBitmap greyBitmapSource = new FormatConvertedBitmap(bitmapImage, PixelFormats.Gray32Float, null, 0);

                    autoGreyScaleImg.Source = greyBitmapSource;
                    // Gray32Float keeps no alpha, so the original bitmap is used as the opacity
                    // mask to keep its transparent pixels transparent.
                    autoGreyScaleImg.OpacityMask = new ImageBrush(((FormatConvertedBitmap)autoGreyScaleImg.Source).Source);
                    autoGreyScaleImg.Opacity = 0.5;
                }
                else
                {
                    if (autoGreyScaleImg.Source is FormatConvertedBitmap)
                    {
                        // Restores the original bitmap the grey conversion was made from.
                        autoGreyScaleImg.Source = ((FormatConvertedBitmap)autoGreyScaleImg.Source).Source;
                    }
                    else if (autoGreyScaleImg.Source is BitmapSource)
                    {
                        // Image is already normal, no use applying BitmapSource again
                        return;
                    }
                    // Also reached when Source is neither kind of bitmap, so mask and opacity are
                    // reset in that case too.
                    autoGreyScaleImg.OpacityMask = null;
                    autoGreyScaleImg.Opacity = 1;
                }
            }
            catch (Exception)
            {
                // Workaround: On CloseRecord ApplyGreyScaleImage fails
            }
        }
    }
}
