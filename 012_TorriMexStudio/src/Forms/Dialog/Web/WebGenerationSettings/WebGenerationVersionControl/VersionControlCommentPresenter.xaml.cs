namespace TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings.WebGenerationVersionControl
{
    using Common.Forms;

    /// <summary>
    /// Bound by the comment template. It holds the comment text and whether the object stays
    /// checked out.
    /// </summary>
    internal class VersionControlCommentPresenterViewModel
    {
        public bool KeepCheckedOut { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// A content provider for the Ok/Cancel dialog related to the <see cref="WebGenerationSettingsPresenter"/>.
    /// </summary>
    internal class VersionControlOkCancelProvider : OKCancelContentProvider
    {
        public VersionControlOkCancelProvider() : base(null)
        {
        }

        /// <summary>
        /// When the content is a VersionControlCommentPresenter, this returns its comment view
        /// model.
        /// </summary>
        public override object Data
        {
            get { return ContentPresenter.DataContext; }
        }
    }

    /// <summary>
    /// A presenter for the version control comment,
    /// only used in combination with the <see cref="VersionControlOkCancelProvider"/>.
    /// </summary>
    public partial class VersionControlCommentPresenter
    {
        public VersionControlCommentPresenter()
        {
            DataContext = new VersionControlCommentPresenterViewModel();
            InitializeComponent();
        }
    }
}
