using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using com.torrimex.util;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.GenerateProgram
{
    /// <summary>
    /// The generate-program dialog: it edits the ProgramGenerationParameters in its DataContext,
    /// and OK hands them to the engine, which generates the program.
    /// </summary>
    class GenerateProgramScreen : UserControl, IDialogContentProvider
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public GenerateProgramScreen()
        {
            var grid = new Grid { Margin = new Thickness(4) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(grid, "APGOption", Properties.Resources.Option_s, ChoiceOf(typeof(APGOption)));
            AddRow(grid, "APGMode", Properties.Resources.Mode_s, ChoiceOf(typeof(APGMode)));
            AddRow(grid, "DataSourceIDX", Properties.Resources.DataSource_s, new TextBox());
            AddRow(grid, "ProgramName", Properties.Resources.Name_s, new TextBox());
            AddRow(grid, "APGDisplayMode", Properties.Resources.DisplayMode_s, ChoiceOf(typeof(APGDisplayMode)));
            AddRow(grid, "FormModel", Properties.Resources.Model_s, new TextBox());
            AddRow(grid, "APGFormSize", Properties.Resources.Size_s, ChoiceOf(typeof(APGFormSize)));
            Content = grid;

            ButtonsData = new List<DialogButtonData>
                {
                    new DialogButtonData(2, DockSide.Right, Properties.Resources.Cancel_s, CommonCommands.CancelCommand, isCancel: true),
                    new DialogButtonData(1, DockSide.Right, Properties.Resources.Ok_s, CommonCommands.AcceptCommand, isDefault: true),
                };
            PreferredSize = new Size(420, 260);
        }

        private static ComboBox ChoiceOf(Type enumType)
        {
            return new ComboBox { ItemsSource = Enum.GetValues(enumType) };
        }

        /// <summary>
        /// A label and its editor, the editor bound to the named property of the parameters.
        /// </summary>
        private static void AddRow(Grid grid, string propertyName, string label, Control editor)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var labelControl = new Label { Content = label };
            Grid.SetRow(labelControl, row);
            grid.Children.Add(labelControl);

            editor.Margin = new Thickness(2);
            editor.SetBinding(editor is ComboBox ? ComboBox.SelectedItemProperty : TextBox.TextProperty, new Binding(propertyName) { Mode = BindingMode.TwoWay });
            Grid.SetRow(editor, row);
            Grid.SetColumn(editor, 1);
            grid.Children.Add(editor);
        }

        private ProgramGenerationParameters Parameters
        {
            get { return (ProgramGenerationParameters)DataContext; }
        }

        /// <summary>
        /// The engine generates the program from the parameters; the two vectors that they marshal
        /// are freed once it returns.
        /// </summary>
        private void Generate()
        {
            var apg = new StudioDllWrapper.APG_ITEM();
            Parameters.ConvertToDllElement(apg);
            log.DebugFormat("Generating program {0} ({1} fields)", apg.prg_dsc, apg.flds);
            try
            {
                StudioDllWrapper.Instance.GenerateProgram(apg);
            }
            finally
            {
                Marshal.FreeHGlobal(apg.FieldsVectorPtr);
                Marshal.FreeHGlobal(apg.ForeignKeyVectorPtr);
            }
        }

        #region IDialogContentProvider

        /// <summary>
        /// The table's columns and links are read afresh before the dialog shows.
        /// </summary>
        public void PrepareToShowDialog()
        {
            Parameters.InitLinksCollection();
            Parameters.InitColumnsCollection();
        }

        public List<DialogButtonData> ButtonsData { get; set; }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public Control ContentPresenter
        {
            get { return this; }
        }

        public object Data
        {
            get { return DataContext; }
        }

        public Size PreferredSize { get; set; }

        public Size PreferredMinimumSize { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// A program is generated only from a chosen table.
        /// </summary>
        public bool CanExecuteCommand(ICommand cmd)
        {
            if (cmd == CommonCommands.AcceptCommand)
                return Parameters.DataSourceIDX > 0;
            return true;
        }

        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == CommonCommands.AcceptCommand)
            {
                Generate();
                return CommandResult.CloseOK;
            }
            if (cmd == CommonCommands.CancelCommand || cmd == CommonCommands.CloseCommand)
                return CommandResult.CloseCancel;
            return CommandResult.DoNotClose;
        }

        #endregion
    }
}
