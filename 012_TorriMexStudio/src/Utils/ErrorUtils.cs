/*
 * Validates range properties by throwing PropertyValidationException with a message code chosen by
 * the branch that fails.
 */
using System.Windows;
using System.Windows.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;


namespace TorriMex.Studio.Utils
{
    public static class ErrorUtils
    {
        /// <summary>
        /// Checks in order. For example, check 5, from 1, to 0 reports an empty range. Check 7,
        /// from 1, to 5 is out of range. Check 0, from 0, to 0 returns true.
        /// </summary>
        public static bool PropertyCheckRangeValidation(int checkValue, int fromValue, int toValue, string location)
        {
            if ((checkValue > 0) && (toValue == 0)) //need to give semantic check by other property
                throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorEmptyRange, location);
            else if (checkValue < fromValue || checkValue > toValue)
                throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, fromValue, toValue);
            return true;
        }

        /// <summary>
        /// Each branch ends in a throw, so callers receive an exception, never a return value. A
        /// non-empty value with an empty upper bound gives the empty-range code, and one with an
        /// upper bound of "A" gives the one-value code.
        /// </summary>
        public static bool PropertyCheckRangeValidation(string checkValue, string fromValue, string toValue, string location)
        {
            if (checkValue != "" && toValue == "")
                throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorEmptyRange, location);
            else if (checkValue != "" && toValue == "A")
                throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOneVlaueInRange);
            throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorVariableOutOfRange, fromValue, toValue);
        }
        
    }
}
