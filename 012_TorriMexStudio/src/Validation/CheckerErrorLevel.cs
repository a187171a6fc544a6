/*
 * Severity levels for checker results; None and NotFound share the value 32, so they compare
 * equal.
 */
using System.Windows.Controls;

namespace TorriMex.Studio.Validation
{
   public enum CheckerErrorLevel
   {
      None = 32,

      Error = 69,
      Warning = 87,
      Unused = 85,
      Recomendation = 82,
      Ignore = 73,
      NotFound = 32
   }
}
