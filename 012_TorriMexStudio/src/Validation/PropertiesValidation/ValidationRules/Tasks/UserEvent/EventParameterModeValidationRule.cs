using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.UserEvent
{
	internal class EventParameterModeValidationRule : FieldModelTypeValidationRule
	{

		public override ValidationResult Validate(object value)
		{
			ValidationResult validationResult = new ValidationResult();
			Utils.MgModel model = new Utils.MgModel();
			model.GetModelReference();

			
			// The model is read from the value; a value that is not a ComplexIsn gives a null
			// Model.
			model.Model = value as Utils.ComplexIsn;
			validationResult = base.Validate(value);

			// Type-specific checks run only when the base model-type check has passed.
			if (model != null && validationResult.IsValid)
			{
				Repositories.Models.Model refModel = null;
				
				refModel= model.GetModelReference().ReferencedElement as TorriMex.Studio.Repositories.Models.Model;

				if (refModel != null)
				{
					// Browser tasks reject DEV-style field models; other tasks reject OLE and
					// modal OLE field models.
					if (((Program.UserEvents.EventParameter)this.DataElement).Task.IsTaskBrowser)
					{
						if (refModel.PropList.ModelType == Property.ModelType.Field && refModel.PropList.FieldStyle == common.FldStyle.DEV)
						{
							validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DotnetStrRcTaskOnly, new object[] { refModel.PropList.ModelType }));
						}
					}
					else if (refModel.PropList.ModelType == Property.ModelType.Field)
					{
						if (refModel.PropList.FieldStyle == common.FldStyle.OLE || refModel.PropList.FieldStyle == common.FldStyle.OLE_MODAL)
						{
							validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.ChkErrNoActivexOle, new object[] { refModel.PropList.ModelType }));
						}
					}
				}

			}
			return validationResult;
		}
	}
}
