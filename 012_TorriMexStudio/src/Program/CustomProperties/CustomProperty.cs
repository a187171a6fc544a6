/*
 * Represents one custom property row: a name plus a reference to an expression of the task. The
 * expression's description and return attribute are shown as read-only derived columns. A new
 * property takes its Isn from the task's custom-property counter, while one read from the DLL
 * takes the stored Isn. Changes to the referenced expression are relayed as property-change
 * notifications so bound grids refresh the derived columns. Hashing uses the Isn; equality also
 * needs the same expression key and name.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Expressions;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Project;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Utils.Converters;
using com.torrimex.util;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;


namespace TorriMex.Studio.Program.CustomProperties
{
	public class CustomProperty : TableDataElementBase<Object>
	{
		private string name;

		public CustomProperty(Task task)
		{
			this.Task = task;
			// Pre-increments the shared counter, so with the counter at 4 this property gets Isn 5
			// and the counter is left at 5.
			Isn = ++task.TskrData.IsnCustomProperties;
			Expression = task.CreateExpressionReference();
			name = string.Empty;
			RegisterEvents();
		}

		private void RegisterEvents()
		{
			Expression.ValueChangedEvent += FieldValueChanged;
			Expression.PropertyChanged += Expression_PropertyChanged;
		}

		private void Expression_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ForwardedPropertyChangedEventArgs args = e as ForwardedPropertyChangedEventArgs;

			// Description is derived from the referenced expression, so it is re-announced when
			// the expression's own Description changes or when the reference points to another
			// element.
			if ((args != null && "Description".Equals(args.ForwardedEventArgs.PropertyName)) ||
				"ReferencedElement".Equals(e.PropertyName))

			{
				OnPropertyChanged("Description");
			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(ControlType = ControlTypes.TextBox, LayoutWeight = 2, ValueConverterType = typeof(RemoveNewLineCharactersConverter))]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (name != value)
				{
					name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(zoomType = ZoomType.SelectExpression, MaxLength = 5, ColumnFactoryType = typeof(TorriMex.Studio.Utils.ColumnFactories.ElementReferenceZoomableColumnFactory))]
		[ZoomableColumnWithDescriptionFactory(ShowDescription = false)]
		public DataElementReference Expression
		{
			get;
			private set;
		}

		[ColumnProperties(ControlType = ControlTypes.TextBlock, LayoutWeight = 2, ValueConverterType = typeof(RemoveNewLineCharactersConverter))]
		public string Description
		{
			get
			{
				string referencedElementDescription = string.Empty;
				// A display index of zero is treated as no expression selected, giving empty text
				// without touching ReferencedElement.
				if (Expression.DisplayIndex != 0)
				{
					referencedElementDescription = ((Expression)Expression.ReferencedElement).Description;
				}
				return referencedElementDescription;
			}
		}
		[ColumnProperties(ControlType = ControlTypes.TextBlock, LayoutWeight = 1, ValueConverterType = typeof(RemoveNewLineCharactersConverter))]
		public string ReturnAttributeDescription
		{
			get
			{
				string referencedElementDescription = string.Empty;
				if (Expression.DisplayIndex != 0)
				{
					referencedElementDescription = ((StorageAttributeType)((Expression)Expression.ReferencedElement).ReturnAttributeDescription).GetLocalizedDescription();
				}
				return referencedElementDescription;
			}
		}

		public Task Task 
		{
			get;
			set;
		}

		public override int Isn 
		{
			get;
			set;
		}

		public override int HeaderIsn 
		{
			get; 
			set; 
		}

		public void ConvertFromDllElement( ref IntPtr customProperty )
		{
			CUSTOM_PROPERTY_ITEM dllCustomProperty = (CUSTOM_PROPERTY_ITEM) Marshal.PtrToStructure(customProperty, typeof(CUSTOM_PROPERTY_ITEM));

			Isn = dllCustomProperty.isn;
			// The name field is set directly, so loading from the DLL raises no Name change
			// notification.
			name = MarshalObject.UnmarshalAndFreeAnsi(dllCustomProperty.name);
			Expression.ReferencedElementKey = dllCustomProperty.exp;

		}

		public void ConvertToDllElement( CUSTOM_PROPERTY_ITEM customPropertyItem )
		{
			customPropertyItem.isn = Isn;
			// StringToCoTaskMemAnsi copies the name into COM task memory, which stays allocated
			// until released with Marshal.FreeCoTaskMem.
			customPropertyItem.name = Marshal.StringToCoTaskMemAnsi(name);
			customPropertyItem.exp = Expression.ReferencedElementKey;
		}

		protected override void ConvertToDllElement( object dllElement )
		{
			throw new NotImplementedException();
		}

		protected override void ConvertFromDllElement( object dllElement )
		{
			throw new System.NotImplementedException();
		}

		public Object Clone()
		{
			// MemberwiseClone copies the Isn and would share the Expression reference. The clone
			// therefore gets its own reference to the same key and its own event registrations.
			// The task counter is not advanced because no constructor runs.
			CustomProperty clonedCustomProperty = (CustomProperty) this.MemberwiseClone();
			clonedCustomProperty.Expression = Task.CreateExpressionReference();
			clonedCustomProperty.Expression.ReferencedElementKey = this.Expression.ReferencedElementKey;
			clonedCustomProperty.Name = this.Name;
			clonedCustomProperty.RegisterEvents();
			return clonedCustomProperty;
		}

		/// <summary>
		/// Any value change of the expression refreshes all bound columns, including the derived
		/// descriptions.
		/// </summary>
		private void FieldValueChanged( object oldValue, object newValue )
		{
			// Signal all the fields changes
			OnPropertyChanged(string.Empty);
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new CustomPropertyValidationRulesSet(this);
		}

		public override int GetHashCode()
		{
			// Isn alone drives the hash, so two properties with the same Isn share a bucket even
			// when their names differ.
			return Isn;
		}

		public override bool Equals( object obj )
		{
			CustomProperty otherProperty = obj as CustomProperty;
			return otherProperty != null
				&& GetHashCode() == otherProperty.GetHashCode()
				&& Expression.ReferencedElementKey.Equals(otherProperty.Expression.ReferencedElementKey)
				&& string.Equals(Name, otherProperty.Name);
		}
	}

}
