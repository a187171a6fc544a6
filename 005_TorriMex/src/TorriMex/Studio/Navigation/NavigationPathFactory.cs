/*
 * Turns a list of navigation hints into a NavigationPath of executable steps. Each hint is
 * dispatched by its exact runtime type to a converter method. That method appends one or more
 * steps, or a nested path, to the shared result, so hint order becomes step order. Many converters
 * need the static package, which has to be assigned before a path is built. Some hints expand into
 * a nested path that carries its own alternative route or a wait before navigation.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Navigation;
using log4net;
using System.Collections.Generic;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Property;
using Studio.VSIntegration.Dialogs.SecondaryPropertyGrid;
using TorriMex.Common.Forms;
using System.Windows;
using System;
using TorriMex.Studio.Program.Forms;
using System.Threading;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Navigation
{
    public class NavigationPathFactory
    {
        /// <summary>
        /// Used by every converter that creates package-bound steps; it is null until assigned from
        /// outside this class.
        /// </summary>
        public static StudioPackageBase package;

        /// <summary>
        /// Keys are compared with the hint's exact GetType(), so a hint whose type is not listed
        /// here makes the lookup throw KeyNotFoundException. That includes a subclass of a listed
        /// type.
        /// </summary>
        private static Dictionary<Type, Action<NavigationPath, NavigationHintBase>> hintToPath = new Dictionary<Type, Action<NavigationPath, NavigationHintBase>>
        {
            { typeof(NavigateToRepositoryHint), RepositoryNavigationHintToNavigation},
            { typeof(NavigateToProgramHint), ProgramNavigationHintToNavigation},
            { typeof(NavigateToLineHint), LineNavigationHintToNavigation },
            { typeof(NavigateToExpressionEditorHint), ExpressionEditorNavigationHintToNavigation },
            { typeof(NavigateToExpressionLineHint), ExpressionLineNavigationHintToNavigation },
            { typeof(NavigateInTabbedPresenterHint), TabbedPresenterNavigationHintToNavigation },
            { typeof(NavigateToSubTaskHint), SubTaskNavigationHintToNavigation },
            { typeof(NavigateToFieldHint), FieldNavigationHintToNavigation },
            { typeof(NavigateToFieldInDialogWindowHint), FieldInDialogNavigationHintToNavigation },
            { typeof(NavigateToPropertyHint), PropertyNavigationHintToNavigation },
            { typeof(NavigateToPropertyValueHint), PropertyValueHintToNavigation },
            { typeof(NavigateToPropertyEditorHint), PropertyEditorNavigationHintToNavigation },
            { typeof(NavigateToZoomDialogHint), ZoomDialogNavigationHintToNavigation },
            { typeof(NavigateToDialogHint), DialogNavigationHintToNavigation },
            { typeof(NavigateInCompositePresenterHint), CompositePresenterNavigationHintToNavigation },
            { typeof(NavigateToFormDesignerHint), FormDesignerNavigationHintToNavigation },
            { typeof(NavigateToControlIsnHint), ControlNavigationHintToNavigation },
            { typeof(NavigateToPulseOnObjectHint), PulseOnObjectHintNavigation }
        };

        /// <summary>
        /// This method receives NavigationHints (from the road map) and reuturns a NavigationPath 
        /// describing the navigation to the destination object and the state of the package at it.
        /// </summary>
        /// <param name="hints">Navigation hints describing how to navigate to the target and the package
        /// state at it</param>
        /// <returns>A navigation path describing how to navigate to the target object and the package
        /// state at it</returns>
        public static NavigationPath BuildNavigationPathFromNavigationHints(List<NavigationHintBase> hints)
        {
            NavigationPath result = new NavigationPath();

            // A null list throws; an empty list yields a path with no steps of its own.
            foreach (var hint in hints)
            {
                hintToPath[hint.GetType()].Invoke(result, hint);
            }
            // Once every hint is converted, the top-level path gets an alternative path that
            // contains no steps.
            result.SetAlternativeNavigation(new NavigationPath());
            return result;
        }

        private static void RepositoryNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // Data must hold the repository item key as a string; the package supplies the step
            // for that item.
            path.Add(package.GetItemNavigation((string)hint.Data));
        }

        private static void ProgramNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // Data must be a boxed int ISN; the task editor is only opened when the step executes.
            path.Add(new NavigateToTaskEditor(package, (int)hint.Data));
        }

        private static void FormDesignerNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            path.Add(new NavigateToFormDesigner());
        }

        private static void ControlNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            var navigateToControlIsnHint = hint as NavigateToControlIsnHint;

            // The lambda reads the hint's Data on each call, so the ISN is unboxed when controls
            // are compared, not while the path is built.
            path.Add(new NavigateToControl(
                controlData => controlData.Isn == (int)navigateToControlIsnHint.Data));
        }

        public static void PulseOnObjectHintNavigation(NavigationPath path, NavigationHintBase hint)
        {
            var pulseOnObjectHint = hint as NavigateToPulseOnObjectHint;
            // Data must be an AutoResetEvent; the step receives that same event object.
            path.Add(new PulseOnObjectNavigation((AutoResetEvent)pulseOnObjectHint.Data));
        }

        /// <summary>
        /// Builds the same pulse step as PulseOnObjectHintNavigation, for callers that want the
        /// step without a path.
        /// </summary>
        public static INavigation CreatePulseOnObjectNavigation(NavigationHintBase data)
        {
            return new PulseOnObjectNavigation((AutoResetEvent)data.Data);
        }

        private static void LineNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            AddLineNavigationPath(path, hint);
        }

        /// <summary>
        /// The data-grid edit is cancelled before the line step, and the matching restore step is
        /// registered through Finally on the same path. Data must be an IItemLookupStrategy that
        /// locates the line.
        /// </summary>
        private static void AddLineNavigationPath(NavigationPath path, NavigationHintBase hint)
        {
            var navigationHelper = new DataGridNavigationHelper();
            path.Add(navigationHelper.GetCancelDataGridEditNavigationStep());
            path.Finally(navigationHelper.GetRestoreDataGridEditModeNavigationStep());
            path.Add(new NavigateToLine((IItemLookupStrategy)hint.Data));
        }

        private static void ExpressionEditorNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            path.Add(new NavigateToExpressionEditor(package));
        }

        private static void ExpressionLineNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // The dialog step precedes the usual line steps, and NavigateToWideWindow follows
            // them.
            path.Add(new NavigateToDialog());
            AddLineNavigationPath(path, hint);
            path.Add(new NavigateToWideWindow());
        }

        private static void TabbedPresenterNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // Data must be a string, passed on to the tabbed presenter step.
            path.Add(new NavigateInTabbedPresenter((string)hint.Data));
        }

        private static void SubTaskNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // Data must be an ICreateTaskPathStrategy describing the subtask to reach.
            path.Add(new NavigateToSubTask((ICreateTaskPathStrategy)hint.Data));
        }

        private static void FieldNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // Data is either a ready IValidationId or a strategy that finds one; anything else
            // fails the cast in the else branch.
            if (hint.Data is IValidationId)
            {
                path.Add(new NavigateToField((IValidationId)hint.Data));
            }
            else
            {
                path.Add(new NavigateToField((IValidationIDLookupStrategy)hint.Data));
            }
        }

        private static void FieldInDialogNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // Data must be a boxed int.
            path.Add(new NavigateToFieldInDialogWindow((int)hint.Data));
        }

        private static void PropertyNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // The field route with the property id is the first choice; its alternative opens the
            // property grid and selects the same property there.
            NavigationPath firstPath = new NavigationPath();
            firstPath.Add(new NavigateToField((PropertyValidationId)hint.Data));

            NavigationPath secondPath = new NavigationPath();
            secondPath.Add(new NavigateToPropertyGrid(package));
            secondPath.Add(new NavigateToPropertyInGrid(package, (PropertyValidationId)hint.Data));
            firstPath.SetAlternativeNavigation(secondPath);
            path.Add(firstPath);
        }

        private static void PropertyValueHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            path.Add(new NavigateToPropertyGridValue(package));
        }

        private static void PropertyEditorNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // The property editor path comes first, followed by a second nested path whose
            // BeforeNavigation waits for the needed dialog to exist.
            path.Add(PropertyEditorNavigationPathFactory.CreatePropertyEditorNavigationPath(package, (PropType)hint.Data));
            NavigationPath alternativeNavigation = new NavigationPath();
            // These property types go through the secondary properties dialog; every other type
            // goes through the regular dialog window.
            if (((PropType)hint.Data == PropType.ApplicationExit) ||
                ((PropType)hint.Data == PropType.Finish) || 
                ((PropType)hint.Data == PropType.Abort) ||
                ((PropType)hint.Data == PropType.Close) ||
                ((PropType)hint.Data == PropType.Escape) ||
                ((PropType)hint.Data == PropType.F4) ||
                ((PropType)hint.Data == PropType.F9) || 
                ((PropType)hint.Data == PropType.ZeroSuppress) ||
                ((PropType)hint.Data == PropType.TrimLeading) ||
                ((PropType)hint.Data == PropType.TrimTrailing) ||
                ((PropType)hint.Data == PropType.Help))
            {
                alternativeNavigation.Add(new NavigateToSecondaryPropertiesDialog());
                // When no properties dialog exists yet, this waits up to 5 * 1000 ms for the
                // dialog-created object to be pulsed; after a pulse or the timeout the step goes
                // ahead either way.
                alternativeNavigation.BeforeNavigation = () =>
                {
                    if (PropertiesDialog.CurrentPropertiesDialog == null)
                    {
                        lock (PropertiesDialog.DialogCreatedObject)
                        {
                            Monitor.Wait(PropertiesDialog.DialogCreatedObject, 5 * 1000);
                        }
                    }
                };
            }
            else
            {
                alternativeNavigation.Add(new NavigateToDialog());
                // Same wait pattern for the regular dialog: up to five seconds for
                // CreateDialogSignalHook's signal while DialogWindow.Current is still null.
                alternativeNavigation.BeforeNavigation = () =>
                {
                    if (DialogWindow.Current == null)
                    {
                        lock (CreateDialogSignalHook.DialogCreatedSignal)
                        {
                            Monitor.Wait(CreateDialogSignalHook.DialogCreatedSignal, 5 * 1000);
                        }
                    }
                };
            }
            path.Add(alternativeNavigation);
        }

        private static void ZoomDialogNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            path.Add(ZoomDialogNavigationPathFactory.CreateZoomDialogNavigationPath());
        }

        private static void DialogNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            path.Add(DialogNavigationPathFactory.CreateDialogNavigationPath());
        }

        private static void CompositePresenterNavigationHintToNavigation(NavigationPath path, NavigationHintBase hint)
        {
            // Data must be a string, passed on to the composite presenter step.
            path.Add(new NavigateInCompositePresenter((string)hint.Data));
        }
    }
}
