/*
 * Grid presenter for a user event's parameters, edited in chained mode. Its column builder binds
 * the read-only and enabled state of the Attribute and Picture columns to converters that look at
 * the parameter's model and attribute. It also shows or hides picture cells through an
 * attribute-based visibility converter. Zooms receive a PictureExtraData for the current
 * parameter's attribute when modifying a picture, and the manager's task for any other zoom.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;
using Resources = TorriMex.Studio.Properties.Resources;

namespace TorriMex.Studio.Program.UserEvents.Event_Parameters
{
    class EventParametersPresenter : MultipleElementsManagerPresenterBase
    {
        public EventParametersPresenter() : base(new EventParametersColumnBuilder())
        {
            SetEditMode(Common.Controls.DataGridEditMode.Chained);
        }

        public EventParametersManager EventParametersManager
        {
            // Casts the base manager, so this throws if the presenter is bound to a manager of
            // another type.
            get { return (EventParametersManager)MultipleElementManager; }
        }

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            if (zoomType == ZoomType.ModifyPicture)
            {
                // The current table element must be an EventParameter for this cast. The second
                // PictureExtraData argument is null.
                return new PictureExtraData(((EventParameter)MultipleElementManagerViewModel.CurrentTableElement).Attribute, null);
            }
            else
            {
                return this.EventParametersManager.Task;
            }
        }

        class EventParametersColumnBuilder : AttributeAwareColumnBuilder
        {
            protected override void CustomizeColumn(System.Windows.Controls.DataGridColumn column, ColumnInfo columnInfo)
            {
                base.CustomizeColumn(column, columnInfo);

                BindingBase isReadOnlyBinding = null;
                BindingBase isEmptyBinding = null;
                BindingBase isPictureCellVisibilityBinding = null;

                // Only the Attribute and Picture columns get extra bindings. Every other column
                // keeps just the base customization.
                switch (columnInfo.RelatedPropertyInfo.Name)
                {
                    case "Attribute":
                        // The same converter is used twice, with false and with true. When a model
                        // is set, the attribute cell becomes read-only and disabled. When the
                        // model key is empty, the cell is editable and enabled.
                        isReadOnlyBinding = CreateAttributeReadonlyBinding(false);
                        isEmptyBinding = CreateAttributeReadonlyBinding(true);
                        break;

                    case "Picture":
                        // Same pattern as Attribute: the unnegated result of the picture converter
                        // drives IsReadOnly, and the negated result drives IsEnabled.
                        isReadOnlyBinding = CreatePictureReadonlyBindnig(false);
                        isEmptyBinding = CreatePictureReadonlyBindnig(true);

                        // Whether a picture cell is shown depends only on the row's attribute.
                        isPictureCellVisibilityBinding = new Binding("Data.Attribute")
                        {
                            Converter = new AttributeToPictureVisibilityConverter()
                        };

                        break;
                }

                // isEmptyBinding is always assigned together with isReadOnlyBinding, so checking
                // one covers both.
                if(isReadOnlyBinding != null)
                {
                    BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, isReadOnlyBinding);
                    BindingOperations.SetBinding(column, DataGridTemplateBaseColumn.IsEnabledProperty, isEmptyBinding);
                }

                if(isPictureCellVisibilityBinding != null)
                    BindingOperations.SetBinding(column, DataGridTemplateBaseColumn.IsCellVisibleProperty, isPictureCellVisibilityBinding);
            }

            /// <summary>
            /// negateResult becomes the converter parameter, which the converter casts to bool.
            /// </summary>
            private BindingBase CreateAttributeReadonlyBinding(bool negateResult)
            {
                return CreateModelBinding(new EventParameterAttributeReadonlyConverter(), negateResult);
            }

            private BindingBase CreateModelBinding(IValueConverter converter, object converterParameter)
            {
                // The element reference translator computes the path to the model's display id
                // from Data.Model. Both converters cast the value this binding yields to int.
                var modelBinding = new Binding(ProjectManager.ElementReferenceTranslator.ComputeDisplayIdProperty(typeof(ComponentElementReference), "Data.Model"))
                {
                    Converter = converter,
                    ConverterParameter = converterParameter
                };

                return modelBinding;
            }
            
            private BindingBase CreatePictureReadonlyBindnig(bool negateResult)
            {
                // The order of the inner bindings matters. In the converter, values[0] is the
                // model display id and values[1] is the attribute type. The model binding itself
                // has no converter, so the raw id reaches the multi-converter.
                return new MultiBinding()
                {
                    Converter = new EventParameterPictureReadonlyConverter(),
                    ConverterParameter = negateResult,
                    Bindings =
                    {
                        CreateModelBinding(null, null),
                        new Binding("Data.Attribute")
                    }
                };
            }
        }

        /// <summary>
        /// Builds a model reference from the bound display index and returns whether its key is
        /// non-empty, XORed with the bool parameter. For example, a set model with parameter true
        /// yields false. The value must be a boxed int and the parameter a bool.
        /// </summary>
        class EventParameterAttributeReadonlyConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                ComponentElementReference modelRef = new ComponentElementReference(MagicObjects.Model);
                modelRef.DisplayIndex = (int)value;
                bool negateResult = (bool)parameter;
                return (!modelRef.IsKeyEmpty) ^ negateResult;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        class EventParameterPictureReadonlyConverter : System.Windows.Data.IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                //Blob picture is editable incase the model is set too.
                bool enabled = false;
                // While the model binding is unresolved, values[0] is UnsetValue and enabled stays
                // false, so the result equals the negate flag. Once resolved, both values[0] and
                // values[1] are read.
                if(values.Length > 0 && values[0] != System.Windows.DependencyProperty.UnsetValue)
                {
                    ComponentElementReference modelRef = new ComponentElementReference(MagicObjects.Model);
                    modelRef.DisplayIndex = (int)values[0];
                    var attType = (com.torrimex.util.StorageAttributeType)values[1];
                    // True when a model is set or the attribute type is a blob type.
                    enabled = !modelRef.IsKeyEmpty ||  attType.IsTypeOfBlob();
                }
                bool negateResult = (bool)parameter;
                // For example, no model and a blob attribute with parameter false gives true XOR
                // false, which is true.
                return enabled ^ negateResult;
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }
    }
}
