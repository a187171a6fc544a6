/*
 * Criterion filter offering All and Applicable, with Applicable selected by default. Under
 * Applicable it rejects an item whose data fails the predicate or whose view cannot be selected.
 * It never accepts an item itself, returning null in every other case.
 */
using System;
using System.Collections.ObjectModel;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Variables
{
    public class VariableCriteriaFilter : CriteriaFilter
    {
        private readonly ObservableCollection<object> criteriaCollection = new ObservableCollection<object> { new CriteriaItem(Resources.All_s), new CriteriaItem(Resources.Applicable_s) };

        private Predicate<Object> applicablePredicate;

        public VariableCriteriaFilter(Predicate<Object> applicablePredicate, FilterBase nextFilter)
            : base(nextFilter)
        {
            this.applicablePredicate = applicablePredicate;
            SetDefaultCriteria();
        }

        public override ObservableCollection<object> CriteriaCollection => criteriaCollection;
        

        public override bool? ShouldAccept(object obj)
        {
            // The selection is matched by its ToString text against the resource string, so under
            // All no check is made.
            if (SelectedCriteria.ToString().Equals(Resources.Applicable_s))
            {
                HierarchyItemView itemView = (HierarchyItemView)obj;
                // With a null predicate only the CanBeSelected test applies.
                if ((applicablePredicate != null && !applicablePredicate(itemView.Data)) || !itemView.CanBeSelected)
                {
                    return false;
                }
            }

            return null;
        }

        public override void SetDefaultCriteria()
        {
            // Index 1 is the Applicable entry.
            SelectedCriteria = criteriaCollection[1];
        }
    }
}
