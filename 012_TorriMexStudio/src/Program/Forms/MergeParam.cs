/*
 * Represents one merge parameter row of a form, which pairs a tag name with a value source and a
 * picture format. The name can come from literal text or from an expression, and the value from a
 * variable or from an expression, each with its own format expression. The four references are
 * created per task and subscribed in the constructor; any change to them raises a notification and
 * recomputes Format. ConvertFromDllElement and ConvertToDllElement copy the fields to and from the
 * native MERGE_PARAM_ITEM structure.
 */
using System;
using System.Runtime.InteropServices;
using TorriMex.Common.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form;
using com.torrimex.util;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Program.Forms
{
	public class MergeParam : TableDataElementBase<StudioDllWrapper.MERGE_PARAM_ITEM>
	{
		#region Fields

		/// <summary>
		/// Stoe the merge data DisplayName, as this value is not set in the c++ dll 
		/// ,the value is stored in this 
		/// </summary>
		string displayName;

		/// <summary>
		/// Starts as an empty string so that the Equals call in the Format setter works on first
		/// assignment.
		/// </summary>
		private string format = "";

		#endregion
		#region Constructors

		public MergeParam( Task task, int formIsn )
		{
			Task = task;
			FormIsn = formIsn;

			NameExpression = task.CreateExpressionReference();
			VariableExpression = task.CreateExpressionReference();
			FormatExpression = task.CreateExpressionReference();

			Variable = task.CreateVariableReference();

			// Each of the four references feeds FieldValueChanged, so changing any one of them
			// resets Format through SetPicture.
			Variable.ValueChangedEvent += FieldValueChanged;
			NameExpression.ValueChangedEvent += FieldValueChanged;
			VariableExpression.ValueChangedEvent += FieldValueChanged;
			FormatExpression.ValueChangedEvent += FieldValueChanged;

		}

		#endregion ctor

		#region Properties

		public Task Task { get; private set; }

		public int FormIsn
		{
			get;
			private set;
		}

		[PropertyUsedInHashCode]
		public string Name { get; set; }

		[ColumnProperties( HeaderResourceKey = "TagName_s", zoomType = ZoomType.SelectNewTags, IsVisible = true )]
		public string DisplayName
		{
			get
			{
				// With a name expression, the expression's description is turned into a variable.
				// The variable's description is shown when its key is set; otherwise the raw
				// expression description is shown. Without an expression, the literal Name is
				// shown.
				if (NameExpression.HasReferencedElement)
				{
					 MgVar mgvar = this.Task.GenerateMgVarFromLiteral( ( ( Expression ) NameExpression.ReferencedElement ).Description );
					 if (!mgvar.IsKeyEmpty)
					 {
						 return mgvar.Description;
					 }
					 return ( ( Expression ) NameExpression.ReferencedElement ).Description;
				}

				return Name;
			}
			set
			{
				// The assigned text always goes to the private field, but it reaches Name only
				// when no name expression is referenced. When one is referenced, Name is cleared.
				if (displayName != value)
				{
					displayName = value;
					if (!NameExpression.HasReferencedElement)
					{
						this.Name = displayName;
					}
					else
					{
						this.Name = string.Empty;
					}
					OnPropertyChanged( "DisplayName" );
				}
			}
		}

		[ColumnProperties( HeaderResourceKey = "NameExp_s", zoomType = ZoomType.SelectExpression, ColumnFactoryType = typeof( ElementReferenceZoomableColumnFactory ), IsVisible = true )]
		[PropertyUsedInHashCode]
		public DataElementReference NameExpression { get; private set; }

		[ColumnProperties( HeaderResourceKey = "Var_s", zoomType = ZoomType.SelectVariable, IsVisible = true )]
		[PropertyUsedInHashCode]
		public MgVar Variable { get; private set; }

		[ColumnProperties( HeaderResourceKey = "Exp_s", zoomType = ZoomType.SelectExpression, ColumnFactoryType = typeof( ElementReferenceZoomableColumnFactory ), IsVisible = true )]
		[PropertyUsedInHashCode]
		public DataElementReference VariableExpression { get; private set; }

		[ColumnProperties( HeaderResourceKey = "Name_s", IsVisible = true, ControlType = ControlTypes.TextBlock )]
		public string VariableName
		{
			get
			{
				// If the value expression's description resolves to a variable with a key, the
				// row's own Variable description is shown, not the resolved one. If it does not
				// resolve, the expression description is shown.
				if (VariableExpression.HasReferencedElement )
				{
					MgVar mgVar = Task.GenerateMgVarFromLiteral( ( ( Expression ) VariableExpression.ReferencedElement ).Description );
					if( mgVar.IsKeyEmpty )
					{
						return ( ( Expression ) VariableExpression.ReferencedElement ).Description;
					}
                    return Variable.Description;
				}
                else
                {
                    return Variable.Description;
                }
			}
		}

		[ColumnProperties( HeaderResourceKey = "Picture_s", zoomType = ZoomType.ModifyPicture, IsVisible = true )]
		[PropertyUsedInHashCode]
		public string Format
		{
			get { return format; }
			set
			{
				// A change notification is raised only when the value really differs.
				if( !format.Equals( value ) )
				{
					format = value;
					OnPropertyChanged( "Format" );
				}
			}
		}

		[ColumnProperties( HeaderResourceKey = "Exp_s",
            IsVisible = true,
            zoomType = ZoomType.SelectExpression, 
            ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory))]
		[PropertyUsedInHashCode]
		public DataElementReference FormatExpression { get; private set; }

		#endregion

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

		#region Protected methods

		protected override void ConvertFromDllElement( StudioDllWrapper.MERGE_PARAM_ITEM dllElement )
		{
			Isn = dllElement.isn;
            // The native name string is read and its unmanaged memory released in one call, so
            // each native item can be converted this way only once.
            Name = MarshalObject.UnmarshalAndFreeUnicode(dllElement.name);

			NameExpression.ReferencedElementKey = dllElement.ixpName;

			Variable.ConvertFromDllElement( dllElement.Var );

			VariableExpression.ReferencedElementKey = dllElement.ixpValue;
            FormatExpression.ReferencedElementKey = dllElement.ixpformat;
            Format = MarshalObject.UnmarshalAndFreeUnicode(dllElement.format);
		}

		protected override void ConvertToDllElement( StudioDllWrapper.MERGE_PARAM_ITEM dllElement )
		{
			dllElement.isn = Isn;
			// Both strings are allocated with the COM task allocator and the pointers are stored
			// in the native structure; this method does not free them.
			dllElement.name = Marshal.StringToCoTaskMemUni(Name);
			dllElement.ixpName = NameExpression.ReferencedElementKey;

			Variable.ConvertToDllElement( ref dllElement.Var );

			dllElement.ixpValue = VariableExpression.ReferencedElementKey;
			dllElement.ixpformat = FormatExpression.ReferencedElementKey;
			dllElement.format = Marshal.StringToCoTaskMemUni( Format );

		}

		private void FieldValueChanged( object oldValue, object newValue )
		{
			this.OnPropertyChanged("");
			// Format is recomputed after every reference change, which replaces any picture the
			// user typed.
			SetPicture();
        }

		#endregion

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new MergeValidationRulesSet( this );
		}

		/// <summary>
		/// Clears Format, then derives it. When a variable is set and there is no value expression,
		/// the variable field's picture is used, or nothing for BLOB fields. When a variable is set
		/// together with a value expression, Format stays empty. With no variable, a default
		/// picture is taken from the value expression's attribute type. With neither, Format stays
		/// empty.
		/// </summary>
		private void SetPicture()
        {
            this.Format = string.Empty;
			if( !Variable.IsKeyEmpty ) // The variable key is not empty
			{
				Fld variableFld = Variable.DefiningFld();
				if( VariableExpression.ReferencedElementKey == 0 ) // the displayed value is the variable description and not the expression description
				{
					if (variableFld.Attr == StorageAttributeType.BLOB)
					{
						this.Format = string.Empty;
					}
					else
					{
						this.Format = variableFld.Picture;
					}
				}
			}
			else
			{
				if( VariableExpression.ReferencedElementKey != 0 ) // The merge param is dependent on the expression
				{
					// The native attribute query takes the display index, so the expression's Isn
					// is converted first.
					int expIdx = Task.ExpressionsCollection.Isn2DisplayIdx( VariableExpression.ReferencedElementKey );
					IntPtr pMetaData;
                    char attrType = StudioDllWrapper.Instance.Validation.ExpAttr( Task.ExpressionsCollection.Handle, expIdx, out pMetaData );
					// A '*' result is replaced by 'A' before the cast to StorageAttributeType.
					if( attrType == '*' )
					{
						attrType = 'A';
					}

					StorageAttributeType type = ( StorageAttributeType ) attrType;
					switch( type )
					{
						case StorageAttributeType.ALPHA:
						case StorageAttributeType.UNICODE:
							this.Format = "30";
							break;
						case StorageAttributeType.NUMERIC:
							this.Format = "4";
							break;
						case StorageAttributeType.BOOLEAN:
							this.Format = "5";
							break;
						case StorageAttributeType.DATE:
							// Date pictures follow the environment's year-last setting:
							// "##/##/####" when it is set, and "####/##/##" when it is not.
							if( StudioEnvironment.EnvironmentItem.DateYearLast )
							{
								this.Format = "##/##/####";
							}
							else
							{
								this.Format = "####/##/##";
							}
							break;
						case StorageAttributeType.TIME:
							this.Format = "HH:MM:SS";
							break;
						// Other attribute types leave Format empty.
						default:
							break;
					}
				}
			}
		}

    }
}
