using System;
using System.Runtime.InteropServices;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils.Converters;
using com.torrimex.util;

namespace TorriMex.Studio.Program.CustomValidators
{
	/// <summary>
	/// One custom validator row of a control: a name, the condition expression that must hold, and
	/// the error shown when it does not, as an expression or as a message. The list manager hands
	/// out the Isns. Equals compares the Isn, both expression keys, the name and the message.
	/// </summary>
	public class CustomValidator : TableDataElementBase<Object>
	{
		private string name;
		private string errorMessage;

		public CustomValidator(Task task)
		{
			this.Task = task;
			Condition = task.CreateExpressionReference();
			ErrorExpression = task.CreateExpressionReference();
			name = string.Empty;
			errorMessage = string.Empty;
			RegisterEvents();
		}

		private void RegisterEvents()
		{
			Condition.ValueChangedEvent += FieldValueChanged;
			ErrorExpression.ValueChangedEvent += FieldValueChanged;
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(ControlType = ControlTypes.TextBox, LayoutWeight = 2, ValueConverterType = typeof(RemoveNewLineCharactersConverter))]
		public string Name
		{
			get { return name; }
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
		public DataElementReference Condition { get; private set; }

		[PropertyUsedInHashCode]
		[ColumnProperties(zoomType = ZoomType.SelectExpression, MaxLength = 5, ColumnFactoryType = typeof(TorriMex.Studio.Utils.ColumnFactories.ElementReferenceZoomableColumnFactory))]
		public DataElementReference ErrorExpression { get; private set; }

		[PropertyUsedInHashCode]
		[ColumnProperties(ControlType = ControlTypes.TextBox, LayoutWeight = 2, ValueConverterType = typeof(RemoveNewLineCharactersConverter))]
		public string ErrorMessage
		{
			get { return errorMessage; }
			set
			{
				if (errorMessage != value)
				{
					errorMessage = value;
					OnPropertyChanged("ErrorMessage");
				}
			}
		}

		public Task Task { get; set; }

		public override int Isn { get; set; }

		public override int HeaderIsn { get; set; }

		/// <summary>
		/// Reads one item at the given address; the caller steps to the next one. The texts are
		/// written to the fields directly, so no change is raised.
		/// </summary>
		public void ConvertFromDllElement(ref IntPtr customValidator)
		{
			CUSTOM_VALIDATOR_ITEM dllCustomValidator = (CUSTOM_VALIDATOR_ITEM)Marshal.PtrToStructure(customValidator, typeof(CUSTOM_VALIDATOR_ITEM));

			Isn = dllCustomValidator.isn;
			name = MarshalObject.UnmarshalAndFreeAnsi(dllCustomValidator.name);
			errorMessage = MarshalObject.UnmarshalAndFreeAnsi(dllCustomValidator.errMessage);
			Condition.ReferencedElementKey = dllCustomValidator.condition;
			ErrorExpression.ReferencedElementKey = dllCustomValidator.errExp;
		}

		/// <summary>
		/// The texts are copied into COM task memory that the native list owns from then on.
		/// </summary>
		public void ConvertToDllElement(CUSTOM_VALIDATOR_ITEM customValidatorItem)
		{
			customValidatorItem.isn = Isn;
			customValidatorItem.name = Marshal.StringToCoTaskMemAnsi(name);
			customValidatorItem.condition = Condition.ReferencedElementKey;
			customValidatorItem.errExp = ErrorExpression.ReferencedElementKey;
			customValidatorItem.errMessage = Marshal.StringToCoTaskMemAnsi(errorMessage);
		}

		protected override void ConvertToDllElement(object dllElement)
		{
			ConvertToDllElement((CUSTOM_VALIDATOR_ITEM)dllElement);
		}

		protected override void ConvertFromDllElement(object dllElement)
		{
			var item = (CUSTOM_VALIDATOR_ITEM)dllElement;
			Isn = item.isn;
			name = MarshalObject.UnmarshalAndFreeAnsi(item.name);
			errorMessage = MarshalObject.UnmarshalAndFreeAnsi(item.errMessage);
			Condition.ReferencedElementKey = item.condition;
			ErrorExpression.ReferencedElementKey = item.errExp;
		}

		/// <summary>
		/// The clone keeps the Isn and gets its own expression references with the same keys, so
		/// events on one never reach the other.
		/// </summary>
		public Object Clone()
		{
			CustomValidator clone = (CustomValidator)this.MemberwiseClone();
			clone.Condition = Task.CreateExpressionReference();
			clone.Condition.ReferencedElementKey = this.Condition.ReferencedElementKey;
			clone.ErrorExpression = Task.CreateExpressionReference();
			clone.ErrorExpression.ReferencedElementKey = this.ErrorExpression.ReferencedElementKey;
			clone.RegisterEvents();
			return clone;
		}

		private void FieldValueChanged(object oldValue, object newValue)
		{
			// Signal all the fields changes
			OnPropertyChanged(string.Empty);
		}

		public override int GetHashCode()
		{
			return Isn;
		}

		public override bool Equals(object obj)
		{
			CustomValidator other = obj as CustomValidator;
			return other != null
				&& Isn == other.Isn
				&& Condition.ReferencedElementKey.Equals(other.Condition.ReferencedElementKey)
				&& ErrorExpression.ReferencedElementKey.Equals(other.ErrorExpression.ReferencedElementKey)
				&& string.Equals(Name, other.Name)
				&& string.Equals(ErrorMessage, other.ErrorMessage);
		}
	}
}
