/*
 * Holds a selectable criterion for a filter in the chain. The selection starts as an empty string,
 * and clearing the filter resets it to the first entry of the subclass's criteria list, or to null
 * when that list is empty. CriteriaItem is a named value whose ToString returns its name.
 */
using System;
using System.Collections.ObjectModel;

namespace TorriMex.Common.ViewModel
{
    public abstract class CriteriaFilter : FilterBase
    {
        #region Collections
        public abstract ObservableCollection<object> CriteriaCollection { get; }
        #endregion

        #region Fields
        private object selectedCriteria = string.Empty;
        #endregion

        #region Ctors

        public CriteriaFilter(FilterBase filter)
        {
            NextFilter = filter;
            SelectedCriteria = string.Empty;
        }

        #endregion

        #region Properties
        public object SelectedCriteria
        {
            get { return selectedCriteria; }
            set
            {
                // object.Equals handles null on either side, so assigning an equal value raises no
                // change notification.
                if (!object.Equals(selectedCriteria, value))
                {
                    selectedCriteria = value;
                    OnPropertyChanged("SelectedCriteria");
                }
            }
        }
        #endregion

        #region Methods

        public virtual void SetDefaultCriteria()
        {
            // For an empty collection the selection becomes null rather than the empty string set
            // by the constructor.
            SelectedCriteria = CriteriaCollection.Count > 0 ? CriteriaCollection[0] : null;
        }

        #endregion

        #region FilterBase

        public override void ClearFilter()
        {
            SetDefaultCriteria();
        }

        #endregion
    }

    public class CriteriaItem
    {
        #region Ctors

        public CriteriaItem(string name)
        {
            Name = name;
        }

        #endregion

        #region Properties

        public string Name { get; set; }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
