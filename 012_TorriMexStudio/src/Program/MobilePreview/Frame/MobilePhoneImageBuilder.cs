/*
 * Composes a complete device image from three parts: the frame bitmap as a background, a status
 * bar on top, and, on some platforms, a navigation bar. Instances are built through
 * CreateFrameConfigurator, which sets the private strategies and builders that every property
 * reads. DeviceSize must be set before BuildMobilePhoneImage is called. The Magic properties
 * derive the inner form area from the frame border images and the size changes reported by the bar
 * builders. The navigation bar is then docked against that area.
 */
using System.Drawing;
using com.torrimex.util;
using TorriMex.Studio.Properties;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    class MobilePhoneImageBuilder
    {
        MobileFrameBuilder mobileFrameBuilder;
        HorizontalBarBuilder statusBarBuilder;
        IElementBuilder navigationBarBuilder;
        MobileFrameOrientationStrategy orientationStrategy;
        OsTypeStrategy osTypeStrategy;

        /// <summary>
        /// Each read asks the OS strategy again, which builds a new definitions object; FrameSize
        /// and MagicStatusBarLocation use the copy held by mobileFrameBuilder instead.
        /// </summary>
        internal FrameImageDefinitions FrameImageDefinitions
        {
            get
            {
                return osTypeStrategy.FrameImageDefinitions;
            }
        }
        internal Size DeviceSize { get; set; }

        /// <summary>
        /// Recomputed on each read; for example, a portrait device of 320x480 with side 15, top 70
        /// and bottom 80 gives 350x630.
        /// </summary>
        internal Size FrameSize
        {
            get { return orientationStrategy.getFrameSize(DeviceSize, mobileFrameBuilder.FrameImageDefinitions); }
        }

        internal Point MagicStatusBarLocation
        {
            get { return orientationStrategy.getMagicStatusBarLocation(mobileFrameBuilder.FrameImageDefinitions); }
        }

        /// <summary>
        /// The form area starts at the status bar's position, moved down by the vertical size
        /// change that the status bar builder reports.
        /// </summary>
        internal Point MagicFormLocation
        {
            get
            {
                var deltaSize = statusBarBuilder.GetFormSizeChange();
                Point location = MagicStatusBarLocation;
                location.Y += deltaSize.Y;
                return location;
            }
        }

        /// <summary>
        /// Device size minus the status bar's vertical change and, when a navigation bar exists,
        /// minus its change in both axes; for example, 320x480 with status 20 and navigation 0x48
        /// gives 320x412.
        /// </summary>
        internal Size MagicFormSize
        {
            get
            {
                var deltaStatusSize = statusBarBuilder.GetFormSizeChange();
                Size formSize = new Size(DeviceSize.Width, DeviceSize.Height - deltaStatusSize.Y);
                if (navigationBarBuilder != null)
                {
                    var deltaNavSize = navigationBarBuilder.GetFormSizeChange();
                    formSize.Height -= deltaNavSize.Y;
                    formSize.Width -= deltaNavSize.X;
                }
                return formSize;
            }
        }

        /// <summary>
        /// Only Landscape gets the rotating strategy, and any other orientation is treated as
        /// portrait; any platform other than ANDROID falls through to the iOS strategies.
        /// </summary>
        internal static MobilePhoneImageBuilder CreateFrameConfigurator(OSType platform, bool isTablet, MobilePreviewOrientation orientation)
        {
            MobilePhoneImageBuilder frameConfigurator = new MobilePhoneImageBuilder
            {
                orientationStrategy = orientation == MobilePreviewOrientation.Landscape ? (MobileFrameOrientationStrategy)new LandscapeOrientationStrategy() : new PortraitOrientationStrategy()
            };


            if (platform == OSType.ANDROID)
            {
                frameConfigurator.osTypeStrategy = isTablet ? new AndroidTabletOsTypeStrategy() : new AndroidOsTypeStrategy();
            }
            else
            {
                frameConfigurator.osTypeStrategy = isTablet ? new IosTabletStrategy() : new IosOsTypeStrategy();
            }

            // The frame builder keeps one snapshot of the frame images, which FrameSize and
            // MagicStatusBarLocation then read.
            frameConfigurator.mobileFrameBuilder = new MobileFrameBuilder
            {
                FrameImageDefinitions = frameConfigurator.osTypeStrategy.FrameImageDefinitions
            };

            frameConfigurator.statusBarBuilder = new HorizontalBarBuilder { ElementImageDefinitions = frameConfigurator.osTypeStrategy.StatusBarImageDefinitions };

            // Null for iOS; the null checks below skip the navigation bar in that case.
            frameConfigurator.navigationBarBuilder = frameConfigurator.osTypeStrategy.GetNavigationBarBuilder(orientation);

            return frameConfigurator;
        }

        internal Bitmap BuildMobilePhoneImage()
        {
            Bitmap mobilePhoneImage = null;

            // A zero or negative frame size returns null instead of a bitmap, so callers must
            // handle null.
            if (this.FrameSize.Width > 0 && this.FrameSize.Height > 0)
            {
                // The frame bitmap is disposed at the end of this block, after it has been drawn
                // into the result.
                using (Bitmap mobileFrameImage = mobileFrameBuilder.BuildMobileFrame(orientationStrategy, this.FrameSize))
                {
                    mobilePhoneImage = new Bitmap(mobileFrameImage.Width, mobileFrameImage.Height);

                    // The frame becomes the background of a temporary control so the bars can be
                    // added as child controls and everything drawn in one pass.
                    using (var frameControl = new UserControl { Size = mobileFrameImage.Size, BackgroundImage = mobileFrameImage })
                    {
                        // The status bar is built for the full device size and placed just inside
                        // the frame border.
                        Control statusBar = statusBarBuilder.Build(this.DeviceSize);
                        statusBar.Location = new Point(MagicStatusBarLocation.X, MagicStatusBarLocation.Y);
                        frameControl.Controls.Add(statusBar);
                        if (navigationBarBuilder != null)
                        {
                            // The status bar is passed in because right docking narrows it.
                            frameControl.Controls.Add(BuildNavigationBar(statusBar));;
                        }

                        frameControl.DrawToBitmap(mobilePhoneImage, new Rectangle(Point.Empty, frameControl.Size));
                    }

                    
                }
            }
            return mobilePhoneImage;
        }

        /// <summary>
        /// Builds the bar for the form size and then docks it; MagicFormSize and MagicFormLocation
        /// are recomputed from the builders on every read.
        /// </summary>
        private Control BuildNavigationBar(Control statusBar)
        {
            Control navigationBar = navigationBarBuilder.Build(this.MagicFormSize);
            navigationBarBuilder.DockingStrategy.DockControl(navigationBar, this.MagicFormLocation, this.MagicFormSize, statusBar);
            return navigationBar;
        }
    }
}
