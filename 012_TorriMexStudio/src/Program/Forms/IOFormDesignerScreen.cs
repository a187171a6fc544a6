/*
 * Designer screen for I/O forms with two modes. In the full task editor, a change to any property
 * in IOForm.PropertiesAffectingAllForms refreshes every designer form's control. Otherwise
 * GetNewFormDataInfo returns the widest Width among forms of the same class as the last form on
 * the screen, and for GUI forms it first copies the source form's font to every designer peer.
 * ResetInfoInFormData writes such a width into a form's Width.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Common.Utils;


namespace TorriMex.Studio.Program.Forms
{
    /// <summary>
    /// this class represent the studio screen object for FormDesignerControl.
    /// </summary>
    public class IOFormDesignerScreen : FormDesignerScreen
    {
        #region CTORs

        /// <summary>
        /// Initializes a new instance of the <see cref="IOFormDesignerScreen"/> class.
        /// </summary>
        /// <param name="formDesigner">The form designer.</param>
        public IOFormDesignerScreen(IFormDesigner formDesigner) : base(formDesigner) { }
        #endregion

        #region Methods
        /// <summary>
        /// Refreshes the all forms.
        /// </summary>
        public void RefreshAllForms()
        {
            // Outside the full task editor nothing is refreshed here.
            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
            {
                foreach (DesignerForm frm in FormsList)
                    frm.DesignerComponentPeer.RefreshControl();
            }
        }

        /// <summary>
        /// Handles the form data property changed.
        /// </summary>
        /// <param name="currentIOForm">The current IO form.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        internal void HandleFormDataPropertyChanged(IOForm currentIOForm, PropertyChangedEventArgs e)
        {
            // Only PropertyValueChangedEventArgs carry a PropType; other change events are
            // ignored.
            if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor && e is PropertyValueChangedEventArgs)
            {
                PropertyValueChangedEventArgs evtArgs = e as PropertyValueChangedEventArgs;
                if (IOForm.PropertiesAffectingAllForms.Contains(evtArgs.PropType))
                    RefreshAllForms();
            }
        }

        protected override object GetNewFormDataInfo()
        {
            if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
            {
                List<FormData> formDataDesignerScreenList = formDataCollection;
                // The same-class list is taken from the IOForms of the last form's task, matched
                // against that last form.
                List<FormData> sameFormClassList = formDataDesignerScreenList.Last().Task.IOForms.GetSameClassFormList(formDataDesignerScreenList.Last() as IOForm);

                if (formDataDesignerScreenList.Count > 0 && sameFormClassList.Count > 0)
                {
                    long max = 0;
                    // For same-class widths 300 and 450, max is 450; it is a long, so the returned
                    // value is a boxed long.
                    max = sameFormClassList.Max(x => x.PropList.Width);

                    // The source form is found by the Isn of the first form on the screen, in that
                    // form's task; the font is copied only when its model type is GUI1.
                    FormData srcIOForm = formDataDesignerScreenList.First().Task.IOForms.GetByIsn(formDataCollection.First().Isn) as FormData;
                    if (srcIOForm != null && EnumsExtention.IsFormGui1(srcIOForm.PropList.ModelType))
                    {
                        //Syncronization all desiner control peers
                        foreach (DesignerComponentPeer designerComponentPeer in formDesigner.FormsList.Select(x => x.DesignerComponentPeer))
                        {
                            // The EventsSuppresser scope is disposed right after the single font
                            // assignment, so it covers only that assignment.
                            using (new EventsSuppresser(designerComponentPeer.PropertyListContainer.PropList))
                            {
                                designerComponentPeer.PropertyListContainer.PropList.Font = srcIOForm.PropList.Font;
                            }
                        }
                    }

                    return max;
                }
            }

            // Null is returned in the full task editor or when either list is empty;
            // ResetInfoInFormData then leaves Width unchanged.
            return null;
        }

        protected override void ResetInfoInFormData(FormData formData, object newFormDataInfo)
        {
            if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor && newFormDataInfo != null)
            {
                // Unboxing cast: the value must be a boxed long, as GetNewFormDataInfo returns;
                // any other boxed type throws InvalidCastException.
                formData.PropList.Width = (long)newFormDataInfo;
            }
        }

        #endregion
    }
}
