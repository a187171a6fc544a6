/*
 * Backs the export dialog in two parts. A binding converter decides whether a range can be chosen
 * for the selected export type: it reads the item count of the project repository that matches the
 * type and enables the range only when that repository holds items. The presenter is its own
 * dialog content, and its DataContext is an ExportData that is returned as the dialog's data. It
 * supplies Export and Cancel buttons bound to routed commands. CanExecuteCommand keeps Export
 * unavailable until a file name is set, and ExecuteCommand either runs the export and keeps the
 * dialog open or closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Controls = System.Windows.Controls;

using com.torrimex.util;
using TorriMex.Common.Forms;
using TorriMex.Studio.Project;
using TorriMex.Common.Utils;
using TorriMex.Studio.Properties;
using System.Collections.Generic;
using System.Windows.Input;

namespace TorriMex.Studio.Export
{
  public class ExportTypeToRangeEnableStateConverter : IValueConverter
  {
    /// <summary>
    /// Example: EXP_TYPE_MODEL with three models in ModelsRepository gives count 3 and returns
    /// true; with no models it returns false.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // No export type selected yet means there is nothing to range over.
      if (value == null)
      {
        return false;
      }

      int count;
      switch ((ExportType)value)
      {
        case ExportType.EXP_TYPE_DATA:
          count = ProjectManager.Instance.MainComponent.DataRepository.Items.Count;
          break;
        case ExportType.EXP_TYPE_PROGRAMMING:
          count = ProjectManager.Instance.MainComponent.ProgramsRepository.Items.Count;
          break;
        case ExportType.EXP_TYPE_MODEL:
          count = ProjectManager.Instance.MainComponent.ModelsRepository.Items.Count;
          break;
        case ExportType.EXP_TYPE_HELP:
          count = ProjectManager.Instance.MainComponent.HelpsRepository.Items.Count;
          break;
        case ExportType.EXP_TYPE_COMP:
          count = ProjectManager.Instance.MainComponent.ComponentsRepository.Items.Count;
          break;
        // Any type not listed above counts as empty, so its range stays disabled.
        default:
          count = 0;
          break;
      }

      if (count == 0)
      {
        return false;
      }

      return true;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new System.NotImplementedException();
    }
  }

  public class ExportScreenPresenter : ExportScreen, IDialogContentProvider
  {
    public ExportScreenPresenter()
    {
      // Both buttons dock on the right with ids 1 and 2, and Cancel rather than Export is the
      // default button, so the default action never starts an export.
      ButtonsData = new List<DialogButtonData>();
      ButtonsData.Add(new DialogButtonData(1, DockSide.Right, Properties.Resources.Export_s, ExportCommand, isDefault: false, isCancel: false));
      ButtonsData.Add(new DialogButtonData(2, DockSide.Right, Properties.Resources.Cancel_s, CancelCommand, isDefault: true, isCancel: false));

      // The cast needs DataContext to already be an ExportData when this constructor runs.
      var dataContext = (ExportData)DataContext;
      dataContext.PropertyChanged += ExportScreenPresenter_PropertyChanged;
    }

    private void ExportScreenPresenter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      string propertyName = e.PropertyName;
      switch (propertyName)
      {
        // Only FileName matters here, because it is the one value CanExecuteCommand reads.
        case "FileName":
          CanExecuteCommand(ExportCommand);
          break;
        default:
          break;
      }
    }

    public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
    {
      if (cmd == ExportCommand)
      {
        DoExport();
        return CommandResult.WizardActionPerformed;
      }

      // CloseCommand is handled like Cancel, so closing the window also ends the dialog without
      // exporting; any other command is treated as handled and leaves the dialog open.
      if (cmd == CancelCommand || cmd == CommonCommands.CloseCommand)
      {
        return CommandResult.CloseWizard;
      }
      else
      {
        return CommandResult.WizardActionPerformed;
      }
    }

    public bool CanExecuteCommand(ICommand cmd)
    {
      var dataContext = (ExportData)DataContext;
      // Example: a FileName of null or "" disables Export, and any non-empty text enables it;
      // every other command is always allowed.
      if (cmd == ExportCommand && string.IsNullOrEmpty(dataContext.FileName))
      {
        return false;
      }
      
      return true;
    }

    /// <summary>
    /// Static instances, so ExecuteCommand and CanExecuteCommand compare by reference against the
    /// same objects the buttons were built with.
    /// </summary>
    public static readonly RoutedCommand ExportCommand = new RoutedCommand();
    public static readonly RoutedCommand CancelCommand = new RoutedCommand();

    public Control ContentPresenter
    {
      get
      {
        return this;
      }
    }

    public Size PreferredSize { get; set; }

    public Size PreferredMinimumSize { get; set; }

    public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

    public List<DialogButtonData> ButtonsData { get; set; }

    public virtual string Title { get; set; }

    public object Data
    {
      get { return DataContext; }
    }

    public void PrepareToShowDialog()
    {
    }
  }
}
