/*
 * Carries the target of a navigation request: the location, flow and step IDs, control name and
 * ID, an optional item-specific target and an error handler. A copy constructor duplicates them.
 */
using Torrimex.iBolt.Common.Navigation;

namespace Torrimex.iBolt.Common.StudioError
{

  public class NavigateArgs 
  {
    public NavigationLocation NaviLocation { get; set; }
    public int FlowID { get; set; }
    public int StepID { get; set; }
    public NavigateToSpecificItem NavigateToItem { get; set; }
    public string CtrlName { get; set; }
    public string CtrlID { get; set; }
    public NavigationErrorHandlerBase NavigationErrorHandler { get; set; }
  

    public NavigateArgs()
    {

    }
    public NavigateArgs(NavigationLocation navigationObject)
    {
      NaviLocation = navigationObject;
    }
    /// <summary>
    /// Expects a non-null source. NavigateToItem is copied through its own Clone, while
    /// NaviLocation and NavigationErrorHandler are shared references with the source.
    /// </summary>
    public NavigateArgs(NavigateArgs cloned)
    {
      FlowID = cloned.FlowID;
      CtrlName = cloned.CtrlName;
      CtrlID = cloned.CtrlID;
      StepID = cloned.StepID;
      NavigateToItem = cloned.NavigateToItem == null ? null : cloned.NavigateToItem.Clone();
      NaviLocation = cloned.NaviLocation;
      NavigationErrorHandler = cloned.NavigationErrorHandler;
    }
  }
}
