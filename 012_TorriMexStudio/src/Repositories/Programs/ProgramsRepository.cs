/*
 * Supplies the program-header repository: the rules for which line operations are allowed, commit
 * and delete behaviour, and the marshalling types for editable properties. The header whose Isn is
 * 1 is the main program, and the line-creation, deletion and Reference checks refuse it. Items
 * come from the component's TaskHeaderFactory without unmarshalling, and each is wired to the
 * repository's line event handlers. Edits to PublicName, IsExternal and Comment arrive through
 * ScreenPropertyChanged and go on to ChangeItemProperty, while GetMarshalPropertyType names the
 * type used for those properties and Name.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using System.ComponentModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Navigation;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Programs
{
    public class ProgramsRepository : Repository<TaskHeader>
    {
        public ProgramsRepository(ComponentBase componentBase, bool onlyExposedItems)
            : base(DllObjectType.Programs, componentBase, onlyExposedItems)
        {
        }

        internal override DllObjectType FolderType
        {
            get { return DllObjectType.Folders; }
        }

        /// <summary>
        /// Refuses to insert a header line before the main program so that it stays first; other
        /// items follow the base rules.
        /// </summary>
        internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
        {
            if ((CurrentItem is TaskHeader) && (((TaskHeader)CurrentItem).IsMainProgram))
            {
                return false;
            }

            return base.CanCreateHeaderLineBefore(CurrentItem);
        }

        internal override bool CanCreateLineBefore(ITableElement CurrentItem)
        {
            if ((CurrentItem is TaskHeader) && (((TaskHeader)CurrentItem).IsMainProgram))
            {
                return false;
            }

            return base.CanCreateLineBefore(CurrentItem);
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            if ((CurrentItem is TaskHeader) && ((TaskHeader)CurrentItem).IsMainProgram)
            {
                return false;
            }

            return base.CanDeleteLine(CurrentItem);
        }

        /// <summary>
        /// With no current item there is no position to insert at, so both this and CanCreateLine
        /// answer false before asking the base.
        /// </summary>
        internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
        {
            if (CurrentItem == null)
            {
                return false;
            }

            return base.CanCreateHeaderLine(CurrentItem);
        }

        /// <summary>
        /// Clears the dirty flag on the header's loaded program before the base delete runs, so the
        /// removed program is not left marked as holding unsaved edits. Headers whose Task is not
        /// loaded skip this step.
        /// </summary>
        internal override MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            if ((element is TaskHeader) && ((TaskHeader)element).Task != null)
            {
                ((TaskHeader)element).Task.Program.IsDirty = false;
            }

            return base.DeleteLine(element, operationArgs);
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            if (CurrentItem == null)
            {
                return false;
            }

            return base.CanCreateLine(CurrentItem);
        }

        /// <summary>
        /// Rollback is not offered for program lines, so edits are committed rather than undone.
        /// </summary>
        public override bool SupportRollback
        {
            get { return false; }
        }

        /// <summary>
        /// Folders go straight to the base commit. For a program header, the program is fetched by
        /// Isn from the main component's factory. If it is loaded and dirty, the line is written
        /// back with UpdateElement and the base commit is skipped; otherwise the base commit runs.
        /// </summary>
        public override void CommitChanges(object currentEdit)
        {
            if (!(currentEdit is Folder))
            {
                Program.Program program = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(((TaskHeader)(currentEdit)).Isn);

                if (program != null && program.IsDirty)
                {
                    UpdateElement(Handle, (IDataElement)currentEdit);

                    return;
                }
            }

            base.CommitChanges(currentEdit);
        }

        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);

            // Only PropertyValueEventArgs carry the new and old values that ChangeItemProperty
            // needs, so plain PropertyChangedEventArgs stop after the base call. Name is not in
            // this list because its setter reports through the property-change delegate.
            PropertyValueEventArgs args = e as PropertyValueEventArgs;
            if (args != null)
            {
                switch (args.PropertyName)
                {
                    case "PublicName":
                    case "IsExternal":
                    case "Comment":
                        ChangeItemProperty(sender as ITableElement, args.PropertyName, args.NewValue, args.OldValue, false);
                        break;
                }
            }
        }

        internal void RefreshLineData(int isn)
        {
            dataElementCollection.RefreshLineData(isn, false);
        }

        /// <summary>
        /// Properties not listed give null.
        /// </summary>
        internal override Type GetMarshalPropertyType(string property)
        {
            Type type = null;

            switch (property)
            {
                case "Name":
                case "PublicName":
                case "Comment":
                    type = typeof(string);
                    break;

                case "IsExternal":
                    type = typeof(bool);
                    break;
            }

            return type;
        }

        public override void Open()
        {
            // A component opens its programs as a child collection of the component map,
            // identified by the component's global Isn and the Programs object type. The returned
            // pointer is not kept.
            if (ComponentBase.IsComponent)
            {
                IntPtr temp;
                StudioDllWrapper.Instance.OpenChildCollection(ProjectManager.Instance.ComponentMap.Handle, Handle, ComponentBase.ComponentGlobalIsn, (int)DllObjectType, out temp);
            }
            else
            {
                base.Open();
            }
        }

        /// <summary>
        /// The factory returns a cached header for a known task id, or an empty one carrying only
        /// the callback, without copying data out of marshalledData.
        /// </summary>
        public override ITableElement CreateItem(IntPtr marshalledData, object DataManager)
        {
            ITableElement element = (ITableElement)ComponentBase.TaskHeaderFactory.CreateWithoutUnmarshal(marshalledData, DataManager, ItemChangePropertyCallback);
            RegisterLineEventHandlers(element);
            return element;
        }

        /// <summary>
        /// The old element is looked up by the new element's Isn, while isn is passed only to
        /// ReplaceItem. Handlers and ItemChangePropertyCallback are detached from the old element
        /// before the swap and attached to the new one after it, so only the element now in the
        /// collection reports changes.
        /// </summary>
        public void Replace(int isn, ITableElement newElement)
        {
            ITableElement oldElement = dataElementCollection.ByIsn(newElement.Isn);
            UnregisterLineEventHandlers(oldElement);

            oldElement.PropertyChangeDelegate = (PropertyChangeCallback)Delegate.Remove(oldElement.PropertyChangeDelegate, new PropertyChangeCallback(ItemChangePropertyCallback));
            dataElementCollection.ReplaceItem(newElement, oldElement, isn);

            RegisterLineEventHandlers(newElement);
            newElement.PropertyChangeDelegate = (PropertyChangeCallback)Delegate.Combine(newElement.PropertyChangeDelegate, new PropertyChangeCallback(ItemChangePropertyCallback));
        }

        public override void ExecuteChecker(ICheckerResultNode currentResultsNode, ITableElement tableElement, List<NavigationHintBase> navigationHints)
        {
            // Loads the program by the header's Isn and runs its checker from the root task,
            // adding results under currentResultsNode.
            Program.Program program = TorriMex.Studio.Program.Program.OpenAndLoadProgram(tableElement.Isn);
            program.ExecuteChecker(program.RootTask, currentResultsNode, navigationHints);
        }

        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            bool isSupported = true;
            switch (lineManipulationType)
            {
                // Reference needs a TaskHeader, so folders are refused. Move, Copy, Transfer and
                // any other type are allowed here and are checked later in
                // CheckLineManipulationData.
                case LineManipulationType.Reference:
                    return CurrentItem is TaskHeader;
                case LineManipulationType.Move:
                case LineManipulationType.Copy:
                case LineManipulationType.Transfer:
                    break;
                default:
                    break;
            }

            return isSupported;
        }

        public override bool SupportMultiSelection()
        {
            return true;
        }

        internal override ValidationResult CheckLineManipulationData(LineManipulationType lineManipulationType,
            ref ITableElement CurrentItem, ElementReferenceBase from, ElementReferenceBase to, int totalItemsCount)
        {
            ValidationResult validationResult = base.CheckLineManipulationData(lineManipulationType, ref CurrentItem, from,
                to, totalItemsCount);
            // The extra checks run only when the base result is already valid, and each failure
            // adds CodeLineManipulationIllegalRange.
            if (validationResult.IsValid)
            {
                switch (lineManipulationType)
                {
                    case LineManipulationType.Reference:
                        if (((CurrentItem as TaskHeader)).IsMainProgram)
                        {
                            ValidationError error = new ValidationError(MESSAGE_CODE.CodeLineManipulationIllegalRange);

                            validationResult.AddError(error);
                        }
                        break;
                    case LineManipulationType.Move:
                    case LineManipulationType.Copy:
                    case LineManipulationType.Transfer:
                        {
                            // A range that starts or ends at display index 1 is rejected: a move
                            // from index 1 to 4 fails, while one from 2 to 4 passes this check.
                            if ((from.DisplayIndex == 1) || (to.DisplayIndex == 1))
                            {
                                ValidationError error = new ValidationError(MESSAGE_CODE.CodeLineManipulationIllegalRange);
                                validationResult.AddError(error);
                            }
                        }
                        break;
                }
            }

            return validationResult;
        }
    }
}
