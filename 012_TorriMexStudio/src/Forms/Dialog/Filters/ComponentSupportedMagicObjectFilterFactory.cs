/*
 * Builds the criteria list for a picker that narrows objects by owning component. After the
 * inherited All entry it adds an Internal entry, then the folders when showFolders is set, then
 * each loaded component header of type Magic. The filter chain itself comes from the base factory,
 * with the selectable-item option and the criteria switch both passed as false.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using System.Linq;

namespace TorriMex.Studio.Forms.Dialog.Filters
{
    class ComponentSupportedMagicObjectFilterFactory : MagicObjectFilterFactory
    {
        private readonly bool showFolders;

        public ComponentSupportedMagicObjectFilterFactory(ZoomType type, bool showFolders = true, bool showEmptyHeaders = false)
            : base(type, showEmptyHeaders, false, false)
        {
            this.showFolders = showFolders;
        }

        /// <summary>
        /// Resulting order, for example with two folders and one loaded component: All, Internal,
        /// folder, folder, component.
        /// </summary>
        protected override void AddCriterias()
        {
            Criterias.Add(new CriteriaItem(Resources.Internal_s));
            if (showFolders)
            {
                base.AddCriterias();
            }

            var components = ProjectManager.Instance.
                MainComponent.ComponentsRepository.Items.Where(x => x is ComponentHeader);

            // Headers of other component types, and headers not yet loaded, are skipped.
            foreach (var component in components)
            {
                if (((ComponentHeader)component).Type != com.torrimex.util.CompTypes.Magic
                    || !((ComponentHeader)component).IsLoaded)                    
                    continue;

                ProjectManager.Instance.GetComponent(((ComponentHeader)component).GlobalIsn);

                Criterias.Add(component);
            }
        }
    }
}
