using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    /// <summary>
    /// check validity of Datasource property at data view header
    /// </summary>
    class DataViewHeaderDataSrcNumValidationRule : DataViewHeaderCheckDataBaseValidationRuleBase
    {
        /// <summary>
        /// Shared by CheckerValidate and the private checks it calls, so each CheckerValidate run
        /// starts it afresh before any check adds to it.
        /// </summary>
        ValidationResult validationResult;

        /// <summary>
        /// Validates a data source reference given as a ComplexIsn; an Isn of zero or below means
        /// no source is chosen and yields no errors.
        /// </summary>
        public override ValidationResult Validate(object value)
        {
            ValidationResult valRes = new ValidationResult();
            int datasrcIsn = ((ComplexIsn)value).Isn;
            if (datasrcIsn > 0)
            {
                ComponentElementReference componentElementReference = new ComponentElementReference((ComplexIsn)value);
                // The cast is a hard cast, so the referenced element must be a
                // DataSourceDefinition or null; the checks below skip null definitions.
                DataSourceDefinition datasrcDefinition = (DataSourceDefinition)componentElementReference.ReferencedElement;
                if (IsLink)
                {
                    if (IsInnerJoin || IsOuterJoin)
                    {
                        // A join needs a main source to join to, so a link join without one
                        // reports the main file error instead of the database check.
                        if (!DoesMainSourceExist && datasrcDefinition != null)//#Klocwork Fix 6
                        {
                            valRes.AddError(StudioDllWrapper.MESSAGE_CODE.CODE_APGPRG_STR_MAINFILE);
                        }
                        else if (datasrcDefinition != null && (MainSourceDataBase != datasrcDefinition.Database || datasrcDefinition.IsXmlSource))
                        {
                            valRes.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrJoinSameDb);
                        }
                    }
                }
                else
                {
                    // Only a main source in a Browser task is checked here; links are handled
                    // above.
                    if (IsMainSource && Task.IsTaskBrowser && datasrcDefinition != null && datasrcDefinition.IsXmlSource)
                    {
                        valRes.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrErrNoXmlInBrowser);
                    }
                }
            }
            return valRes;
        }

        /// <summary>
        /// Runs the full check for the header, then adds the Validate result for its current
        /// DataSrcNum, so some errors may appear twice.
        /// </summary>
        public override ValidationResult CheckerValidate()
        {
            validationResult = new ValidationResult();
            //Validate against empty data source (one of these scenario's is relevant - the data view source
            //was defined, but the table definition was removed (the table that is its source)). Although we can't see this at the moment,
            // we have an error for this. The next lines fix it.
            if (DBDefinition == null && IsDeclare)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrTable);
            }

            //validate main source (It is also the declare)
            //Validate against duplicate main source
            if (IsMainSource || IsDeclare)
            {
                CheckDataViewSource();
            }
            else if (IsLink)
            {
                CheckOperationLink();
            }
            
            validationResult.Combine(Validate(((DataViewHeader)DataElement).PropList.DataSrcNum));

            return validationResult;
        }

     

        //validations for the main source
        private void CheckDataViewSource()
        {
            // Every check below dereferences MainSourceDefinition, so nothing runs when the main
            // source is missing.
            if (DoesMainSourceExist)
            {
                //Validate against XML main source in a Browser task (Iris #106402)
                if (Task.IsTaskBrowser && MainSourceDefinition.IsXmlSource)//if it is null then there is already an error
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrErrNoXmlInBrowser);
                }
                //Validate Task.linkCollection.Count to at least 1 - A task with at least one link just should have at least one non-link data view headers
                //that define the task's main source            
                if (Task.linkCollection.Items.Count > 0)
                {
                    CheckTaskSqlJoin();
                }
                else
                {
                    if (IsDeclare)
                    {
                        // A declare may not name the main source's table or a table already opened
                        // by a link.
                        if (MainSourceDefinition.Isn == DBDefinition.Isn || DoesTableExistsInLink(DBDefinition.Isn))
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrDecltblAlreadyUsed);
                        }
                    }
                }
            }
        }

        //Iris: 258119 - validations on tasks with at least one link
        private void CheckTaskSqlJoin()
        {
            //task view main source can't be VIEW declared
            bool foundLinkWithSql = false;
            bool foundRelationalLinkWithSql = false;
            foreach (Link link in Task.linkCollection)
            {
                if (link.Mode == com.torrimex.util.LnkMode.LinkSql ||
                    (link.Mode == com.torrimex.util.LnkMode.LnkParent && link.dbh.HasReferencedElement)) //present also relational link with sql specific
                {
                    foundLinkWithSql = true;
                    // Only true LinkSql links count as relational SQL links; parent links set only
                    // the first flag.
                    foundRelationalLinkWithSql |= link.Mode == com.torrimex.util.LnkMode.LinkSql;
                }
            }
            if (foundLinkWithSql)//Iris: 124051 - when link is sql spesific or
            {
                // The non-short-circuit & evaluates both sides; it is true only when the main
                // table is ISAM and a LinkSql link exists.
                if (MainFMInfo.IsIsamTable & foundRelationalLinkWithSql)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.TskhdrStrErrJoinSql);
                }
                else if (MainSourceDefinition.PropList.DatasourceResident != com.torrimex.util.Resident.OnServer)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.TskhdrStrErrJoinResident);
                }
            }
        }


        //validation in task (with at least one link), for operation link
        private void CheckOperationLink()
        {
            // Without a link source, DBDefinition cannot be used below, so the method stops after
            // the table error.
            if (!DoesLinkSourceExist)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrTable);
                return;
            }
            if (DoesMainSourceExist)
            {
                if (IsInnerJoin || IsOuterJoin)
                {
                    // Joins are not allowed when either side is an XML source.
                    if (DBDefinition.IsXmlSource || MainSourceDefinition.IsXmlSource)
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrNoJoinForXml);
                    }
                }
            }

            //Xml can't be in browser task
            if (DBDefinition.IsXmlSource && Task.IsTaskBrowser)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrErrNoXmlInBrowser);
            }

            //join with in a task with links defined
            if (IsInnerJoin || IsOuterJoin)
                CheckTaskLinkJoin();
        }

        //validation in task (with at least one link), for operation link with join
        private void CheckTaskLinkJoin()
        {
            // Join checks need both the link definition and the main source.
            if (DBDefinition != null && DoesMainSourceExist)//#Klocwork Fix 11
            {
                //Iris: 258368 - validate Join only from same Database
                if (DBDefinition.Database != MainSourceDefinition.Database)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrJoinSameDb);
                }

                //Iris: 258519 - Join not supported from DV to table on OnClient
                if (DBDefinition.PropList.DatasourceResident != com.torrimex.util.Resident.OnServer)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.TskhdrStrErrJoinResident);
                }
            }
        }

        /// <summary>
        /// Checks if the datasource repeats in one of the links of the task
        /// </summary>
        /// <param name="Isn"></param>
        /// <returns></returns>
        private bool DoesTableExistsInLink(int Isn)
        {
            foreach (Link link in Task.linkCollection)
                if (link.dbh.ReferencedElementKey.Isn == Isn)
                    return true;
            return false;
        }
    }
}
