using System.Collections.Generic;
using System.ComponentModel;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// A data item of a TreeListBox with its place in the hierarchy: its level, its parent, its
    /// children and whether they are shown.
    /// </summary>
    public class TreeListBoxInfo : INotifyPropertyChanged
    {
        private bool isExpanded;

        public TreeListBoxInfo(object dataItem, TreeListBoxInfo parent)
        {
            DataItem = dataItem;
            Parent = parent;
            Level = parent == null ? 0 : parent.Level + 1;
            Children = new List<TreeListBoxInfo>();
        }

        public object DataItem { get; private set; }

        public TreeListBoxInfo Parent { get; private set; }

        /// <summary>
        /// 0 for a root item.
        /// </summary>
        public int Level { get; private set; }

        public List<TreeListBoxInfo> Children { get; private set; }

        public bool HasChildren
        {
            get { return Children.Count > 0; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("IsExpanded"));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public override string ToString()
        {
            return string.Format("{0} (level {1})", DataItem, Level);
        }
    }
}
