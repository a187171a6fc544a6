using System;
using TorriMex.Studio.Project;
using System.ComponentModel;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Validation;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Repositories.Models
{
    class ModelsRepository : Repository<Model>
    {
        #region Ctor

        public ModelsRepository(ComponentBase componentBase, bool onlyExposedItems)
            : base(DllObjectType.Models, componentBase, onlyExposedItems)
        {
            // A repository that holds only exposed items skips the binding update; Save and
            // ReloadDocData run it again later.
            if (!onlyExposedItems)
            {
                UpdateBindingTargets();
            }
        }
        #endregion

        #region FolderType

        internal override DllObjectType FolderType
        {
            get { return DllObjectType.Folders; }
        }
        #endregion

        #region ItemTypeName

        /// <summary>
        /// the item type name - used for the desktop string
        /// </summary>
        protected override string ItemTypeName
        {
            get { return Resources.Model_s; }
        }
        #endregion

        #region ScreenPropertyChanged
        /// <summary>
        /// react to model property changed in the ui
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base handling runs first. Class and attribute changes are then written to the
            // element and passed on to the collection.
            base.ScreenPropertyChanged(sender, e);
            PropertyValueEventArgs propertyEventArgs = e as PropertyValueEventArgs;
            if (propertyEventArgs != null)
            {                
                switch (propertyEventArgs.PropertyName)
                {          
                    case "Attribute":
                    case "Class":
                        // only when setting the class or attribute in the model dlg
                        UpdateElement(Handle, (IDataElement)sender);
                        dataElementCollection.OnElementPropertyChanged(propertyEventArgs.PropertyName, propertyEventArgs.NewValue, propertyEventArgs.OldValue);
                        break;
                    case "Name":
                    case "Picture":
                        OnPropertyChanged(propertyEventArgs.PropertyName);
                        break;
                }
                
            }
        }
        #endregion
        #region GetMarshalPropertyType

        internal override Type GetMarshalPropertyType(string property)
        {
            Type type = null;

            // These two properties are marshalled as char because both are stored as single
            // character codes.
            if (property == "Attribute" || property == "Class")
            {
                type = typeof(char);
            }
            return type;
        }
        #endregion
        #region Open
        public override void Open()
        {
            // Models of a component are opened as a child collection of the component map, and the
            // base open is skipped.
            if (ComponentBase.IsComponent)
            {
                IntPtr retVal;
                StudioDllWrapper.Instance.OpenChildCollection(ProjectManager.Instance.ComponentMap.Handle,this.Handle, ComponentBase.ComponentGlobalIsn, (int)DllObjectType, out retVal);
                return;
            }
            base.Open();
        }
        #endregion

        #region Save
        public override void Save()
        {
            base.Save();
            // Runs after every save because a saved class or attribute change can change which
            // cells are read only.
            UpdateBindingTargets();
        }
        #endregion

        #region UpdateBindingTargets

        /// <summary>
        /// update on the condition - For GUI IsClassReadOnly and IsFieldClassReadOnly for the RAD IsModelClassReadOnly
        /// called after FIELD or SUBFORM MODEL CLASS was changed so the ui can react accordingly  
        /// </summary>
        private void UpdateBindingTargets()
        {
            foreach (Model model in DataElementCollection)
            {
                model.UpdateFieldEditableBindings();
            }
        }
        #endregion

        #region ReloadDocData
        /// <summary>
        /// Refreshs the models data when entering the models table or when changing programs
        /// </summary>
        /// <param name="isClosing">closing the task</param>
        public override void ReloadDocData(bool isClosing)
        {
            base.ReloadDocData(isClosing);
            UpdateBindingTargets();
        }
        #endregion

        #region SupportLineManipulation

        /// <summary>
        ///  All line manipulations are supported; overwrite only on a model.
        /// </summary>
        /// <param name="lineManipulationType"></param>
        /// <returns></returns>
        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            bool supportLineManipulation = true;
            switch (lineManipulationType)
            {
                case LineManipulationType.OVERWRITE:
                    // Only a model line can be overwritten; copy, cut and insert are always
                    // allowed.
                    supportLineManipulation = (CurrentItem is Model);
                    break;
                case LineManipulationType.COPY:
                case LineManipulationType.CUT:
                case LineManipulationType.INSERT:
                    break;

            }                
            return supportLineManipulation;
        }
        #endregion

        #region SupportMultiSelection
        /// <summary>
        /// If [Line Selection] operates using {Ctrl} and {Shift}, the result should be the same as if it was the only selected item.
        /// </summary>
        /// <returns></returns>
        public override bool SupportMultiSelection()
        {
            return true;
        }
        #endregion

        #region CheckLineManipulationData
        internal override ValidationResult CheckLineManipulationData(LineManipulationType lineManipulationType,
                                                            ref ITableElement CurrentItem, ElementReferenceBase from, ElementReferenceBase to, int totalItemsCount)
        {
            // The overwrite checks run only when the base checks pass; otherwise the base result
            // is returned unchanged.
            ValidationResult validationResult = base.CheckLineManipulationData(lineManipulationType, ref CurrentItem, from, to, totalItemsCount);
            if (validationResult.IsValid)
            {
                switch (lineManipulationType)
                {
                    case LineManipulationType.OVERWRITE:
                        validationResult = CheckLineManipulationDataForOverwite(lineManipulationType, ref CurrentItem,  from.DisplayIndex, to.DisplayIndex);
                        break;
                    case LineManipulationType.COPY:
                    case LineManipulationType.CUT:
                    case LineManipulationType.INSERT:
                        break;
                }
            }
            return validationResult;
        }

        private  ValidationResult CheckLineManipulationDataForOverwite(LineManipulationType lineManipulationType, ref ITableElement CurrentItem,int fromIndex,int toIndex)
        {
            ValidationResult validationResult = new ValidationResult();
            Model currModel = CurrentItem as Model;
            // DisplayIndex starts at 1, hence the minus one. An index outside the list throws
            // instead of giving a validation error.
            object fromModel = DataElementCollection.Items[fromIndex - 1];
            Model wrongTypeModel = fromModel as Model;

            if (currModel == null || wrongTypeModel==null)
            {
                //line manipulate - If [Line Selection] operates using {Ctrl} and {Shift}, the result should be the same as if it was the only selected item.
                ValidationError validationError = new ValidationError(MESSAGE_CODE.CodeLineManipulationIllegalRange);
                validationResult.AddError(validationError);
            }
            
            // A source or target that is not a model has already been reported above, so the class
            // and attribute checks run only when both are models.
            if (CurrentItem is Model && fromModel is Model)
            {
                if (currModel.Class != wrongTypeModel.Class)
                {
                    // line Manipulation - the user tries to overwrite a model with different Models
                    ValidationError validationError = new ValidationError(MESSAGE_CODE.CodeLineManipulationModelsErrorOverwiteClass);
                    validationResult.AddError(validationError);
                }
                // Field models may be overwritten by a model with a different attribute; all other
                // classes need the same attribute. A class mismatch can add this error as well, so
                // one result may hold both errors.
                if (currModel.Class != ModelClass.Field && currModel.Attribute != wrongTypeModel.Attribute)
                {
                    // line Manipulation - the user tries to overwrite a model with same Models class (but with different Models attribute)
                    ValidationError validationError = new ValidationError(MESSAGE_CODE.CodeLineManipulationModelsErrorOverwiteAttr);
                    validationResult.AddError(validationError);
                }            
            }
            return validationResult;
        }
        #endregion
    }
}
