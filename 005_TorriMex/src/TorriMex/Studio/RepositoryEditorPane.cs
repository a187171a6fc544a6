/*
 * Shows a repository in an editor window. The pane's physical view selects a RepositoryInfo, whose
 * Editor type is instantiated and returned as the window content. When the presenter's content is
 * a multiple-elements manager, its ItemPicked event is hooked. A pick from the programs screen
 * opens that task's editor. Teardown removes the handler, the presenter's own handlers and then
 * the base's.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Build.Evaluation;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio
{
    /// <summary>
    /// For editing repository items in a window
    /// </summary>
    [ComSourceInterfaces(typeof (IVsTextViewEvents))]
    [ComVisible(true)]
    internal class RepositoryEditorPane : EditorPaneBase
    {
        #region Construction

        public RepositoryEditorPane(Microsoft.VisualStudio.Shell.Package package, string pszMkDocument, string pszPhysicalView, IUIContext uiContext, GartaniaProjectNode mgxpaProjectNode_)
            : base(package, pszMkDocument, pszPhysicalView, uiContext, mgxpaProjectNode_)
        {
        }

        #endregion

        #region Overrides

        protected override UIElement GetEditorControl(string pszMkDocument)
        {
            // The pane's physical view (the repository node's caption) selects the repository. A
            // null entry leads to the exception at the end of this method.
            RepositoryInfo repositoryInfo = StudioPackageBase.RepositoryInfo[physicalView];
            if (repositoryInfo != null)
            {
                // The Editor type needs a constructor that takes the main component as its one
                // argument and must implement IPresenter. Otherwise creation or the cast throws.
                IPresenter editorControl = (IPresenter)Activator.CreateInstance(repositoryInfo.Editor, new object[] { ProjectManager.Instance.MainComponent });                
                // Handlers attach to the presenter's content, not to the presenter that is
                // returned.
                RegisterEditorControlEventHandlers(editorControl.PresenterContent as UIElement);
                // If the presenter is not a UIElement, `as` returns null.
                return editorControl as UIElement;
            }

            throw new ArgumentOutOfRangeException("Unknown repository id " + physicalView);
        }

        private void RegisterEditorControlEventHandlers(UIElement element) {
            // Other content types, or null, get no ItemPicked handler.
            if (element is MultipleElementsManagerPresenterBase)
            {
                (element as MultipleElementsManagerPresenterBase).ItemPicked += editor_ItemPicked;
            }
        }

        protected override void UnregisterEditorControlEventHandlers(UIElement element) {
            // The element must be a PresenterBase, or the next line throws NullReferenceException.
            PresenterBase elementBase = element as PresenterBase;
            elementBase.UnregisterEventHandlers();
            if (elementBase is MultipleElementsManagerPresenterBase)
            {
                (elementBase as MultipleElementsManagerPresenterBase).ItemPicked -= editor_ItemPicked;
            }
            // The base cleanup runs only after the presenter's handlers are removed.
            base.UnregisterEditorControlEventHandlers(element);
        }


        protected override void StopEdit(UIElement element)
        {
            (element as PresenterBase).StopEdit(false);
        }

        private void editor_ItemPicked(object sender, ItemPickedEventArgs e)
        {
            // Picks are ignored when no project is open or when they come from any screen except
            // the programs screen.
            if (package.GetCurrentProject() != null && sender is ProgramsRepositoryScreen)
            {
                // The picked item must be a TaskHeader. Its Isn identifies the task to open.
                NavigateToTaskEditor task = new NavigateToTaskEditor(package, ((TaskHeader) e.PickedItem).Isn);
                task.Execute(null);
            }
        }

        #endregion
    }
}
