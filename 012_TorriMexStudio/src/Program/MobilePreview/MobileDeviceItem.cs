/*
 * Wraps one mobile device entry: its name, OS, screen size in inches and pixel resolution, plus
 * display strings built from them. ConvertFromDllElement fills an item from the native element by
 * copying the numeric fields, casting the OS value and unmarshalling the name; the second
 * constructor builds an item directly from values.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using MobileDeviceItemDLL = TorriMex.Studio.Bridge.StudioDllWrapper.MobileDeviceItem;

namespace TorriMex.Studio.Program.MobilePreview
{
    public class MobileDeviceItem : TableDataElementBase<MobileDeviceItemDLL>
    {

        #region Private members
        private static string inchesSign = "''";
        private static string multiplicationSign = "x";
        private static string openBracket = "(";
        private static string closeBracket = ")";
        private static string emptySpace = " ";

        #endregion

        #region Properties
        public override int Isn { get; set; }
        public override int HeaderIsn { get; set; }
        public com.torrimex.util.OSType MobileDeviceOS { get; private set; }
        public string Name { get; set; }
        public string Size { get { return SizeInInches + inchesSign; } }
        public float SizeInInches { get; set; }

        /// <summary>
        /// Height comes before width, so XResolution 1080 and YResolution 1920 give "1920x1080".
        /// </summary>
        public string Resolution { get { return YResolution + multiplicationSign + XResolution; } }

        /// <summary>
        /// For example, Name "Phone", SizeInInches 6.1, YResolution 2340 and XResolution 1080 give
        /// "Phone (6.1'' 2340x1080)". The size text uses the float's default ToString, so its
        /// decimal separator follows the current culture.
        /// </summary>
        public string MobileDeviceDescription { get { return Name + emptySpace + openBracket + Size + emptySpace + Resolution + closeBracket; } }
        public int XResolution { get; set; }
        public int YResolution { get; set; }
        public bool IsTablet
        {
            get
            {
                // The 7-inch threshold is inclusive: 7.0 counts as a tablet and 6.9 does not.
                return SizeInInches >= 7f;
            }
        }

        #endregion

        #region constructors
        public MobileDeviceItem()
        {

        }
        /// <summary>
        /// Builds an item without a native element, so Isn and HeaderIsn stay 0.
        /// </summary>
        public MobileDeviceItem(string name, int xResolution, int yResolution, float sizeInInches, com.torrimex.util.OSType platform)
        {
            Name = name;
            XResolution = xResolution;
            YResolution = yResolution;
            SizeInInches = sizeInInches;
            MobileDeviceOS = platform;
        }
        #endregion

        #region Override methods

        protected override void ConvertFromDllElement(MobileDeviceItemDLL dllElement)
        {
            Isn = dllElement.isn;
            MobileDeviceOS = (com.torrimex.util.OSType)dllElement.os;
            // The name is the only field that goes through MarshalObject. Every other field is
            // copied as is, and the OS value is cast straight to OSType.
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
            SizeInInches = dllElement.sizeInInches;
            XResolution = dllElement.xResolution;
            YResolution = dllElement.yResolution;
        }

        protected override void ConvertToDllElement(MobileDeviceItemDLL dllElement)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
