/*
 * Draws the preview of a tab control. The base container paint runs first. Then, when tab names or
 * an image list are configured, a header strip is drawn: a background fill, a separator line and
 * up to five tabs, each with an optional image and a label. Tab names and images are reread from
 * the property list through GetTabHeaderInfo on every call, and the real tab control also uses
 * that method for layout. Vertical positions come from virtual hooks so a subclass can move the
 * header, and UpdateColorInfo sets the header colors before each header paint.
 */
using System.Drawing;
using System.Collections.Generic;
using Controls.com.torrimex.support;
using System.Windows.Forms;
using com.torrimex.controls;
using Robust;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;
using System;
using com.torrimex.controls.utils;
using System.Linq;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab
{
    public class PreviewLogicalTabControl : PreviewLogicalContainerControl
    {
        /// <summary>
        /// Header strip height. The default inner panel starts right below it, and the real tab
        /// control shrinks the inner panel by this amount whenever a header is painted.
        /// </summary>
        public const int TAB_HEADER_HEIGHT = 20;
        protected const int TAB_HEADER_MARGIN = 2;

        private const int imageWidth = 16;
        private const int imageHeight = 16;
        /// <summary>
        /// Tabs are shown in pages of this many, and only the page holding SelectedIndex is drawn.
        /// </summary>
        private const int maxVisibleTabs = 5;

        /// <summary>
        /// Selected tab copied from the designer control; it picks which page of tabs is drawn and
        /// which label uses the foreground color.
        /// </summary>
        public int SelectedIndex = 0;

        public override bool SupportOpacity
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Screen size of the previewed device, used by the iOS subclass to keep the header within
        /// the screen height.
        /// </summary>
        public Size DeviceSize { get; set; }

        public PreviewLogicalTabControl(ControlData controlData)
            : base(controlData)
        {
        }

        /// <summary>
        /// Default layout with the header at the top. For FormBasedLocation.Y=50 the header starts
        /// at 50, the separator is at 69, the text at 52 and the inner panel at 70.
        /// </summary>
        protected virtual int GetTabHeaderY()
        {
            return FormBasedLocation.Y;
        }

        protected virtual int GetTabHeaderSeparatorY()
        {
            return FormBasedLocation.Y + TAB_HEADER_HEIGHT - 1;
        }

        protected virtual int GetTabHeaderTextY()
        {
            return FormBasedLocation.Y + 2;
        }

        public virtual int GetInnerPanelY()
        {
            return FormBasedLocation.Y + TAB_HEADER_HEIGHT;
        }

        public override void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
        {
            base.DoPaint(graphics, backgroundColor, foregroundColor, keepColor);
            if (ShouldPaintTabHeader())
            {
                PaintTabHeader(graphics);
            }
        }

        protected override void SetControlClipping(Graphics graphics)
        {
            // For Tab-control we do not want clipping. 
            // In case of background image the tab will be partially transparent, school-book render fix.
        }

        /// <summary>
        /// Supplies a tab-specific strategy factory, passing along whether gradient color applies.
        /// </summary>
        protected override PropertyStrategies.PreviewControlStrategyFactory CreateControlStrategyFactory()
        {
            return new PreviewTabControlStrategyFactory(propList, ShouldApplyGradientColor());
        }

        private void PaintTabHeader(Graphics graphics)
        {
            List<String> itemList, displayList;
            var imageIndex = Misc.GetIntArray(propList.ImageListIndexes);

            Color nonSelectedTabTextColor;
            // Runs before any header drawing so the fill, the separator and the selected label use
            // the updated backGroundColor and foreGroundColor.
            UpdateColorInfo(out nonSelectedTabTextColor);
                
            ImageList imageList;
            GetTabHeaderInfo(out itemList, out displayList, out imageList);

            if (displayList.Count > 0 || (imageList != null))
            {
                int x = FormBasedLocation.X;

                // The tab count comes from the Label item list; displayList only decides which of
                // those tabs get a name.
                int tabCount = itemList.Count;
                int displayedTabCount = System.Math.Min(tabCount, maxVisibleTabs);
                // More than five tabs gives Width/5 each; otherwise each tab is at most a third of
                // the width. With width 300 and 2 tabs, each is min(150, 100) = 100. No tab items
                // but an image list means no tabs are drawn.
                int tabWidth = tabCount > maxVisibleTabs ? 
                    Width / maxVisibleTabs : System.Math.Min(Width / System.Math.Max(displayedTabCount, 1), Width / 3);

                int i = 0;
                var selectedTabset = 0;
                
                // Finds the page holding the selected tab and starts drawing at its first index.
                // SelectedIndex 7 gives ceiling(7/5)=2, minus 1 because 7 is not a multiple of 5,
                // so page 1 starts at index 5. SelectedIndex 10 gives 2 with no decrement, so page
                // 2 starts at index 10.
                if (SelectedIndex >= maxVisibleTabs)
                {
                    
                    selectedTabset = (int) System.Math.Ceiling((decimal) SelectedIndex / maxVisibleTabs);
                    if (SelectedIndex % maxVisibleTabs != 0)
                    {
                        selectedTabset--;
                    }

                    i = selectedTabset * maxVisibleTabs;
                }

                // Colors are mapped to the nearest color the Graphics can show, and the brush and
                // pen come from shared caches.
                Brush brush = SolidBrushCache.GetInstance().Get(
                    com.torrimex.controls.utils.Utils.GetNearestColor(graphics, backGroundColor));
                graphics.FillRectangle(brush, new Rectangle(x, GetTabHeaderY(), Width, TAB_HEADER_HEIGHT));

                Pen linePen = PensCache.GetInstance().Get(
                    com.torrimex.controls.utils.Utils.GetNearestColor(graphics, foreGroundColor));
                graphics.DrawLine(linePen, x, GetTabHeaderSeparatorY(), x + Width, GetTabHeaderSeparatorY());
                                
                // Draws only the selected page, stopping early on the last page when fewer tabs
                // remain.
                for (; i < (selectedTabset+1) * maxVisibleTabs && i < tabCount ; i++)
                {
                    // Tabs past the end of displayList are drawn image-only, with the image
                    // centred: a 100-pixel tab puts it at x+50-8 = x+42.
                    bool showName = ((i < displayList.Count));
                    int pos = 0;
                    if (showName)
                    {
                        pos = x + TAB_HEADER_MARGIN;
                    }
                    else
                    {
                        pos = x + tabWidth / 2 - imageWidth / 2;
                    }

                    int xtab = pos;
                    int tabTextWidth = tabWidth - (2 * TAB_HEADER_MARGIN);

                    if (imageList != null && imageList.Images.Count > 0 && (i < imageIndex.Length))
                    {
                        int imgId = imageIndex[i];
                        // Image indices are 1-based. With 3 images, index 3 draws Images[2], while
                        // 0 or 4 draws nothing for that tab.
                        if (imgId > 0 && imgId < imageList.Images.Count + 1)
                        {
                            Image image = imageList.Images[imgId - 1];
                            graphics.DrawImage(image, new Rectangle(pos, GetTabHeaderTextY(), imageWidth, imageHeight));
                            // After an image, the label starts 18 pixels later (image plus
                            // margin), and its width drops by TAB_HEADER_HEIGHT, 20 pixels.
                            xtab += imageWidth + TAB_HEADER_MARGIN;
                            tabTextWidth -= TAB_HEADER_HEIGHT;
                        }
                    }

                    if (showName)
                    {
                        Color tabTextColor;
                        // Only the selected tab's label uses foreGroundColor; the others use the
                        // color chosen in UpdateColorInfo.
                        if (i == SelectedIndex)
                        {
                            tabTextColor = foreGroundColor;
                        }
                        else
                        {
                            tabTextColor = nonSelectedTabTextColor;
                        }

                        Rectangle tabTextRectangle =
                            new Rectangle(xtab, GetTabHeaderTextY(), tabTextWidth, imageHeight);
                        
                        FontDescription fontDesc = new FontDescription(Font);
                        
                        ControlRenderer.PrintText(graphics, tabTextRectangle, tabTextColor, fontDesc, displayList[i], false, ContentAlignment.MiddleLeft, true, false, false, false, false, false, 0, true, false);
                    }

                    // The next tab starts one tabWidth to the right, whether or not this tab drew
                    // anything.
                    x = x + tabWidth;
                }
            }
        }

        /// <summary>
        /// Unselected labels are gray. Both header colors are derived from the parent form's title
        /// bar color, passing LightGray or Black to the color strategy. The background is derived
        /// only for native controls or a transparent title color, and the foreground only when the
        /// current one is a system color.
        /// </summary>
        protected virtual void UpdateColorInfo(out Color nonSelectedTabTextColor)
        {
            nonSelectedTabTextColor = Color.Gray;
            SystemNonSystemColorStrategy systemNonSystemStrategy = new SystemNonSystemColorStrategy();
            /*
           * This changes is made for native controls only as changing the Tab properties color (Default Tab Properties)
           * affecting native control also. Therefore, for native controls we are using Legacy colors for preview
           * In case of non-native controls, we do not require this hack as the properties are applied at the respective designer controls  
           */
            if (backgroundColorStrategy.IsNativeControl || ColorUtils.GetColorItem(propList.TitleColor).IsBackGroundColorTransparent)
            {
                backGroundColor = systemNonSystemStrategy.BackgroundColor(controlData.ParentForm.PropList.TitleBarColor, System.Drawing.Color.LightGray, true, true);
            }

            if (foregroundColorStrategy.ForegroundColor.IsSystemColor)
            {
                foreGroundColor = systemNonSystemStrategy.ForegroundColor(controlData.ParentForm.PropList.TitleBarColor, System.Drawing.Color.Black, true);
            }
        }

        /// <summary>
        /// A header is shown when at least one display name exists or an image list was loaded;
        /// both lists are rebuilt on each call.
        /// </summary>
        public bool ShouldPaintTabHeader()
        {
            List<string> itemList, displayList;
            ImageList imageList;
            GetTabHeaderInfo(out itemList, out displayList, out imageList);
            return displayList.Count > 0 || (imageList != null);
        }

        /// <summary>
        /// itemList is read from Label and displayList from DisplayList, with a different third
        /// flag to GetItemsList. imageList is loaded only when both an image file name and an index
        /// string are set; otherwise it is null.
        /// </summary>
        public void GetTabHeaderInfo(out List<String> itemList, out List<String> displayList, out ImageList imageList)
        {
            itemList =
                ChoiceControlUtils.GetItemsList(propList.Label, false, false).ToList();
            displayList =
               ChoiceControlUtils.GetItemsList(propList.DisplayList, false, true).ToList();

            imageList = null;
            if (!string.IsNullOrEmpty(propList.ImageFilename) && !string.IsNullOrEmpty(propList.ImageListIndexes))
            {
                imageList = TorriMex.Studio.Utils.ImageLoader.LoadImageList(propList.ImageFilename, true, true);
            }
        }
    }
}
