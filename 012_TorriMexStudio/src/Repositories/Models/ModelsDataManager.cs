/*
 * Registries that link model types, the forms they may be placed on, and the designer control
 * types used to draw them in the form designer. RegisterModel and RegisterDesignerControl fill
 * three collections that every lookup method then reads: a list of designer control data in
 * registration order, a map from model type to its description, and a map from form model type to
 * the model types allowed on it. Static helpers derive a control subtype or designer control type
 * from a prop list's flags. Lookups that share one model type across several designer controls use
 * that subtype to pick one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorriMex.Studio.FormDesignerControls;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program;
using static TorriMex.Studio.Program.Forms.ControlData;
using com.torrimex.controls;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Models
{
    #region ModelsDataManager class

    public class ModelsDataManager
    {
        /// <summary>
        /// The live list is returned, so callers see and can change later registrations.
        /// </summary>
        public List<DesignerControlTypeData> DesignerControlTypeDataList
        {
            get { return designerControlTypeData; }
        }

        public void RegisterModel(ModelType modelType, ModelDescription modelDescription)
        {
            // Dictionary.Add throws ArgumentException if the same model type is registered twice,
            // before the form index is touched.
            modelsData.Add(modelType, modelDescription);

            List<ModelType> modelsAllowedForForm;
            // The model type is also appended to the list for its form model type, creating that
            // list on first use, so the two maps stay consistent.
            modelsAllowesOnForm.TryGetValue(modelDescription.FormModelType, out modelsAllowedForForm);
            if (modelsAllowedForForm == null)
            {
                modelsAllowedForForm = new List<ModelType>();
                modelsAllowesOnForm[modelDescription.FormModelType] = modelsAllowedForForm;
            }
            modelsAllowedForForm.Add(modelType);
        }

        public void RegisterDesignerControl(DesignerControlTypeData designerControlData)
        {
            designerControlTypeData.Add(designerControlData);
        }

        /// <summary>
        /// Scans designer controls in registration order and returns the first one that accepts the
        /// model type, or null.
        /// </summary>
        public DesignerControlTypeData GetDesignerControlTypeDataByModelType(ModelType modelType, ControlSubType controlSubType)
        {
            foreach (DesignerControlTypeData currData in designerControlTypeData)
            {
                if (currData.AllowedModelTypes.Contains(modelType))
                {
                    // Special cases with multiple subtypes
                    switch (modelType)
                    {
                        // Static model types map to more than one designer control, so an entry is
                        // taken only when its derived subtype equals the requested one.
                        case ModelType.CtrlGui0Static:
                        case ModelType.CtrlGui1Static:
                        case ModelType.CtrlTextStatic:
                            if (controlSubType != DesignerControlTypeToControlSubType(currData))
                                continue;
                            break;
                        default:
                            // Frame model types get the same subtype check; all other model types
                            // accept the first matching entry.
                            if (modelType.IsFrame())
                                if (controlSubType != DesignerControlTypeToControlSubType(currData))
                                    continue;
                            break;
                    }

                    return currData;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns None for any model type other than the static and frame types listed.
        /// </summary>
        public static ControlSubType GetControlSubType(MagicPropList propList)
        {
            ControlSubType controlSubType = ControlSubType.None;

            switch (propList.ModelType)
            {
                case ModelType.CtrlGui0Static:
                    controlSubType = GetControlSubTypeForCtrlGui0Static(propList);
                    break;

                case ModelType.CtrlGui1Static:
                case ModelType.CtrlTextStatic:
                    controlSubType = GetControlSubTypeForCtrlGui1Static(propList);
                    break;

                case ModelType.CtrlRcFrame:
                case ModelType.CtrlGui0Frame:
                    controlSubType = GetControlSubTypeForFrame(propList);
                    break;
            }

            return controlSubType;
        }

        static private ControlSubType GetControlSubTypeForCtrlGui0Static(MagicPropList propList)
        {
            ControlSubType controlSubType = ControlSubType.None;

            // Order matters here: a prop list that is both a group and rich text is classified as
            // Group.
            if (propList.IsStaticGroup())
            {
                controlSubType = ControlSubType.Group;
            }
            else if (propList.IsRtfTextAsStatic())
            {
                controlSubType = ControlSubType.RichText;
            }
            else if (propList.IsStaticText())
            {
                controlSubType = ControlSubType.Label;
            }

            return controlSubType;
        }

        static private ControlSubType GetControlSubTypeForCtrlGui1Static(MagicPropList propList)
        {
            ControlSubType controlSubType = ControlSubType.None;

            // Rich text wins over every shape test, and the four shape kinds (round rect, text
            // lines, and the two diagonal lines) all collapse into Shape.
            if (propList.IsRtfTextAsStatic())
            {
                controlSubType = ControlSubType.RichText;
            }
            else if (propList.IsStaticEllipse())
            {
                controlSubType = ControlSubType.Ellipse;
            }
            else if (propList.IsStaticRectangle())
            {
                controlSubType = ControlSubType.Rectangle;
            }
            else if (propList.IsStaticRoundRect() || propList.IsTextStaticLines() || propList.IsNESWLine() || propList.IsNWSELine())
            {
                controlSubType = ControlSubType.Shape;
            }
            else if (propList.IsStaticGroup())
            {
                controlSubType = ControlSubType.Group;
            }
            else if (propList.IsStaticText())
            {
                controlSubType = ControlSubType.Label;
            }
            
            return controlSubType;
        }
        static private ControlSubType GetControlSubTypeForFrame(MagicPropList propList)
        {
            // A non-default FrameType means a subform frame; the default value means a frame set.
            return (propList.FrameType != default(FrameType)) ? ControlSubType.FrameSubform : ControlSubType.FrameSet;
        }

        static public Type GetDesignerControlTypeForButton(MagicPropList propList)
        {
            return GetDesignerControlTypeForButton(propList.ButtonStyle);
        }


        static public Type GetDesignerControlTypeForButton(CtrlButtonTypeGui buttonStyle)
        {
            // Any style other than Image or Link, including Push, yields a push button.
            Type buttonType = typeof(DesignerPushButton);

            switch (buttonStyle)
            {
                case CtrlButtonTypeGui.Push:
                    buttonType = typeof(DesignerPushButton);
                    break;

                case CtrlButtonTypeGui.Image:
                    buttonType = typeof(DesignerImageButton);
                    break;

                case CtrlButtonTypeGui.Link:
                    buttonType = typeof(DesignerLinkLabel);
                    break;

                default:
                    buttonType = typeof(DesignerPushButton);
                    break;
            }

            return buttonType;
        }


        static public Type GetDesignerControlTypeForStaticControl(MagicPropList propList)
        {
            Type controlType;
            // Group is tested before shape, and anything that is neither becomes a label.
            if (propList.IsStaticGroup())
            {
                controlType = typeof(DesignerIOGroup);
            }
            else if (propList.IsStaticShape())
            {
                controlType = typeof(DesignerShape);
            }
            else
            {
                controlType = typeof(DesignerLabel);
            }

            return controlType;
        }

        #region Private methods

        /// <summary>
        /// Maps a registered designer control back to the subtype it represents, so it can be
        /// compared with the subtype derived from a prop list.
        /// </summary>
        private ControlSubType DesignerControlTypeToControlSubType(DesignerControlTypeData designerControlType)
        {
            if (designerControlType.createdControlType == typeof(DesignerGroup))
            {
                return ControlSubType.Group;
            }
            else if (designerControlType.createdControlType == typeof(DesignerLabel))
            {
                return ControlSubType.Label;
            }
            else if (designerControlType.createdControlType == typeof(DesignerRichText))
            {
                return ControlSubType.RichText;
            }
            else if (designerControlType.createdControlType == typeof(DesignerFrame))
            {
                return ControlSubType.FrameSubform;
            }
            else if (designerControlType.createdControlType == typeof(DesignerFrameSet))
            {
                return ControlSubType.FrameSet;
            }
            else if (designerControlType.createdControlType == typeof(DesignerIOGroup))
            {
                // Both DesignerGroup and DesignerIOGroup count as Group.
                return ControlSubType.Group;
            }
            else if (designerControlType.createdControlType == typeof(DesignerShape))
            {
                // DesignerShape serves several subtypes, so they are told apart by the toolbox
                // caption compared with the resource strings; any other caption is a generic
                // Shape.
                if (designerControlType.ToolboxItemText == Properties.Resources.Ellipse_s)
                {
                    return ControlSubType.Ellipse;
                }
                else if (designerControlType.ToolboxItemText == Properties.Resources.Rect_s)
                {
                    return ControlSubType.Rectangle;
                }
                else
                {
                    return ControlSubType.Shape;
                }
            }

            return ControlSubType.None;
        }
        #endregion

        #region New API

        public DesignerControlTypeData GetDesignerControlTypeDataByModelAttr(ModelType formModelType, char modelAttr)
        {
            // The indexer throws KeyNotFoundException when no model has been registered for this
            // form type.
            List<ModelType> allowedModelTypes = modelsAllowesOnForm[formModelType];
            foreach (ModelType currAllowedModelType in allowedModelTypes)
            {
                ModelDescription modeldDescription = modelsData[currAllowedModelType];

                // Returns the first designer control accepting the first allowed model type whose
                // attribute matches, or null if none do.
                if (modeldDescription.ModelAttr == modelAttr)
                {
                    foreach (DesignerControlTypeData currDesignerControlType in designerControlTypeData)
                    {
                        if (currDesignerControlType.AllowedModelTypes.Contains(currAllowedModelType))
                        {
                            return currDesignerControlType;
                        }
                    }
                }
            }

            return null;
        }

        public bool IsModelTypeAllowedOnForm(ModelType modelType, ModelType formModelType)
        {
            // ContainsKey guards the lookup, so an unregistered model type gives false instead of
            // throwing.
            return (modelsData.ContainsKey(modelType) &&
                    modelsData[modelType].FormModelType == formModelType);
        }

        public ModelType GetFormModelType(ModelType modelType)
        {
            // Unlike IsModelTypeAllowedOnForm, this throws for an unregistered model type.
            return modelsData[modelType].FormModelType;
        }

        public List<DesignerControlTypeData> DesignerControlTypeDataAllowedOnForm(ModelType formModelType)
        {
            List<DesignerControlTypeData> allowedOnFormData = new List<DesignerControlTypeData>();

            List<ModelType> modelsAllowedOnForm = modelsAllowesOnForm[formModelType];
            foreach (ModelType currModelType in modelsAllowedOnForm)
            {
                foreach (DesignerControlTypeData currDesignerControlTypeData in designerControlTypeData)
                {
                    // A designer control that accepts several model types allowed on this form is
                    // added once per such type, so the result can hold duplicates.
                    if (currDesignerControlTypeData.AllowedModelTypes.Contains(currModelType))
                    {
                        allowedOnFormData.Add(currDesignerControlTypeData);
                    }
                }
            }

            // Sorted by toolbox caption using string.CompareTo, which is culture-sensitive.
            allowedOnFormData.Sort(delegate (DesignerControlTypeData x, DesignerControlTypeData y)
            {
                return (x.ToolboxItemText.CompareTo(y.ToolboxItemText));
            });

            return allowedOnFormData;
        }

        /// <summary>
        /// only allowed ModelType will be returned
        /// </summary>
        /// <param name="designerControlTypeData"></param>
        /// <param name="formModelType"></param>
        /// <returns></returns>
        public ModelType GetSupportedModelType(DesignerControlTypeData designerControlTypeData, ModelType formModelType)
        {
            // Returns the first of the control's model types, in its own order, that is registered
            // for this form.
            foreach (ModelType currModelType in designerControlTypeData.AllowedModelTypes)
            {
                if (IsModelTypeAllowedOnForm(currModelType, formModelType))
                {
                    return currModelType;
                }
            }

            return ModelType.TypeNone;
        }

        public Type GetControlBaseType(Type type)
        {
            foreach (DesignerControlTypeData currDesignerControlTypeData in designerControlTypeData)
            {
                if (currDesignerControlTypeData.CreatedControlType == type)
                {
                    return currDesignerControlTypeData.BaseControlType;
                }
            }
            // When no registered control creates the given type, MgTabPage maps to TabPage and any
            // other type is returned unchanged.
            if (type == typeof(MgTabPage))
                return typeof(TabPage);
            return type;
        }

        #endregion
        /// <summary>
        /// Kept in registration order, which decides the winner in every first-match lookup above.
        /// </summary>
        private List<DesignerControlTypeData> designerControlTypeData = new List<DesignerControlTypeData>();

        private Dictionary<ModelType, ModelDescription> modelsData = new Dictionary<ModelType, ModelDescription>();
        /// <summary>
        /// Keyed by form model type; each list holds the model types registered with that form, in
        /// registration order.
        /// </summary>
        private Dictionary<ModelType, List<ModelType>> modelsAllowesOnForm = new Dictionary<ModelType, List<ModelType>>();
    }

    #endregion
}
