/*
 * Validates the XML source variable of a data view header. Variables may come from the data view
 * or from logic and must be BLOBs. The checker rule reports an error when an XML source has no
 * variable, no name expression and no database name. It also checks the variable's attribute and
 * then runs the base variable validation.
 */
using System.Collections.Generic;

using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    class DataViewHeaderXmlSrcVariableValidationRule : VariableValidationRule
    {
        protected override VariableScope VariablesScope
        {
            get
            {
                return VariableScope.DataViewAndLogic;
            }
        }

        protected override List<StorageAttributeType> AllowedStorageAttributeTypes()
        {
            return new List<StorageAttributeType>() { StorageAttributeType.BLOB };
        }

        /// <summary>
        /// Returns an empty result when the header has no DbTab or its source is not a data source
        /// definition.
        /// </summary>
        public override ValidationResult CheckerValidate()
        {
            ValidationResult valRes = new ValidationResult();
            DbTab dataSource = ((DataViewHeader)DataElement).DbTab;
            if (dataSource != null)
            {
                DataSourceDefinition dataSourceDefinition = ((DataViewHeader)DataElement).DbhSource.ReferencedElement as DataSourceDefinition;
                // A header whose source reference does not resolve to a data source definition
                // passes without errors.
                if (dataSourceDefinition == null)
                    return valRes;
                
                //Check if XML variable is not empty
                if (dataSource.XsdVar.IsKeyEmpty && dataSourceDefinition.IsXmlSource && !((DataViewHeader)DataElement).NameExp.HasReferencedElement && string.IsNullOrEmpty(dataSourceDefinition.DBName))
                {
                    // The error is raised only when all four conditions hold: no XML variable, an
                    // XML source, no name expression and an empty or null database name.
                    valRes.AddError(StudioDllWrapper.MESSAGE_CODE.DbtabStrErrNoBlobNoExp);
                }

                // a check on the type of XML File variable
                if (dataSource.XsdVar.HasReferencedElement && dataSourceDefinition.IsXmlSource)
                {
                    // The variable is rebuilt from its literal, and its attribute is read from the
                    // result.
                    MgVar mgVar = task.GenerateMgVarFromLiteral(dataSource.XsdVar.Literal);
                    // Any attribute other than BLOB reports the BLOB-type error.
                    if (mgVar.Attr != StorageAttributeType.BLOB || mgVar.Attr == StorageAttributeType.BLOB_VECTOR)
                    {
                        valRes.AddError(StudioDllWrapper.MESSAGE_CODE.DbtabStrErrBlob);
                    }
                    //Get basic validation for this variable
                    valRes.Combine(Validate(dataSource.XsdVar.ReferencedElementKey));

                }
            }
            return valRes;
        }
    }
}
