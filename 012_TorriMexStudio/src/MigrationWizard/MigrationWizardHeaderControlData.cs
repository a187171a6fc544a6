/*
 * Holds the header text for wizard pages, taken from the Settings_s resource on creation.
 */
using TorriMex.Studio.Utils;
using System.Linq.Expressions;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.MigrationWizard
{
    #region Data

    internal class MigrationWizardHeaderControlData
    {
        public MigrationWizardHeaderControlData()
        {
            HeaderData = Properties.Resources.Settings_s;
        }

        public string HeaderData { get; set; }
    }

    #endregion
}
