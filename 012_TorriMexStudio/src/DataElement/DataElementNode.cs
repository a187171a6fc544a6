/*
 * Tree node that wraps one data element for a tree view. It keeps change-notifying UI state
 * (expanded, selected, visibility, image id) and exposes its children through a read-only view.
 * Children change only through AddChild, InsertChild, RemoveChild and RemoveAllChildren; adding or
 * inserting also sets the child's Parent, which Path and DisplayIndexInParent walk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using TorriMex.Common.VisualStudio.Tree;
using System.Windows;
using TorriMex.Common;

namespace TorriMex.Studio.DataElement
{
    public class DataElementNode<DataElementType> : ITreeNodeData, INotifyPropertyChanged
        where DataElementType : IDataElement
    {
        #region Fields
        /// <summary>
        /// Backing list; Children is a read-only view over it, so outside code sees every change
        /// but can edit only through the node's methods.
        /// </summary>
        private ObservableCollection<DataElementNode<DataElementType>> editableChildren = 
            new ObservableCollection<DataElementNode<DataElementType>>();

        private bool isExpanded = false;
        private bool isSelected = false;
        private Visibility visibility = Visibility.Visible;
        private int imageId;
        #endregion
        
        #region Properties
        public DataElementType Data { get; set; }
        public ReadOnlyObservableCollection<DataElementNode<DataElementType>> Children { get; private set; }
        public ITreeNodeData Parent { get; set; }
        #endregion

        #region .Ctor

        public DataElementNode()
        {
            Children = new ReadOnlyObservableCollection<DataElementNode<DataElementType>>(editableChildren);
        }
        #endregion

        public bool IsRootOf(DataElementTree<DataElementType> tree)
        {
            return this == tree.Root;
        }

        #region ITreeNodeData Members

        IEnumerable<ITreeNodeData> ITreeNodeData.Children
        {
            get { return this.Children; }
        }

        #region OnPropertyChanged Related
        /// <summary>
        /// Each of these setters raises PropertyChanged only when the value actually changes, so
        /// assigning the same value again notifies no one.
        /// </summary>
        public bool IsExpanded 
        {
            get { return this.isExpanded; }
            set 
            {
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }
        public Visibility Visibility
        {
            get { return this.visibility; }
            set
            {
                if (this.visibility != value)
                {
                    this.visibility = value;
                    this.OnPropertyChanged("Visibility");
                }
            }
        }
        public int ImageId
        {
            get { return this.imageId; }
            set
            {
                if (this.imageId != value)
                {
                    this.imageId = value;
                    this.OnPropertyChanged("ImageId");
                }
            }
        }

#endregion

        /// <summary>
        /// Follows Parent links up to the root, then reverses the list so it runs from the root to
        /// this node. Example: for root R, child A and grandchild B, B.Path yields [R, A, B]. A
        /// Parent that is some other ITreeNodeData makes the cast throw InvalidCastException.
        /// </summary>
        public List<DataElementNode<DataElementType>> Path
        {
            get
            {
                DataElementNode<DataElementType> current = this;

                var result = new List<DataElementNode<DataElementType>>();
                do
                {
                    result.Add(current);
                    current = (DataElementNode<DataElementType>)current.Parent;
                }
                while (current != null);
                result.Reverse();
                return result;
            }
        }

        public override string ToString()
        {
            if(Data != null) return Data.ToString();
            return base.ToString();
        }
        /// <summary>
        /// One-based position among the parent's children, so the second child gives 2; Parent must
        /// be a non-null DataElementNode of the same type.
        /// </summary>
        public int DisplayIndexInParent
        {
            get { return ((DataElementNode<DataElementType>)Parent).Children.IndexOf(this) + 1; }
        }

        /// <summary>
        /// Searches direct children only, skips those with null Data, and returns the first whose
        /// Data equals the argument, or null if none does.
        /// </summary>
        public DataElementNode<DataElementType> FindInChildren(DataElementType data)
        {
            foreach (DataElementNode<DataElementType> child in Children)
            {
                if (child.Data != null)
                {
                    if (child.Data.Equals(data)) return child;
                }
            }
            return null;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, eventArgs);
            }
        }
        #endregion

        /// <summary>
        /// Sets Parent after adding, so handlers reacting to the Children change may still see the
        /// old Parent.
        /// </summary>
        public void AddChild(DataElementNode<DataElementType> node)
        {
            this.editableChildren.Add(node);
            node.Parent = this;
        }

        public void InsertChild(int index, DataElementNode<DataElementType> node)
        {
            this.editableChildren.Insert(index, node);
            node.Parent = this;
        }

        /// <summary>
        /// Leaves node.Parent as it was, so a removed node still walks up through its former parent
        /// in Path.
        /// </summary>
        public void RemoveChild(DataElementNode<DataElementType> node)
        {
            this.editableChildren.Remove(node);
        }

        public void RemoveAllChildren()
        {
            this.editableChildren.Clear();
        }
    }
}
