/*
 * Converts between "hh:mm:ss" text and a count of seconds held in a numeric MgVal's double slot.
 * Text without three colon-separated parts, or with unparsable numbers, gives 0.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    internal class MgValTimeConverter : MgValConverter
    {
        public MgValTimeConverter() : base(com.torrimex.util.ValType.NUMERIC)
        {
        }
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
                                            System.Globalization.CultureInfo culture, object value)
        {
            TorriMex.Studio.Utils.MgVal str2int = new
               TorriMex.Studio.Utils.MgVal(com.torrimex.util.ValType.NUMERIC);
            str2int.DoubleVal = 0;
            try
            {
                string[] timeParts = ((string)value).Split(':');
                if (timeParts.Length == 3)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Each part is cut to two characters, so "123:45:678" reads as 12:45:67.
                        if (timeParts[i].Length > 2) timeParts[i] = timeParts[i].Substring(0, 2);
                    }
                    int hour = int.Parse(timeParts[0]);
                    int minute = int.Parse(timeParts[1]);
                    int seconds = int.Parse(timeParts[2]);
                    // "12:30:05" becomes 12*3600 + 30*60 + 5 = 45005. Values are not
                    // range-checked, so 67 seconds simply adds 67.
                    str2int.DoubleVal = hour * 60 * 60 + minute * 60 + seconds;
                }
            }
            catch (System.Exception)
            {
            };
            return str2int;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            double dateVal = ((TorriMex.Studio.Utils.MgVal)value).DoubleVal;
            // Hours are not wrapped at 24; 45005 gives 12, then 1805/60 = 30 minutes and 1805%60 =
            // 5 seconds.
            int nHour = (int)dateVal / 3600;
            int nMinute = (int)(dateVal - nHour * 60 * 60) / 60;
            int nSeconds = (int)(dateVal - nHour * 60 * 60) % 60;
            return string.Format("{0:00}:{1:00}:{2:00}", nHour, nMinute, nSeconds);
        }


    }
}
