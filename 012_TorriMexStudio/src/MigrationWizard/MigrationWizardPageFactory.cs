/*
 * Creates wizard pages by reflection from PageType, passing the wizard data as the only
 * constructor argument, so each page type needs a public one-argument constructor.
 */
using System;
using TorriMex.Common.Wizard;

namespace TorriMex.Studio.MigrationWizard
{
    class MigrationWizardPageFactory : IWizardPageFactory
    {
        private object migrationWizardData;

        public Type PageType { get; set; }

        public MigrationWizardPageFactory(object migrationWizardData)
        {
            this.migrationWizardData = migrationWizardData;
        }

        #region IWizardPageFactory Members
        public IWizardPage CreateWizardPage()
        {
            // A type that does not implement IWizardPage yields null here.
            return Activator.CreateInstance(this.PageType, this.migrationWizardData) as IWizardPage;
        }
        #endregion
    }
}
