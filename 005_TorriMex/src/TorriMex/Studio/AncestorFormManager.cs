/*
 * Tracks the ancestor-form choice for the form being designed and serves it to a Visual Studio
 * combo-box command. The shown list, ancestorForms, starts with the None item at index 0.
 * ancestorFormsList holds the matching FormData shifted by one, so any index i above zero means
 * ancestorFormsList[i - 1]. OnAncestorFormGetList and OnSelectAncestorForm answer the combo's list
 * and value requests. A changed choice goes to AncestorFormDisplayer and is stored through
 * AncestorFormInformation. The base GetAncestorFormList adds only None; subclasses can override it
 * to fill both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using Microsoft.VisualStudio.Shell;
using TorriMex.Studio.Forms;
using System.ComponentModel.Design;
using EnvDTE;
using TorriMex.Studio.Program;
using TorriMex.Studio.DataElement;
using EnvDTE80;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Properties;
using System.Globalization;
using Task = TorriMex.Studio.Program.Task;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio
{
    /// <summary>
    /// Manage ancestor form in C# by calling respective C++ APIs.
    /// It manages the following functions for ancestor form
    /// 1. Get list of Ancestor form
    /// 2. Select ancestor form
    /// 3. Handle the ancestor form selection
    /// 
    /// </summary>
    public class AncestorFormManager
    {
        /// <summary>
        /// Index into ancestorForms, with 0 meaning None; e.g. with [None, A, B] and [A, B], value
        /// 2 selects B.
        /// </summary>
        public int CurrentSelectedAncestorForm { get; set; }
        public AncestorFormDisplayer AncestorFormDisplayer { get; private set; }

        protected List<FormData> ancestorFormsList = new List<FormData>();
        protected List<String> ancestorForms = new List<String>();

        public AncestorFormManager()
        {
            AncestorFormDisplayer = new AncestorFormDisplayer();
        }

        public void HandleAncestorForm(Designer.HostSurface hostSurface)
        {
            // Shows the current choice on the given surface with no old ancestor to remove. With
            // None nothing is shown, but the current task is still made active.
            FormData newSelectedAncestorForm = (CurrentSelectedAncestorForm == 0) ? null : ancestorFormsList[CurrentSelectedAncestorForm - 1];

            if (newSelectedAncestorForm != null)
            {
                AncestorFormDisplayer.HandleAncestorForm(null, newSelectedAncestorForm, hostSurface);
            }

            StudioDllWrapper.Instance.SetCurrentTaskAsActive(ProjectManager.Instance.MainComponent.CurrentTask.Handle);
        }

        public void OnSelectAncestorForm(object sender, EventArgs e)
        {
            if (e == null || e == EventArgs.Empty)
            {
                throw (new ArgumentException("EventArgs are required"));
            }

            // One handler serves both directions. A non-zero OutValue asks for the current text,
            // and an InValue sets a new choice, so both at once is rejected.
            var ancestors = e as OleMenuCmdEventArgs;
            if (ancestors != null)
            {
                object inParam = ancestors.InValue;
                IntPtr vOut = ancestors.OutValue;

                if (vOut != IntPtr.Zero && inParam != null)
                {
                    throw (new ArgumentException("Both in and out parameters should not be specified"));
                }

                if (vOut != IntPtr.Zero)
                {
                    if (ancestorForms.Count > 0)
                    {
                        // With an empty list nothing is written; index 0 reports the
                        // ChooseAncestorForm_s text rather than the None list item.
                        Marshal.GetNativeVariantForObject((CurrentSelectedAncestorForm == 0)
                                                              ? Resources.ChooseAncestorForm_s
                                                              : ancestorForms[CurrentSelectedAncestorForm],
                                                           vOut);
                    }
                }
                else if (inParam != null)
                {
                    // we have been given some index or the text to choose the ancestor form
                    int selectedAncestorFormToBe = -1;
                    try
                    {
                        // Numeric input is taken as an index. A value outside 0 to Count - 1
                        // throws ArgumentOutOfRangeException, which neither catch below handles,
                        // so it leaves the method.
                        int selection = int.Parse(inParam.ToString(), CultureInfo.CurrentCulture);

                        // verify within the range
                        if (selection >= 0 && selection < ancestorForms.Count)
                        {
                            selectedAncestorFormToBe = selection;
                        }
                        else
                        {
                            throw (new ArgumentOutOfRangeException(
                                                       string.Format(CultureInfo.CurrentCulture,
                                                                     "Value should be between 0 and {0}",
                                                                     ancestorForms.Count)));
                        }
                    }
                    catch (FormatException)
                    {
                        // Non-numeric input is matched, ignoring case, to the first equal entry;
                        // e.g. "b" picks "B". With no match the index stays -1.
                        for (int i = 0; i < ancestorForms.Count; i++)
                        {
                            if (string.Compare(ancestorForms[i], inParam.ToString(), true, CultureInfo.CurrentCulture) == 0)
                            {
                                selectedAncestorFormToBe = i;
                                break;
                            }
                        }
                    }
                    catch (OverflowException)
                    {
                    }

                    // A number too large for int also leaves -1, and so ends in the
                    // ArgumentException below.
                    if (selectedAncestorFormToBe != -1)
                    {
                        // process if the selection has been changed
                        if (selectedAncestorFormToBe != CurrentSelectedAncestorForm)
                        {
                            // Old and new FormData are read before CurrentSelectedAncestorForm
                            // changes, so the displayer gets the previous ancestor to remove.
                            // Choosing the current index does nothing.
                            FormData oldAncestorFormData = (CurrentSelectedAncestorForm == 0) ? null : ancestorFormsList[CurrentSelectedAncestorForm - 1];
                            FormData newAncestorFormData = (selectedAncestorFormToBe == 0) ? null : ancestorFormsList[selectedAncestorFormToBe - 1];

                            AncestorFormDisplayer.HandleAncestorForm(oldAncestorFormData, newAncestorFormData, null);
                            CurrentSelectedAncestorForm = selectedAncestorFormToBe;
                            DesignerContainerControl designerContainerControl= ((Designer.HostSurface)TaskEditorPane.hostSurfaceManager.ActiveDesignSurface).DesignerHost.RootComponent as DesignerContainerControl;
                            FormData selectedFormData = (FormData)designerContainerControl.ZoomedForm.DesignerComponentPeer.PropertyListContainer;
                            // The choice is stored against the FormData of the zoomed form on the
                            // active surface, the same surface HandleAncestorForm just updated.
                            ProjectManager.Instance.AncestorFormInformation.SetSelectedAncestor(selectedFormData, newAncestorFormData);
                        }
                    }
                    else
                    {
                        throw (new ArgumentException("Parameter must be either index or valid string in list"));
                    }
                }
                else
                {
                    throw (new ArgumentException("EventArgs are required"));
                }
            }
            else
            {
                throw (new ArgumentException("EventArgs are required"));
            }
        }

        public void OnAncestorFormGetList(object sender, EventArgs e)
        {
            // A null e is not rejected here; the as-cast below yields null and the call does
            // nothing.
            if (e == EventArgs.Empty)
            {
                throw (new ArgumentException("EventArgs are required"));
            }

            var ancestors = e as OleMenuCmdEventArgs;
            if (ancestors != null)
            {
                object inParam = ancestors.InValue;
                IntPtr vOut = ancestors.OutValue;
                if (inParam != null)
                {
                    throw (new ArgumentException("In parameter may not be specified"));
                }

                if (vOut != IntPtr.Zero)
                {
                    // Rebuilding the list clears both lists, so the selected form is looked up again
                    // in the new list; when it is gone the selection becomes "None".
                    FormData selectedBeforeRebuild = (CurrentSelectedAncestorForm == 0) ? null : ancestorFormsList[CurrentSelectedAncestorForm - 1];
                    Marshal.GetNativeVariantForObject(GetAncestorFormList(), vOut);
                    // E.g. if B was at index 2 and the rebuilt list holds only B, the selection
                    // becomes 1.
                    CurrentSelectedAncestorForm = (selectedBeforeRebuild == null) ? 0 : GetAncestorFormIndex(selectedBeforeRebuild.Task.TaskId.subtaskIsn, selectedBeforeRebuild.Isn);
                }
                else
                {
                    throw (new ArgumentException("Out parameter can not be NULL"));
                }
            }
        }

        public virtual string[] GetAncestorFormList()
        {
            ancestorFormsList.Clear();
            ancestorForms.Clear();
            AddDefaultItemInAncestorForm();
            return ancestorForms.ToArray();
        }
               
        // Add and None Item in Ancestor form
        public void AddDefaultItemInAncestorForm()
        {
            ancestorForms.Add(Resources.AncestorFormItemNone_s);
        }

        /// <summary>
        /// Returns the one-based position in ancestorFormsList of the form matching both ISNs,
        /// which is its ancestorForms index. It returns 0 (None) when either ISN is not positive or
        /// no form matches. Matching by ISN still finds FormData objects rebuilt by
        /// GetAncestorFormList.
        /// </summary>
        private int GetAncestorFormIndex(int ancestorFormTaskIsn, int ancestorFormIsn)
        {
            var selectedIndex = 0;

            if (ancestorFormTaskIsn > 0 && ancestorFormIsn > 0)
            {
                var selectedForm = ancestorFormsList.FirstOrDefault(x => x.Isn == ancestorFormIsn && x.Task.TaskId.subtaskIsn == ancestorFormTaskIsn);

                if (selectedForm != null)
                {
                    selectedIndex = ancestorFormsList.IndexOf(selectedForm) + 1;
                }
            }

            return selectedIndex;
        }

        public void PopulateAncestorFormListAndSetSelection(int programIsn, int taskIsn, int formIsn)
        {
            // Reset to None first, so the index never points into the lists while they are cleared
            // and rebuilt.
            CurrentSelectedAncestorForm = 0;
            GetAncestorFormList();

            // retrieve ancestor form details and set the selection.
            int ancestorFormTaskIsn;
            int ancestorFormIsn;
            // The stored ancestor for this program, task and form comes back as two ISNs, which
            // are turned into a list index below.
            ProjectManager.Instance.AncestorFormInformation.GetAncestorFormDataInfo(programIsn, taskIsn, formIsn, out ancestorFormTaskIsn, out ancestorFormIsn);
            CurrentSelectedAncestorForm = GetAncestorFormIndex(ancestorFormTaskIsn, ancestorFormIsn);
        }
    }
}
