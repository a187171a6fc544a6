/*
 * Menu entry that points to a program by complex Isn, along with a return context id and a source
 * context, read from the native PROGRAM_MENU_ENTRY_ITEM.
 */
using com.torrimex.util;
using static TorriMex.Studio.Bridge.MenuEntries;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.MenuEntires
{
  /// <summary>
  /// A menu entry that runs a program.
  /// </summary>
  public class ProgramMenuEntry : TorriMex.Studio.MenuEntries.MenuEntryBase<PROGRAM_MENU_ENTRY_ITEM>
  {
    /// <summary>
    /// Created as a Program-kind ComplexIsn so that ConvertFromDllElement can fill it in place.
    /// </summary>
    private ComplexIsn program = new ComplexIsn(MagicObjects.Program);

    public int RetCtxIdVee { get; set; }

    public SourceContextType SourceContext { get; set; }

    public ComplexIsn Program
    {
      get
      {
        return program;
      }
      set
      {
        if (program != null)
        {
          program = value;
        }
      }
    }

    protected override void ConvertFromDllElement(PROGRAM_MENU_ENTRY_ITEM dllElement)
    {
      base.ConvertFromDllElement(dllElement);
      RetCtxIdVee = dllElement.retCtxIdVee;
      // The native integer is cast straight to SourceContextType.
      SourceContext = (SourceContextType)dllElement.sourceContext;
      program.ConvertFromDllElement(dllElement.program);
    }

    protected override void ConvertToDllElement(PROGRAM_MENU_ENTRY_ITEM dllElement)
    {
      throw new System.NotImplementedException();
    }
  }
}
