/*
 * Formats a trigger's value for display according to the trigger type named in the converter
 * parameter, and parses an interval string back into a TimeSpan. Convert picks the text per type:
 * display indexes for task, dataview and control references, key names via KeyboardValueConverter,
 * localized event names, and interval time as hours, minutes and seconds joined by the
 * environment's time separator. The static ConvertBack, also reachable through the IValueConverter
 * method, handles only intervals. It splits the text into three numbers with GetNumFromTimeString
 * and checks their ranges, and any failure surfaces as a PropertyValidationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    /// TriggerValueConverter class TEMP used for the bottom main window grid
    /// </summary>
    public class TriggerValueConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Convert UI to view with "layer"
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //this changes the Values displayed on the ItemsDispalyed in the Options(that pops up when double clicking)
            //and addes the actual ItemsDisplayed
            TriggerType tt = (TriggerType)Enum.Parse(typeof(TriggerType), (string)parameter);
            // parameter must be the name of a TriggerType member, or Enum.Parse throws. Trigger
            // types without a case give an empty string.
            string str = string.Empty;
            switch (tt)
            {
                case(TriggerType.TRIGGER_TYPE_TASK):
                    str = ((TaskElementReference)value).DisplayIndex.ToString();
                    break;
                case (TriggerType.TRIGGER_TYPE_KEYBOARD):
                    // Keys.None gives an empty string rather than a key name.
                    Keys k = (Keys)value;
                    if (k != Keys.None)
                    {
                        str = (string)new KeyboardValueConverter().Convert(k, targetType, parameter, culture);
                    }
                    break;
                case (TriggerType.TRIGGER_TYPE_EVENT):
                    Events ev = (Events)value;
                    // Event values of 0 or below give an empty string, and a failing description
                    // lookup is swallowed, which also leaves the string empty.
                    if (ev > 0)
                    {
                        try
                        {
                            str = value.GetLocalizedDescription(true);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    break;
                case (TriggerType.TRIGGER_TYPE_INTERVAL):
                    TimeSpan ts = (TimeSpan)value;
                    
                    // Days are folded into hours so intervals longer than a day still fit three
                    // fields. With a ':' separator, 1 day 2:03:04 shows as "26:03:04".
                    int hours = (ts.Days * 24) + ts.Hours;
                    str = string.Format("{0:00}{3}{1:00}{3}{2:00}",
                        hours,
                        ts.Minutes,
                        ts.Seconds,
                        StudioEnvironment.EnvironmentItem.TimeSeperate);
                    break;
                case TriggerType.TRIGGER_TYPE_DATAVIEW:
                case TriggerType.TRIGGER_TYPE_CONTROL:
                    str = ((DataElementReference)value).DisplayIndex.ToString();
                    break;
                case TriggerType.ERROR_CLASSIFICATION:
                    str = ((ErrorClassific)value).ToString();
                    //Converter/EnumDisplayer doesn't work with bindings in XAMLs and PARAMETERS! It doesn't support them
                    //and returns BindingExpress instead of value (visible as TriggerValue=BindingExpress in Attributes XML,
                    //make sure the enum has DisplayString attribute set with resource message
                    break;
                case TriggerType.TRIGGER_TYPE_VARIABLE:
                    str = ((MgVar)value).Literal;
                    break;
                default:
                    str = string.Empty;
                    break;
            }

            return str;
        }
        /// <summary>
        /// Convert TEMP
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only value and parameter are passed on; the target type and culture play no part in
            // parsing.
            return ConvertBack(value, parameter);
        }



        /// <summary>
        /// Reads one field of up to two characters from the front of parsString into retNum and
        /// removes it from parsString. A single leading separator is dropped first, and a separator
        /// inside the two-character window is removed, so one-digit fields work. With ':' as the
        /// separator, "1:2:3" yields 1 and leaves "2:3", then 2 leaving "3", then 3 leaving "". An
        /// empty window leaves retNum unchanged, and a non-numeric one makes int.Parse throw.
        /// </summary>
        private static void GetNumFromTimeString(ref string parsString, ref int retNum)
        {
            char seperate = StudioEnvironment.EnvironmentItem.TimeSeperate;
            int i = 0;
            if (parsString.Length > 0)
            {
                if (parsString[0].Equals(seperate))
                {
                    parsString = parsString.Remove(0, 1);
                }
            }
            string tmp;
            if (parsString.Length >= 2)
            {
                tmp = parsString.Substring(0, 2);
                i = 2;
            }
            else
            {
                tmp = parsString;
                i = parsString.Length;
            }
            if (tmp != null && tmp.Length > 0 && tmp.Contains(seperate))
            {
                if (tmp[0].Equals(seperate))
                {
                    tmp = tmp.Remove(0, 1);
                    if (tmp.Length > 0)
                    {
                        if (tmp[1].Equals(seperate))
                        {
                            tmp = tmp.Remove(0, 1);
                        }
                    }
                }
                else
                {
                    if (tmp.Length > 1)
                    {
                        if (tmp[1].Equals(seperate))
                        {
                            tmp = tmp.Remove(1, 1);
                        }
                    }
                }
            }
            if (tmp != null && tmp.Length > 0)
            {
                retNum = int.Parse(tmp);
            }
            // i is the width taken, at most 2, so the separator that followed a two-digit field
            // stays at the front for the next call to strip.
            parsString = parsString.Substring(i);
        }

        public static object ConvertBack(object value, object parameter)
        {
            TriggerType tt = (TriggerType)Enum.Parse(typeof(TriggerType), (string)parameter);

            switch (tt)
            {
                case TriggerType.TRIGGER_TYPE_INTERVAL:
                    string intervalString = (string)value;
                    try
                    {
                        int hour = 0, min = 0, sec = 0;
                        // Hours shown with more than two digits are read up to the first separator.
                        int hourEnd = intervalString.IndexOf(StudioEnvironment.EnvironmentItem.TimeSeperate);
                        // With hourEnd at 2 or less, hours go through GetNumFromTimeString like
                        // the other fields. "123:04:05" instead yields hour 123 and leaves
                        // ":04:05" for the minutes.
                        if (hourEnd > 2)
                        {
                            hour = int.Parse(intervalString.Substring(0, hourEnd));
                            intervalString = intervalString.Substring(hourEnd);
                        }
                        else
                            GetNumFromTimeString(ref intervalString, ref hour);
                        GetNumFromTimeString(ref intervalString, ref min);
                        GetNumFromTimeString(ref intervalString, ref sec);
                        // Any text left after three fields, such as a fourth field, is rejected.
                        if (intervalString.Length > 0)
                            throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.StrErrTime);

                        // Hours may have any number of digits, as the display folds days into
                        // them. Minutes and seconds must be 0–59.
                        if ((hour >= 0) && (min >= 0 && min <= 59) && (sec >= 0 && sec <= 59))
                        {
                            // The probe string fixes hours at "00" because real hours may exceed
                            // 23. TryParseExact then only checks that the minutes and seconds form
                            // a valid time in the separator-escaped hh mm ss format.
                            string format = "hh\\" + StudioEnvironment.EnvironmentItem.TimeSeperate + "mm\\" + StudioEnvironment.EnvironmentItem.TimeSeperate + "ss";

                            string strToParse = "00" + StudioEnvironment.EnvironmentItem.TimeSeperate + string.Format("{0:00}", min) + StudioEnvironment.EnvironmentItem.TimeSeperate + string.Format("{0:00}", sec);
                            TimeSpan parsedTime;

                            if (TimeSpan.TryParseExact(strToParse, format, null, out parsedTime))
                            {
                                // TimeSpan(hour, min, sec) carries hours over 23 into days, so
                                // "26:03:04" becomes 1 day 2:03:04, the same value Convert
                                // displayed.
                                return new TimeSpan(hour, min, sec);
                            }
                            else
                                throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.StrErrTime);
                        }
                        else
                            throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.StrErrTime);
                    }
                    catch (Exception)
                    {
                        // Every failure inside the try, including the validation exceptions thrown
                        // above and int.Parse errors, ends as the same StrErrTime exception.
                        throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.StrErrTime);
                    }
                default:
                    // Only interval values can be parsed back. Every other trigger type throws
                    // NotImplementedException, and this happens outside the try.
                    throw new NotImplementedException();
            }
        }
    }
}
