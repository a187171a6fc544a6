/*
 * Supplies the program picker's default visibility rule: component headers and folders are shown,
 * programs of the main component are shown, and a program of another component is shown only if
 * that component lists it as an exposed Program.
 */
using System;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Forms.Dialog
{
    
    class ComponentsSupportedProgramsSelectionDialog : ComponentsSupportedMagicObjectSelectionDialog
    {
        public ComponentsSupportedProgramsSelectionDialog(ZoomType zoomType, object selectedItem, Predicate<object> filter, IFilterFactory filterFactory)
            : base(zoomType, selectedItem, filter, filterFactory)
        {
        }

        protected override bool DefaultDataFilter(object obj)
        {
           return ProgramFilter(obj);
        }
        static public bool ProgramFilter(object obj)
        {
            bool bVisible = false;

            // Headers and folders stay visible so the tree can still be browsed; anything that is
            // not a TaskHeader is hidden.
            if (obj is ComponentHeader || obj is Folder)
                bVisible = true;
            else
            {
                TaskHeader task = obj as TaskHeader;
                if (task == null)
                    return false;
                // A positive ComponentGlobalIsn marks a program owned by another component; zero
                // or negative marks the main component.
                if (task.ComponentGlobalIsn > 0)//should this program be exposed  
                {
                    if (ProjectManager.Instance.MainComponent.ComponentsRepository.GetComponentHeader(task.ComponentGlobalIsn).IsExposedItem(Property.MagicObjects.Program, task.Isn))
                        bVisible = true;
                }
                else
                    bVisible = true;//program from the current main component
            }
            return  bVisible;
           
        }
    }
}
