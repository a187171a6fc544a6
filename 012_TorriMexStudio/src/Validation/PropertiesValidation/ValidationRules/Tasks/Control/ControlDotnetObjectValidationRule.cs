/*
 * Checks the variable chosen as a control's .NET object. The value is resolved to a task variable,
 * whose defining field must name a .NET class. With a control model set, that class must equal the
 * model's object type; without one, the variable must have the DOTNET attribute, its assembly id
 * must resolve to a name, and if that assembly is already loaded the class must derive from
 * System.Windows.Forms.Control. CheckerValidate also demands that a variable be selected.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using System;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class ControlDotnetObjectValidationRule : ValidationRuleBase
    {
        #region Overrides of ValidationRuleBase

        public override ValidationResult Validate(object value)
        {
            ValidationResult errors = new ValidationResult();
            // A key with Isn 0 or less yields no variable, and the value then passes with no
            // errors.
            MgVar mgVar = GetMgVar(value);
            if (mgVar != null)
            {
                Fld fld = mgVar.DefiningFld();
                if (fld != null)
                {
                    string controlDotnetClassName =  fld.PropList.RealObjectType;

                    if (string.IsNullOrEmpty(controlDotnetClassName))
                    {
                        errors.AddError(new ValidationError(Bridge.StudioDllWrapper.MESSAGE_CODE.DotnetStrMustRefferObj));
                        return errors;
                    }
                    // A model Isn of 0 counts as no model and sends the check to the attribute and
                    // assembly branch.
                    if (DataElement.PropList.Model != null && DataElement.PropList.Model.Model.Isn != 0)
                    {
                        //preserve same validation as in t_object and validate only .Net clients
                        if (!string.Equals((DataElement.PropList.Model.GetModelReference().ReferencedElement as TorriMex.Studio.Repositories.Models.Model).PropList.RealObjectType, controlDotnetClassName))
                            errors.AddError(new ValidationError(Bridge.StudioDllWrapper.MESSAGE_CODE.DotnetStrNotIdenticalObjectType));
                    }
                    else // (dotNetModel == null)
                    {
                        // A non-DOTNET attribute reports FldtabStrBadPic and skips the assembly
                        // checks.
                        if (mgVar.Attr != StorageAttributeType.DOTNET)
                            errors.AddError(new ValidationError(Bridge.StudioDllWrapper.MESSAGE_CODE.FldtabStrBadPic));
                        else
                        {
                            // A null name means the field's AssemblyId does not resolve in the
                            // main component's repository.
                            string assemblyName = ProjectManager.Instance.MainComponent.ComponentsRepository.GetDotnetDllAssemblyName((int)fld.PropList.AssemblyId);
                            if (assemblyName == null)
                            {
                                errors.AddError(new ValidationError(Bridge.StudioDllWrapper.MESSAGE_CODE.DotnetStrMustRefferObj));
                                return errors;
                            }

                            // The type is searched only among assemblies already loaded into the
                            // current application domain; one not loaded yet is not checked.
                            var dotNetAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name.Equals(assemblyName));
                            // GetType returns null for a class absent from the assembly and
                            // IsAssignableFrom gives false for null, so a missing class also
                            // reports DotnetStrMustInheritControl.
                            if (dotNetAssembly != null && !typeof(System.Windows.Forms.Control).IsAssignableFrom(dotNetAssembly.GetType(controlDotnetClassName)))
                            {
                                errors.AddError(new ValidationError(Bridge.StudioDllWrapper.MESSAGE_CODE.DotnetStrMustInheritControl));
                                return errors;
                            }
                        }
                    }
                }
            }
            return errors;
        }

        /// <summary>
        /// Executes a validation as a part of the full project validation check
        /// </summary>
        public override ValidationResult CheckerValidate()
        {
            ValidationResult errors = new ValidationResult();
            // Validate alone accepts an unselected variable; the full project check reports
            // DitdefStrErrVar instead.
            if (GetMgVar(DataElement.PropList.DotnetObject) == null)
                errors.AddError(new ValidationError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefStrErrVar));
            else
                errors.Combine(Validate(DataElement.PropList.DotnetObject));
            return errors;
        }
        #endregion


        /// <summary>
        /// Resolves the stored ReferencedKey through the owning task, so DataElement must be a task
        /// element for the cast to work.
        /// </summary>
        private MgVar GetMgVar(object value)
        {
            ReferencedKey referencedKey = value as ReferencedKey;
            MgVar mgVar = null;
            if (referencedKey.Isn > 0)
            {
                mgVar = (((ITaskElement)DataElement).Task).CreateVariableReference(referencedKey);
            }
            return mgVar;
        }
    }
}
