using System;
using System.ComponentModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Utils
{
	/// <summary>
	/// A yes/no property value that is either a fixed boolean or an expression reference. A set
	/// expression takes precedence.
	/// </summary>
	[SupportReferenceTranslation]
	public class TrueFalseExpression : ValueSetter, ICloneable, ITypeConverterProvider
	{
		/// <summary>
		/// Native encoding: the codes of 'Y' and 'N' stand for the fixed values, and a negated key
		/// stands for an expression.
		/// </summary>
		public const int MG_TRUE = (int)'Y';
		public const int MG_FALSE = (int)'N';

		private DataElementReference expression;
		private bool trueFalse;

		public TrueFalseExpression(bool defaultTrueFalse, Task task) : this(task)
		{
			DefaultTrueFalse = defaultTrueFalse;
		}

		public TrueFalseExpression(Task task) : this(task, null)
		{}

		public TrueFalseExpression(Task task, string propName)
		{
			// Requires a non-null task.
			expression = task.CreateExpressionReference();
			Task = task;
			expression.PropertyChanged += expression_PropertyChanged;
		}
		public Task Task { get; set; }

		/// <summary>
		/// Gets or sets the DataElement visual property value using string of either expression
		/// DataElement's display index or boolean
		/// </summary>
		[DisplayId]
		public string Value
		{
			get
			{
				// An expression shows as its display index; otherwise the text is "True" or
				// "False" from bool.ToString.
				return (IsExpression ? (object)Expression.DisplayIndex : TrueFalse).ToString();
			}
			set
			{
				// don't set value object to realize the Value property - do it in the TranslatePath delegate below.

				// try set expression , set value data
				bool boolValue;
				// A boolean string drops any expression. An integer string becomes the expression
				// display index, and other text leaves the expression as it was. Both non-boolean
				// paths restore the default boolean.
				if (bool.TryParse(value, out boolValue))
				{
					Reset();
					TrueFalse = boolValue;
				} // try parse int as expression data
				else
				{
					int intValue;
					if (int.TryParse(value, out intValue))
					{
						Expression.DisplayIndex = intValue;
					}
					TrueFalse = DefaultTrueFalse;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether it is from kind of expression
		/// </summary>
		public bool IsExpression
		{
			// A key of 0 or below means there is no expression.
			get { return Expression.ReferencedElementKey > 0; }
		}

		/// <summary>
		/// Gets a value representing the expression referenced key
		/// </summary>
		[PropertyUsedInHashCode]
		public DataElementReference Expression
		{
			get { return expression; }
		}

		/// <summary>
		/// Gets a value indicating True or False
		/// In case it is an expression we will return the default value
		/// which - at the same time was set to the Expression.TrueFalse field
		/// </summary>
		[PropertyUsedInHashCode]
		public bool TrueFalse
		{
			// While an expression is set, the stored boolean is hidden and the default is reported
			// instead.
			get { return IsExpression ? DefaultTrueFalse : trueFalse; }
			set
			{
				if (trueFalse != value)
				{
					bool oldValue = trueFalse;
					trueFalse = value;

					// notify property value changed
					InvokeValueSetterCallback(this);

					OnValueChanged(oldValue, trueFalse);
					OnPropertyChanged("TrueFalse");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the default value in case this is expression
		/// This way it always holds the Expression.TrueFalse property.
		/// </summary>
		public bool DefaultTrueFalse { get; set; }

		/// <summary>
		/// Gets a value indicating whether this value is set to default value
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return IsDefaultValue();
			}
		}

		/// <summary>
		/// Resets value to be default true-false value and remove all expressions
		/// </summary>
		public void Reset()
		{
			Expression.DisplayIndex = 0;
			TrueFalse = DefaultTrueFalse;
		}

		public static TrueFalseExpression ConvertFromDllElement(int dllData, Task task)
		{
			var newTrueFalseExpression = new TrueFalseExpression(task);
			ConvertFromDllElement(dllData, newTrueFalseExpression);
			return newTrueFalseExpression;
		}

		private static void ConvertFromDllElement(int dllData, TrueFalseExpression newTrueFalseExpression)
		{
			// -12 gives expression key 12 and leaves the boolean unset. Any value other than 'Y'
			// or 'N', including 0, keeps the defaults.
			if (dllData < 0)// negative expression key
			{
				newTrueFalseExpression.Expression.ReferencedElementKey = dllData * -1;
				return;
			}
			if (dllData == MG_TRUE)
			{
				newTrueFalseExpression.TrueFalse = true;
			}
			else if (dllData == MG_FALSE)
			{
				newTrueFalseExpression.TrueFalse = false;
			}
		}

		/// <summary>
		/// The inverse of ConvertFromDllElement: key 12 becomes -12; otherwise the result is the
		/// code of 'Y' or 'N'.
		/// </summary>
		public static int ConvertToDllElement(TrueFalseExpression trueFalseExpression)
		{
			int value = 0;
			if (trueFalseExpression.IsExpression) // expression key is sent as negative integer
			{
				value = -1 * trueFalseExpression.Expression.ReferencedElementKey;
			}
			else
			{
				value = trueFalseExpression.TrueFalse ? MG_TRUE : MG_FALSE;
			}
			return value;
		}
		internal bool IsDefaultValue()
		{
			return !IsExpression && TrueFalse == DefaultTrueFalse;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			return this.expression.ReferencedElementKey == ((TrueFalseExpression)obj).expression.ReferencedElementKey &&
				   this.trueFalse == ((TrueFalseExpression)obj).trueFalse;
		}

		public override int GetHashCode()
		{
			// Combines the key and the raw boolean: key 5 with true gives (23*37+5)*37+1 = 31673.
			int hash = 23;
			hash = hash * 37 + expression.ReferencedElementKey;
			hash = hash * 37 + (trueFalse ? 1 : 0);

			return hash;
		}

		private void expression_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e is ForwardedPropertyChangedEventArgs && ((ForwardedPropertyChangedEventArgs)e).ForwardedEventArgs.PropertyName.Equals("Description"))
			{// When a referenced element name is changed we do not want the value to be dirty
				return;
			}
			OnPropertyChanged("Expression");
		}
		
		#region ICloneable Members
		public object Clone()
		{
			// The copy gets its own expression reference from the same task, pointing at the same
			// key.
			return new TrueFalseExpression(DefaultTrueFalse, Task) { TrueFalse = TrueFalse, Expression = { ReferencedElementKey = Expression.ReferencedElementKey } };
		}

		#endregion

		public override string ToString()
		{// for ProperyGridDialog
			if (IsExpression)
			{
				// A key with no positive display index resets the value to the default, so calling
				// ToString can change this object.
				var expressionDipslayIndex = Expression.DisplayIndex;
				if (expressionDipslayIndex > 0)
				{
					return expressionDipslayIndex.ToString();
				}
				else // remove dangling reference
				{
					Reset();
				}
			}
			return TrueFalse ? Studio.Properties.Resources.True_s : Studio.Properties.Resources.False_s;
		}

		public static bool TryParse(string value, Task task, out TrueFalseExpression result)
		{
			// Always returns true. Text that is not recognized yields the default value. Requires
			// non-null value and task.
			result = null;
			var trueFalseExpression = new TrueFalseExpression(task);
			
			if (value.Equals(Studio.Properties.Resources.True_s))
			{
				trueFalseExpression.TrueFalse = true;
			}
			else if (value.Equals(Studio.Properties.Resources.False_s))
			{
				trueFalseExpression.TrueFalse = false;
			}
			else // get expression
			{
				int expressionDisplayIndex = 0; 

				// The display index is turned into an element key through the task's expression
				// collection.
				if (int.TryParse(value, out expressionDisplayIndex) && expressionDisplayIndex > 0) // int value
				{
					trueFalseExpression.Expression.ReferencedElementKey = task.ExpressionsCollection.DisplayIdx2Isn(expressionDisplayIndex);
				} 

				// default value
				if (trueFalseExpression.Expression.ReferencedElementKey <= 0)
				{
					trueFalseExpression.Reset();	
				}
			}
			result = trueFalseExpression;
			return true;
		}

		public static bool ValueIsBoolean(string value)
		{
			return Studio.Properties.Resources.True_s.Equals(value) || Studio.Properties.Resources.False_s.Equals(value);
		}

		public TypeConverter GetConverter(IValidationId validationId)
		{// In this model we do not support reference column editing. Data will be sent to the model through Value property in the ExpressionEditorModel.
			return null;
		}
		
		#region TranslatePath of this model

		/// <summary>
		/// NOTE: this function is called with reflection in LinkedObjectExtractor, so it is "virtually referenced"
		/// translate path to the actual value
		/// </summary>
		[TranslatePath]
		public static TranslatePathDelegate TranslatePathDelegate
		{
			get
			{
				return TranslateTrueFalseExpression;
			}
		}

		private static string TranslateTrueFalseExpression(string path, string invokedProperty, object newValue)
		{
			// The path is redirected to TrueFalse for boolean text and to the expression key for
			// anything else.
			if (invokedProperty == "Value")
			{// do not assign it to here.
				if(ValueIsBoolean(newValue as string))
				{
					path = path.Replace("Value", "TrueFalse");
				}
				else
				{
					path = path.Replace("Value", "Expression.ReferencedElementKey");
				}
			}
			return path;
		}
		#endregion
	}
}
