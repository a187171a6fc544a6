/*
 * Holds one parameter of a user event as an editable table row: name, model reference, storage
 * attribute, picture and comment, converted to and from the native EVENT_PARAMETER_ITEM. Choosing
 * a model drives the rest of the row. The model reference's ValueChangedEvent runs SetAttribute,
 * which derives the attribute and then the picture from the model's properties. It then runs
 * SetName, which copies the model's name into an empty Name. Setting Attribute by hand also
 * re-derives the picture, so Picture is overwritten on every attribute change; the Attribute combo
 * box binds to StorageAttributeOptions, which widens a fixed basic list by task kind and current
 * value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using com.torrimex.util;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.UserEvent;


namespace TorriMex.Studio.Program.UserEvents
{
	public class EventParameter : TaskTableDataElementBase<EVENT_PARAMETER_ITEM>, IComment, IItemName
	{

#region Members
		private string name;
		private string comment;
		private string picture = string.Empty;
		public StorageAttributeType attr;
		/// <summary>
		/// Filled once by the static constructor with nine attributes offered to every parameter;
		/// StorageAttributeOptions copies it and adds the conditional ones.
		/// </summary>
		private static StorageAttributeType[] basicOptions;
		#endregion //Members


		ComponentElementReference model { get; set; }

		public EventParameter(Task task)
			: base(task)
		{			
			// Created once per parameter and kept for its lifetime; the handler subscribed here is
			// what ties model selection to attribute, picture and name.
			model = new ComponentElementReference(MagicObjects.Model);
			model.ValueChangedEvent += model_ValueChangedEvent;
		}

		#region Properties exposed to UI
		[PropertyUsedInHashCode]
		[ColumnProperties]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (!(string.Equals(name, value)))
				{
					name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(zoomType = ZoomType.SelectAllModels, ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory))]
		[ZoomableColumnWithDescriptionFactory(ShowDescription = true, MaxDescriptionLength = 30)]
		public ComponentElementReference Model
		{
			get { return model; }
		}
		
		[PropertyUsedInHashCode]
		[ColumnProperties(ControlType = ControlTypes.ComboBox, ItemsSourceBindingPath = "Data.StorageAttributeOptions")]
		public StorageAttributeType Attribute
		{
			get
			{
				return attr;
			}
			set
			{
				if (attr != value)
				{
					attr = value;                    
                    OnPropertyChanged("Attribute");
					// Runs only when the value really changes, after the Attribute notification,
					// so assigning the same attribute leaves Picture as it is.
					SetPicture();
				}
			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(zoomType = ZoomType.ModifyPicture)]
		public string Picture
		{
			get
			{
				return picture;
			}
			set
			{
				if (!(string.Equals(picture, value)))
				{
					picture = value;
					OnPropertyChanged("Picture");
				}
			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(LayoutWeight = 3.0, ValueConverterType = typeof(RemoveNewLineCharactersConverter))]
		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				if (!(string.Equals(comment, value)))
				{
					comment = value;
					OnPropertyChanged("Comment");
				}
			}
		}

		#endregion //Properties exposed to UI

		public Model ModelObject
		{
			get
			{
				// Null when the reference points at nothing or at an element that is not a Model;
				// the callers below check HasReferencedElement first or test for null.
				return Model.ReferencedElement as Model;
			}
		}

		public ObservableCollection<ChoiceOption> StorageAttributeOptions
		{
			get
			{
				// Builds a new list on each read, so the options follow the current Attribute and
				// task kind. Example: a non-browser task with attribute alpha gets the nine basic
				// options plus html, ten in all; a browser task whose attribute is html gets nine
				// plus blob_vector, long_varchar and html, twelve in all.
				List<StorageAttributeType> resList = new List<StorageAttributeType>();
				resList.AddRange(basicOptions);
				// A value outside the task kind's set is still listed when it is the current one,
				// so an existing parameter keeps a selectable value in the combo box.
				if (Attribute == StorageAttributeType.blob_vector || Task.IsTaskBrowser)
				{
					resList.Add(StorageAttributeType.blob_vector);
				}
				if (Attribute == StorageAttributeType.long_varchar || Task.IsTaskBrowser)
				{
					resList.Add(StorageAttributeType.long_varchar);
				}
				if (Attribute == StorageAttributeType.html || !Task.IsTaskBrowser)
				{
					resList.Add(StorageAttributeType.html);
				}

				return ChoiceFactory.GetChoiceOptions(typeof(StorageAttributeType), resList.ToArray(), false);
			}
		}

		#region implementation of IComparableElement
		public override int Isn { get; set; }
		public override int HeaderIsn { get; set; }
		#endregion //implementation of IComparableElement

		#region Convert to/from dll
		protected override void ConvertFromDllElement(EVENT_PARAMETER_ITEM dllElement)
		{
			// Writes the backing fields directly, so loading raises no PropertyChanged and does
			// not run SetPicture.
			Isn = dllElement.isn;
			name = StringUtils.GetUnicodeString(new string(dllElement.name));
			comment = MarshalObject.UnmarshalAndFreeUnicode(dllElement.comment);
			attr = (StorageAttributeType)dllElement.attr;
			picture = StringUtils.GetUnicodeString(new string(dllElement.picture));
			model.ConvertFromDllElement(dllElement.model);

		}

		protected override void ConvertToDllElement(EVENT_PARAMETER_ITEM dllElement)
		{
			dllElement.isn = Isn;			
			// Allocates a new unmanaged Unicode copy of the comment; releasing it is left outside
			// this method.
			dllElement.comment = Marshal.StringToCoTaskMemUni(comment);
			dllElement.attr = (char)attr;
			// Copies characters into the fixed native buffer from index 0; a picture longer than
			// that buffer makes CopyTo throw, and the same holds for name below.
			picture.CopyTo(0, dllElement.picture, 0, picture.Length);
			model.ConvertToDllElement(ref dllElement.model);
			name.CopyTo(0, dllElement.name, 0, name.Length);
		}
		#endregion //Convert to/from dll
		static EventParameter()
		{
			basicOptions = new StorageAttributeType[]{
				StorageAttributeType.alpha
				,StorageAttributeType.numeric_numeric
				,StorageAttributeType.logical
				,StorageAttributeType.date_time
				,StorageAttributeType.blob
				,StorageAttributeType.unicode
				,StorageAttributeType.parentId
				,StorageAttributeType.longint8
				,StorageAttributeType.blob_text
			};			
		}

		protected override TypeConverter GetTypeConverterForDataProperty(DataValidationId validationId)
		{			
			TypeConverter converter;

			// Compares against the Model property's name taken from the lambda, so only the Model
			// column gets the model display converter; every other property falls back to the base
			// converter.
			if (validationId.Name == Common.Utils.LambdaExpressionsUtils.GetPropertyName(x => ((EventParameter)x).Model))
			{
				converter = new Property.PropertiesViewModels.DisplayConverters.ModelConverter();
			}
			else
			{
				converter = base.GetTypeConverterForDataProperty(validationId);
			}

			return converter;
		}

		//Checks if model type is allowed
		public bool IsValidModel(int displayIndex)
		{
			// Resolves the model at the given display index and accepts it only when it is a Model
			// of class PROGRAM; an index that resolves to nothing or to another element type
			// returns false.
			MgModel mgModel = new MgModel(displayIndex);
			Model model = mgModel.GetModelReference().ReferencedElement as Model;
			return model != null && model.Class == ModelClass.PROGRAM;
		}

		private void SetDefaultPicture()
		{
			switch (Attribute)
			{
				// Example: choosing numeric with no model sets Picture to "5"; date_time gives
				// "##/##/####" when the environment puts the year last, otherwise "####/##/##";
				// any attribute not listed clears Picture.
				case StorageAttributeType.numeric_numeric:
					Picture = "5";
					break;
				case StorageAttributeType.date_time:
					if (StudioEnvironment.EnvironmentItem.DateYearLast)
					{
						Picture = "##/##/####";
					}
					else
					{
						Picture = "####/##/##";
					}
					break;
				case StorageAttributeType.Time:
					Picture = "HH:MM:SS";
					break;
				default:
					Picture = string.Empty;
					break;
			}
		}

		void SetPicture()
		{
			// For non-database parameters, picture is determined according to attribute.
			if (!Model.HasReferencedElement)
			{
				SetDefaultPicture();
				return;
			}

			// With a model, its picture is copied only when the model defines one; otherwise
			// Picture keeps its current value.
			if (ModelObject.PropList.IsPropertyExistsInModel(PropType.Picture))
			{
				Picture = ModelObject.PropList.Picture;
			}
		}

		private StorageAttributeType GetAttributeFromModel()
		{
			StorageAttributeType attributeType;

			// A model without an Attribute property yields alpha. A blob attribute is refined by
			// the field style: for example, blob with style Html becomes html and with style RTF
			// becomes UTF8, while any unlisted style leaves it as blob.
			if (ModelObject.PropList.IsPropertyExistsInModel(PropType.Attribute))
			{
				attributeType = ModelObject.PropList.Attribute;

				if (StorageAttributeType.blob == attributeType)
				{
					switch (ModelObject.PropList.FieldStyle)
					{
						case FldStyle.Text:
							attributeType = StorageAttributeType.long_varchar;
							break;
						case FldStyle.Html:
							attributeType = StorageAttributeType.html;
							break;
						case FldStyle.Blob:
							attributeType = StorageAttributeType.blob_vector;
							break;
						case FldStyle.RTF:
							attributeType = StorageAttributeType.UTF8;
							break;
						default:
							break;
					}
				}
			}
			else
			{
				attributeType = StorageAttributeType.alpha;
			}

			return attributeType;
		}

		/// <summary>
		/// Clearing the model resets the attribute to alpha. The trailing SetPicture is needed
		/// because the Attribute setter refreshes the picture only on a change, and a new model
		/// with the same attribute would otherwise keep the old picture.
		/// </summary>
		private void SetAttribute()
		{
			if (!Model.HasReferencedElement)
			{
				Attribute = StorageAttributeType.alpha;
			}
			else
			{
				Attribute = GetAttributeFromModel();
			}

            // User defined parameter attribute should be set according to the selected model
            // before the Picture should be set.
            SetPicture();
		}

		void SetName()
		{
			// Fills the name only while it is empty, so a name the user typed survives changing
			// the model.
			if (ModelObject != null && Name.Equals(string.Empty))
			{
				Name = ModelObject.Name;
			}
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new EventParameterValidationRulesSet(this);
		}

		void model_ValueChangedEvent(object sender, ValueChangedEventArgs e)
		{
			// Attribute, and with it the picture, is derived before the name; both steps read
			// ModelObject, which the reference now points at.
			SetAttribute();
			SetName();
		}
	}
}
