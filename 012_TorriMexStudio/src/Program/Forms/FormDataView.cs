/*
 * Adapts a FormData to the name and comment interfaces. Name joins the task's FullPathIdx and the
 * form name with a space, e.g. "1.2" and "Main" give "1.2 Main". Comment reads the form's comment.
 */
using System;

using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program.Forms
{
    public class FormDataView : IItemName, IComment   
    {
        private FormData formData;

        public FormDataView(FormData formData)
        {
            this.formData = formData;
        }

        #region IItemName Members

        public string Name
        {
            get { return this.formData.Task.FullPathIdx + " " + formData.Name; }
        }

        #endregion

        #region IComment Members

        public string Comment
        {
            get
            {
                return this.formData.Comment;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
