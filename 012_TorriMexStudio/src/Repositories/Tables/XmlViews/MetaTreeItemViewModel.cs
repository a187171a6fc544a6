/*
 * Tree item for the XML schema tree that adds an image index the view can bind to.
 */
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Properties;
using System.Windows.Controls.Primitives;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Common.Controls;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.GetDefinition;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Repositories.Tables.XmlViews
{
    class MetaTreeItemViewModel : TreeItemViewModel
    {
        int imageId;

        public MetaTreeItemViewModel(object data)
            : base(data)
        {
        }

        /// <summary>
        /// Raises ImageId only when the value really changes, so setting the same index again
        /// causes no notification.
        /// </summary>
        public int ImageId
        {
            get { return imageId; }
            set
            {
                if (imageId != value)
                {
                    imageId = value;
                    OnPropertyChanged("ImageId");
                }
            }
        }
    }
}
