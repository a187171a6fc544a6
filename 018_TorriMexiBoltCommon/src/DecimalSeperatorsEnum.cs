/*
 * Names the decimal separator choice: Dot is 0, Comma is 1.
 */
namespace Torrimex.iBolt.Common
{
    public enum DecimalSeperatorsEnum
    {
        Dot = 0,
        Comma = 1
    }
}
