/*
 * Checks that the form an I/O device refers to has a type the device's media type accepts. Form
 * and printer media accept the two form types listed. Any other media type yields an empty list,
 * so every referenced form is rejected and the message shows the empty-list placeholder. A key
 * whose Isn is zero or less is not resolved and passes. CheckerValidate re-runs Validate on the
 * property's stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation
{
	class IODeviceFormValidationRule : ValidationRuleBase
	{
		
		public List<ModelType> AllowedFormTypes
		{
			get
			{
                var formTypes = new List<ModelType>();
				var ioDevice = (IODevice)this.DataElement;
				if (ioDevice.MediaType == com.torrimex.util.MediaType.FORM || ioDevice.MediaType == com.torrimex.util.MediaType.PRINTER)
				{
					formTypes.Add(ModelType.FormGui1);
					formTypes.Add(ModelType.FormText);
				}
				return formTypes;
			}
		}

		public override ValidationResult Validate(object value)
		{
			ValidationResult validationResult = new ValidationResult();

			if (((ReferencedKey)value).Isn > 0)
			{
                // The key is resolved through the task's form reference, and the referenced
                // element must be a FormData, or the cast fails.
                var iDevice = (FormData)DataElement.PropertiesViewModel.Task.CreateIOFormReference((ReferencedKey)value).ReferencedElement;
                if (!AllowedFormTypes.Contains(iDevice.InterfaceType))
				{
					validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorSupportedType, GetTypesString(AllowedFormTypes)));
				}
			}

			return validationResult;
		}

		public override ValidationResult CheckerValidate()
		{
			return Validate(DataElement.PropList.GetPropertyValue(PropType));
		}
	}
}
