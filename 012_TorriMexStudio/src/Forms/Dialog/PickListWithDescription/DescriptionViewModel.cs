/*
 * Holds the text and header shown in the description pane of a pick list dialog, raising a change
 * notification for each. Update clears the description for items that do not implement IComment
 * and asks GetRTFDescriptionFromItem for the rest. The base version of that method returns an
 * empty string, so subclasses supply the RTF.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Forms.Dialog.PickListWithDescription
{
    public class DescriptionViewModel : ObservableObject
    {
        private string description;
        private object header;

        #region Ctor
        public DescriptionViewModel()
        {
        }
        #endregion

        #region Properties
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public virtual object Header
        {
            get
            {
                return header;
            }

            set
            {
                header = value;
                OnPropertyChanged("Header");
            }
        }
        #endregion

        #region Methods
        public virtual void Update(object item)
        {
            if (item is IComment)
            {
                Description = GetRTFDescriptionFromItem(item);
            }
            else
            {
                Description = string.Empty;
            }
        }

        public virtual string GetRTFDescriptionFromItem(object item)
        {
            return string.Empty;
        }

        protected string EscapeDoubleByteCharacters(string strText)
        {
            char[] strTextChars = strText.ToCharArray();

            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            stb.Append(@"{\uc0");

            for (int i = 0; i < strText.Length; i++)
                stb.AppendFormat(@"\u{0:D}", (uint)strTextChars[i]);
            stb.Append(@"}");

            return stb.ToString();
        }
        #endregion
    }
}
