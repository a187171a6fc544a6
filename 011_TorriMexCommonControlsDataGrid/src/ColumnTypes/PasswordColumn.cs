/*
 * A DataGrid column stores a password: the display cell shows one mask character per character of
 * the stored value, and the editing cell is a PasswordBox. Automatic value binding is switched off
 * for both templates. Instead, the display binds to PasswordBindingPath plus ".Length" through
 * PasswordContentConverter, and editing attaches a PasswordBinding that is committed or restored
 * when the grid commits or cancels. PasswordChar (default '•') and MaxLength (default
 * Int32.MaxValue) are applied to the editing box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes {
    public class PasswordColumn : DataGridTemplateBaseColumn {

        #region dummp dp
        /// <summary>
        /// Returned as EditingTargetBindingDP. The password value itself travels through
        /// PasswordBinding, not through this property.
        /// </summary>
        public static readonly DependencyProperty DummyPropProperty =
            DependencyProperty.RegisterAttached("DummyProp", typeof(int), typeof(PasswordColumn), new UIPropertyMetadata(0));

        public static int GetDummyProp(DependencyObject obj) {
            return (int)obj.GetValue(DummyPropProperty);
        }

        public static void SetDummyProp(DependencyObject obj, int value) {
            obj.SetValue(DummyPropProperty, value);
        }
        #endregion //dummp dp

        #region PasswordChar
        public static readonly DependencyProperty PasswordCharProperty = PasswordBox.PasswordCharProperty.AddOwner(typeof(PasswordColumn), new FrameworkPropertyMetadata('•'));
        public char PasswordChar {
            get { return (char)GetValue(PasswordCharProperty); }
            set { SetValue(PasswordCharProperty, value); }
        }
        #endregion //PasswordChar

        #region MaxLength
        public static readonly DependencyProperty MaxLengthProperty = PasswordBox.MaxLengthProperty.AddOwner(typeof(PasswordColumn), new FrameworkPropertyMetadata(Int32.MaxValue));
        public int MaxLength {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }
        #endregion MaxLength

        #region PasswordBindingPath
        /// <summary>
        /// Gets or sets the binding path to the secured string that 
        /// will store the PasswordBox's Password property value.
        /// </summary>
        public string PasswordBindingPath { get; set; }
        #endregion //PasswordBindingPath

        #region Overrides

        /// <summary>
        /// Both overrides return false, so the value bindings are set up only in the two OnApply
        /// overrides below.
        /// </summary>
        protected internal override bool BindRegularAutomatically {
            get { return false; }
        }

        protected internal override bool BindEditingAutomatically {
            get { return false; }
        }

        protected internal override string CellTemplateName {
            get { return "SimpleTextCellTemplate"; }
        }

        protected internal override string CellEditingTemplateName {
            get { return "SimplePasswordEditingCellTemplate"; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP {
            get { return TextBlock.TextProperty; }
        }

        protected internal override DependencyProperty EditingTargetBindingDP {
            get { return PasswordColumn.DummyPropProperty; }
        }

        protected internal override string BindingTargetNameForEditing {
            get { return "txt"; }
        }

        protected internal override string BindingTargetName {
            get { return "txt"; }
        }

        /// <summary>
        /// Looks up the PasswordBox named "txt", sets its mask character and copies MaxLength. A
        /// PasswordBinding for this row is attached only when PasswordBindingPath is not blank;
        /// without one, commit and cancel find nothing to act on.
        /// </summary>
        protected internal override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell) {
            base.OnApplyEditingBinding(templateRoot, dataItem, cell);

            PasswordBox passwordBox = templateRoot
                .FindName(BindingTargetNameForEditing) as PasswordBox;

            passwordBox.PasswordChar = PasswordChar;

            if(!string.IsNullOrWhiteSpace(this.PasswordBindingPath)) {
                PasswordBinding passwordBinding = new PasswordBinding(dataItem, this.PasswordBindingPath);

                PasswordBinding.SetPasswordBinding(passwordBox, passwordBinding);
            }

            TransferValue(MaxLengthProperty, PasswordBox.MaxLengthProperty, passwordBox, false);
        }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell) {
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);
            templateRoot.FindName(BindingTargetName);
            // The path "Secret" becomes "Secret.Length". A length of 5 with mask '•' is converted
            // to "•••••", so the display reveals only the length.
            if(this.PasswordBindingPath != null) {
                Binding b = new Binding(this.PasswordBindingPath + ".Length");
                PasswordContentConverter passwordContentConverter = new PasswordContentConverter(PasswordChar);
                b.Converter = passwordContentConverter;

                BindingOperations.SetBinding(templateRoot, this.RegularTargetBindingDP, b);
            }
        }

        /// <summary>
        /// Returns false only when no PasswordBox is found. It returns true even when no
        /// PasswordBinding is attached.
        /// </summary>
        protected override bool CommitCellEdit(FrameworkElement editingElement) {
            PasswordBox pwdBox = this.GetTrueChild(editingElement,true).FindName(BindingTargetNameForEditing) as PasswordBox;
            if(pwdBox == null)
                return false;

            var binding = PasswordBinding.GetPasswordBinding(pwdBox);

            if(binding != null)
                binding.CommitValue();
            return true;
        }

        /// <summary>
        /// Puts back the value PasswordBinding holds for the row. The uneditedValue argument passed
        /// by the grid is not used.
        /// </summary>
        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue) {
            PasswordBox pwdBox = this.GetTrueChild(editingElement, true).FindName(BindingTargetNameForEditing) as PasswordBox;
            if(pwdBox == null)
                return;

            var binding = PasswordBinding.GetPasswordBinding(pwdBox);

            if(binding != null)
                binding.RestoreOriginalValue();
        }

        /// <summary>
        /// Selects the existing text and focuses the box so typing replaces it. The base
        /// implementation is not called.
        /// </summary>
        protected internal override void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e) {
            PasswordBox pwdEditingElement = fe.FindName(BindingTargetNameForEditing) as PasswordBox;

            if(pwdEditingElement != null) {
                pwdEditingElement.SelectAll();
                pwdEditingElement.Focus();
            }
        }
        #endregion //Overrides
    }

    #region PasswordContentConvertor
    /// <summary>
    /// An int gives a mask of that length. Any other value is cast to string and its length is
    /// used. ConvertBack throws, so the display binding works one way only.
    /// </summary>
    class PasswordContentConverter : IValueConverter {
        private char passwordChar;

        public PasswordContentConverter(char passwordChar) {
            this.passwordChar = passwordChar;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(value is int) {
                return new string(this.passwordChar, (int)value);
            }
            else {
                return new string(this.passwordChar, ((String)value).Length);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    #endregion //PasswordContentConvertor
}
