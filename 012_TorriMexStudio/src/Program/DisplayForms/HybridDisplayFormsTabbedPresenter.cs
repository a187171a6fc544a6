/*
 * Tabbed display-forms presenter for the hybrid mode: it hides the forms table and the toolbar,
 * opens the designer on the task's initial form, and selects forms in the hidden table by their
 * data object.
 */
using TorriMex.Common.ViewModel;
using System.Windows;

namespace TorriMex.Studio.Program.DisplayForms
{
    using System;
    using System.Windows.Controls;
    using TorriMex.Studio.Program.Forms;
    using TorriMex.Studio.Forms;
    using Repositories.Programs;

    public class HybridDisplayFormsTabbedPresenter : DisplayFormsTabbedPresenter
    {
        public HybridDisplayFormsTabbedPresenter(Task task, IPresenterFactory formDesignerPresenterFactory) 
            : base(task, formDesignerPresenterFactory)
        {
            FormTablePresenter.Visibility = Visibility.Hidden;
        }

        public override void CreateToolBar()
        {
            base.CreateToolBar();
            // The toolbar is collapsed only after the base has built it, so it still exists but
            // takes no layout space.
            toolBar.Visibility = Visibility.Collapsed;
        }

        public override void MoveToDesignerInit(Task formTask)
        {
            // The current item is moved first, because CurrentItemIsn on the next line is read
            // after that move.
            MoveCurrentToFormIsn(task.InitFormIsnInFormDesigner);
            MoveToDesigner(CurrentItemIsn);
        }

        protected override bool ShouldReCreatePresenter(PresenterBase presenter)
        {
            var formDesigner = presenter?.RealPresenter as FormDesignerScreen;
            // A null presenter, or one that is not a FormDesignerScreen, gives false; a designer
            // screen is recreated only once its forms list is empty.
            return formDesigner != null && formDesigner.FormsList.Count <= 0;
        }

        protected override void SelectFormInFormsTable(FormData formData)
        {
            int indexToSelect =
                FormTablePresenter.MultipleElementManagerViewModel.FindIndex(
                    x => (((HierarchyItemView)x).Data == formData));
            FormTablePresenter.MultipleElementManagerViewModel.MoveCurrentToPosition(indexToSelect);
        }
    }
}
