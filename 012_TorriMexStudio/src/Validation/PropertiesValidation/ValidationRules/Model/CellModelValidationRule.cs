/*
 * Checks the cell model of vector data. A model may not use itself as its cell model, and a
 * BLOB-vector data-view variable may not take a .NET cell model. The checker path reads the cell
 * model from a data-view variable's field, reports a BLOB vector that has none, and otherwise runs
 * Validate on the model.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using System;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Model
{
    class CellModelValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            ValidationResult result = new ValidationResult();

            // A null value passes with no errors.
            if (value != null)
            {
                MgModel mgModel = (MgModel)value;

                if (DataElement.PropertiesViewModel.IsModel == true)
                {
                    // The Isn must be positive, so an unset reference of 0 never matches; both the
                    // Isn and the ComponentGlobalIsn must equal the edited model's for it to count
                    // as itself.
                    if ((mgModel.Model.Isn > 0) && (mgModel.Model.Isn == ((TorriMex.Studio.Repositories.Models.Model)DataElement).Isn) &&
                         (mgModel.Model.ComponentGlobalIsn == ((TorriMex.Studio.Repositories.Models.Model)DataElement).ComponentGlobalIsn))
                    {
                        result.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.ConfirmStrRecursiveModel);
                    }
                }

                if ((DataElement is DataViewVariableOperation) &&
                    (((DataViewVariableOperation)DataElement).Variable.Fld.Attr == com.torrimex.util.StorageAttributeType.BLOB_VECTOR) &&
                    (ProjectManager.Instance.MainComponent.ModelsRepository.GetByIsn(mgModel.Model.Isn).PropList.Attribute == com.torrimex.util.StorageAttributeType.DOTNET))
                {
                    result.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.DotnetStrErrDotnetCellModelNotAllowed);
                }
            }

            return result;
        }


        public override ValidationResult CheckerValidate()
        {
            ValidationResult result = new ValidationResult();

            TorriMex.Studio.Repositories.Models.Model model = null;
            // Elements other than data-view variable operations yield an empty result.
            if (this.DataElement is DataViewVariableOperation)
            {
                model = ((DataViewVariableOperation)this.DataElement).Variable.Fld.GetCellModel();
                if (model == null)
                {
                    // A missing cell model is an error only for BLOB vectors.
                    if (((DataViewVariableOperation)this.DataElement).Variable.Fld.Attr == com.torrimex.util.StorageAttributeType.BLOB_VECTOR)
                    {
                        result.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.VecErrNoCellModel);
                    }
                }
                else
                {
                    result.Combine(Validate(model));
                }
            }

            return result;
        }
    }
}
