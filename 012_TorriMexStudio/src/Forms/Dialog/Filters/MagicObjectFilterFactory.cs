/*
 * Builds the filter chain for a picker of one kind of object, chosen by zoom type. Unless criteria
 * are disabled or the kind is menus, it fills a criteria list with an All entry, then the kind's
 * folders or whatever a subclass adds. It then puts a MagicObjectCriteriaFilter ahead of a
 * NameFilter, wrapped in a HeaderFilter and, for models or when asked, a SelectableItemFilter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.CRR;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    public class MagicObjectFilterFactory: IFilterFactory
    {
        #region Members
        protected ZoomType zoomType; 
        private bool showEmptyHeaders;
        private bool canUseSelectableItemFilter;
        private bool disableCriterias;
        #endregion  Members

        #region Properties
        /// <summary>
        /// Starts with the All entry; AddCriterias only appends, so All stays first and becomes the
        /// criteria filter's initial selection.
        /// </summary>
        protected List<object> Criterias = new List<object>
        { new CriteriaItem(Studio.Properties.Resources.All_s)};
        #endregion Properties

        #region Ctor
        public MagicObjectFilterFactory(ZoomType zoomType, bool showEmptyHeaders,
                                        bool canUseSelectableItemFilter, bool disableCriterias)
        {
            this.zoomType = zoomType;
            this.showEmptyHeaders = showEmptyHeaders;
            this.canUseSelectableItemFilter = canUseSelectableItemFilter;
            this.disableCriterias = disableCriterias;
        }
        #endregion Ctor

        #region Methods
        public virtual FilterBase CreateFilter()
        {
            DllObjectType objectType = ZoomTypeToDllObjectTypeConversion.GetRelatedDllObjectType(zoomType);
            
            // Menus and disabled criteria get a fixed chain with no criteria and with false passed
            // to the HeaderFilter in place of showEmptyHeaders.
            if (disableCriterias || objectType == DllObjectType.Menus)
            {
                return new SelectableItemFilter(new HeaderFilter(new NameFilter(null), false));
            }
            AddCriterias();
            // The filter receives a copy of the list, so later changes to Criterias do not reach
            // it.
            FilterBase nameFilter = new MagicObjectCriteriaFilter(new ObservableCollection<object>(Criterias), new NameFilter(null));

            if (objectType == DllObjectType.Models || canUseSelectableItemFilter)
            {
                return new HeaderFilter(new SelectableItemFilter(nameFilter), showEmptyHeaders);
            }
            return new HeaderFilter(nameFilter, showEmptyHeaders);
        }

        /// <summary>
        /// Appends the folders of the element manager for this zoom type's object kind; that
        /// manager must be a MultipleElementManager that is also a RepositoryBase.
        /// </summary>
        protected virtual void AddCriterias()
        {
            ((TorriMex.Studio.Repositories.RepositoryBase)((MultipleElementManager)ProjectManager.Instance.
                MainComponent.GetElementManager(ZoomTypeToDllObjectTypeConversion.GetRelatedDllObjectType(zoomType), true))).
                FolderCollection.Items.ToList().ForEach(x => Criterias.Add(x));
        }
        #endregion Methods
    }
}
