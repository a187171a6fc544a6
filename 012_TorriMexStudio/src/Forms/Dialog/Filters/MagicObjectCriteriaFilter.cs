/*
 * Restricts magic objects to the criteria entry currently selected. The Internal entry keeps
 * objects whose ComponentGlobalIsn is 0, a folder keeps objects whose HeaderIsn equals the
 * folder's Isn, and a component header keeps objects with the same GlobalIsn. The filter only
 * rejects: an object that passes gets null rather than true.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Utils;
using System.Collections.ObjectModel;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    public class MagicObjectCriteriaFilter : CriteriaFilter
    {
        private ObservableCollection<object> criterias = new ObservableCollection<object>();

        /// <summary>
        /// Selects the first entry, so the collection must not be empty; CriteriaCollection reads
        /// the field assigned on the line before. MagicObjectFilterFactory always puts its All
        /// entry first.
        /// </summary>
        public MagicObjectCriteriaFilter(ObservableCollection<object> criteriaCollection, FilterBase nextFilter) : base(nextFilter)
        {
            criterias = criteriaCollection;
            SelectedCriteria = CriteriaCollection[0];
        }

        public override ObservableCollection<object> CriteriaCollection
        {
            get { return criterias; }
        }

        public override bool? ShouldAccept(object obj)
        {
            var magicObject = (ITableElement)((HierarchyItemView)obj).Data;

            if (ComplexIsn.IsnIsForItemNotAvailable(magicObject.Isn))
                return false;

            // The Internal entry is recognised by its display string, not by its type; entries of
            // no handled kind, such as All, impose no restriction.
            if (SelectedCriteria.ToString().Equals(Studio.Properties.Resources.Internal_s))
            {
                if (((IComponentExposedItem)magicObject).ComponentGlobalIsn != 0)
                {
                    return false;
                }
            }
            else if (SelectedCriteria is Folder)
            {
                if (((Folder)SelectedCriteria).Isn != magicObject.HeaderIsn)
                {
                    return false;
                }
            }
            else if (SelectedCriteria is ComponentHeader)
            {
                if (((IComponentExposedItem)magicObject).ComponentGlobalIsn != ((ComponentHeader)SelectedCriteria).GlobalIsn)
                {
                    return false;
                }
            }

            return null;
        }

    }
}
