/*
 * Base for item-specific navigation targets; each subclass supplies its own Clone.
 */
namespace Torrimex.iBolt.Common.StudioError
{
  public abstract class NavigateToSpecificItem
  {
    public abstract NavigateToSpecificItem Clone();
  }
}
