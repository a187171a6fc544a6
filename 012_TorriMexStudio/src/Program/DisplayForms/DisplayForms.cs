/*
 * Manages a task's display forms as table lines on top of FormsDataMultipleElementManager, with
 * extra rules for the main form at display index 1. The main form cannot be deleted, cannot have a
 * line created before it, and cannot take part in cut-paste. A paste onto it is refused in a main
 * program. Creating or deleting a form invalidates the task's expressions collection. Screen
 * property changes are forwarded to the element collection when the interface type changes, and
 * pushed through ChangeItemProperty for size and layout changes of frame-set forms.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using log4net;

namespace TorriMex.Studio.Program.DisplayForms
{
    public class DisplayForms : FormsDataMultipleElementManager
    {
        public DisplayForms(Task taskRelated, ILog log)
            :
                base(taskRelated, DllObjectType.DisplayForm, log)
        {
        }

        /// <summary>
        /// True only when the collection exists, the form is non-null and its Isn maps to display
        /// index 1; indexes are 1-based, as Items[i - 1] in the Move check shows.
        /// </summary>
        public bool IsMainForm(DisplayForm form)
        {
            return dataElementCollection != null && form != null && dataElementCollection.Isn2DisplayIdx(form.Isn) == 1;
        }

        public void SetDefaultMobileFormSize(DisplayForm form)
        {
            // The native side resizes the form with this Isn under this manager's Handle, and
            // IsDirty is set afterwards; a null form throws on form.Isn.
            StudioDllWrapper.Instance.SetMobileDefaultFormSize(Handle, form.Isn);
            IsDirty = true;
        }

        protected override string FormType
        {
            get { return Resources.Form_s; }
        }

        // ----------------   Methods -------------------- //

        protected override ITableElement GetTableElement()
        {
            return new DisplayForm(Task);
        }

        // initialize
        public override void Open()
        {
            // Opens the element collection through the native side for this task's handle and Isn,
            // limited to the DisplayForm object type.
            DataElementCollection.Open(Task.Handle, Task.Isn, DllObjectType.DisplayForm);
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            // The line comes from the object overload and must be a DisplayForm or the cast
            // throws; its control info is initialized before the expressions are invalidated.
            DisplayForm retVal = (DisplayForm) CreateLine((object) o, 0);
            retVal.InitControlsInfo(true);

            // Can't do this in DisplayForm constructor since the [new DisplayForm] path is also called when a task is part of the Files
            // collection and its LCE sections are maintained in memory, but they don't yet have their form info (Isn #2397591)
            Task.ExpressionsCollection.Invalidate();

            return retVal;
        }

        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            // The base deletion runs first, the expressions are invalidated whatever code it
            // returns, and that code is passed back unchanged.
            StudioDllWrapper.MESSAGE_CODE retValue = base.DeleteLine(element, operationArgs);
            Task.ExpressionsCollection.Invalidate();
            return retValue;
        }

        internal override bool CanDeleteLine(ITableElement currentItem)
        {
            // Null and the main form are refused; any other item, including one that is not a
            // DisplayForm, may be deleted.
            if (currentItem == null)
            {
                return false;
            }

            if (currentItem is DisplayForm && IsMainForm((DisplayForm) currentItem))
            {
                return false;
            }

            return true;
        }

        internal override bool CanCreateLineBefore(ITableElement currentItem)
        {
            // Refusing an insert before the main form keeps it at display index 1; for other items
            // the base rule decides.
            if (currentItem != null && currentItem is DisplayForm && IsMainForm((DisplayForm) currentItem))
            {
                return false;
            }

            return base.CanCreateLineBefore(currentItem);
        }

        internal override Type ElementType
        {
            get { return typeof (DisplayForm); }
        }

        // Save changes in visual interface to variable
        public override void CommitChanges(object currentEdit)
        {
            // The as-cast yields null when currentEdit is not a DisplayForm; the handle passed is
            // that of the task's DisplayForms manager.
            DisplayForm itemToUpdate = currentEdit as DisplayForm;
            UpdateElement(Task.DisplayForms.Handle, itemToUpdate);
        }

        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return true;
        }

        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public override void ScreenPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The base handler runs first, then two independent checks follow, and one event can
            // pass both.
            base.ScreenPropertyChanged(sender, e);

            Utils.PropertyValueEventArgs propValEventArgs = e as Utils.PropertyValueEventArgs;
            if (propValEventArgs != null)
            {
                string curPropName = propValEventArgs.PropertyName;

                // Forwarded only when old and new values, both unboxed as Property.ModelType,
                // differ; each value must hold that type or the cast throws.
                if (curPropName == "InterfaceType" && (Property.ModelType)propValEventArgs.NewValue != (Property.ModelType)propValEventArgs.OldValue)
                {
                    dataElementCollection.OnElementPropertyChanged(propValEventArgs.PropertyName, propValEventArgs.NewValue, propValEventArgs.OldValue);
                }
            }

            // The sender is cast to Forms.FormData unconditionally; only frame-set forms get the
            // handling below, and property types other than the three listed are ignored.
            if (((Forms.FormData)sender).PropList.ModelType.IsFrameSet())
            {
                Property.PropertyValueChangedEventArgs propertyValueEventArgs = e as Property.PropertyValueChangedEventArgs;
                if (propertyValueEventArgs != null)
                {
                    switch (propertyValueEventArgs.PropType)
                    {
                        case Property.PropType.Width:
                        case Property.PropType.Height:
                            // The new size is applied to the item first, then
                            // InitControlsInfo(true) runs on the same form.
                            ChangeItemProperty((ITableElement) sender, propertyValueEventArgs.PropertyName, propertyValueEventArgs.NewValue, propertyValueEventArgs.OldValue);
                            ((Forms.FormData)sender).InitControlsInfo(true);
                            break;
                        case Property.PropType.FramesLayout:
                            ((Forms.FormData) sender).ControlsDataMEM.SetReorderRequired(false);
                            ChangeItemProperty((ITableElement) sender, propertyValueEventArgs.PropertyName, propertyValueEventArgs.NewValue, propertyValueEventArgs.OldValue);
                            break;
                    }
                }
            }
        }

        internal override Type GetMarshalPropertyType(string property)
        {
            // Maps a property name to the type used to marshal its value; an unknown name gives
            // null.
            switch (property)
            {
                case "InterfaceType":
                    return typeof(int);

                case "ZOrder":
                case "TabbingOrder":
                    return typeof(bool);

                case "PropertyValue":
                    return typeof(Property.Property);

                default:
                    return null;
            }
        }

        protected override bool CanOverwriteCurrent(ITableElement currentItem)
        {
            return currentItem is DisplayForm;
        }

        internal override Validation.ValidationResult CheckLineManipulationData(
            com.torrimex.util.LineManipulationType lineManipulationType, ref ITableElement currentItem,
            ElementReferenceBase from, ElementReferenceBase to, int totalItemsCount)
        {
            bool isValid = true;
            // Form rules are checked only when the base validation passes; a failed base result is
            // returned as it is.
            Validation.ValidationResult cbmr = base.CheckLineManipulationData(lineManipulationType, ref currentItem, from, to, totalItemsCount);

            if (cbmr.IsValid)
            {
                switch (lineManipulationType)
                {
                    case com.torrimex.util.LineManipulationType.CutPaste:
                        // Cut-paste is refused when either end is display index 1.
                        if (from.DisplayIndex == 1 || to.DisplayIndex == 1)
                        {
                            isValid = false;
                        }

                        break;

                    case com.torrimex.util.LineManipulationType.Paste:
                        // A paste onto display index 1 is refused only in a main program.
                        if (Task.IsMainProgram && GetElementReference(currentItem).DisplayIndex == 1)
                        {
                            isValid = false;
                        }

                        break;

                    case com.torrimex.util.LineManipulationType.Move:
                        // Checks every form between the two indexes inclusive, in either
                        // direction, stopping at the first MDI form; a move from 5 to 2 inspects
                        // Items[1] through Items[4].
                        for (int i = Math.Min(from.DisplayIndex, to.DisplayIndex); i <= Math.Max(from.DisplayIndex, to.DisplayIndex) && isValid; ++i)
                        {
                            DisplayForm form = (DisplayForm)Items[i - 1];

                            if (EnumsExtention.IsMDIForm(form.PropList.ModelType, form.PropList.WindowType))
                            {
                                isValid = false;
                            }
                        }

                        break;

                    case com.torrimex.util.LineManipulationType.Copy:
                        break;
                }

                // The range error is added only when the source element is a DisplayForm;
                // otherwise a false isValid leaves the result unchanged.
                if (!isValid && from.ReferencedElement is DisplayForm)
                {
                    Validation.ValidationError cbme = new Validation.ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationIllegalRange);
                    cbmr.AddError(cbme);
                }
            }

            return cbmr;
        }

        public override ElementReferenceBase GetElementReference(ITableElement item)
        {
            // A null item gives a reference with DisplayIndex left unset; otherwise the index
            // comes from the item's Isn.
            DataElementReference reference = new DataElementReference(DataElementCollection);

            if (item != null)
            {
                reference.DisplayIndex = DataElementCollection.Isn2DisplayIdx(item.Isn);
            }

            return reference;
        }

        internal void InvalidateDotNetControls()
        {
            // Each item must be a DisplayForm for the cast; each form invalidates its own .NET
            // controls.
            foreach (ITableElement formObj in Items)
            {
                ((DisplayForm)formObj).InvalidateDotNetControls();
            }
        }
    }
}
