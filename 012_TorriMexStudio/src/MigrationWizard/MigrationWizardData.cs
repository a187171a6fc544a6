/*
 * Holds the migration wizard's choices, shared by all pages. The constructor turns on backup
 * creation by default and sets ShouldAddUserFunctinality to the opposite of
 * IsDefaultComponentLoaded.
 */
using System;

namespace TorriMex.Studio.MigrationWizard
{
    public class MigrationWizardData
    {
        public MigrationWizardData(string pojectLocation, bool isDefaultComponentLoaded)
        {
            ProjectLocation = pojectLocation;

            // The default folder is a bck_ subfolder of the project path, stamped with the current
            // local time as MM-dd-yyyy_HH-mm-ss on a 24-hour clock.
            BackupLocation = ProjectLocation + @"\bck_" + DateTime.Now.ToString("MM-dd-yyyy_HH-mm-ss");
            CreateBackUp = true;
            IsDefaultComponentLoaded = isDefaultComponentLoaded;

            if (IsDefaultComponentLoaded)
                ShouldAddUserFunctinality = false;
            else
                ShouldAddUserFunctinality = true;

            ShouldDisplayLogFile = true;
        }


        public String ProjectLocation{get; private set;}
        public String BackupLocation{get; set;}
        public bool CreateBackUp{get; set;}
        public bool ShouldAddUserFunctinality{get; set;}
        public bool ShouldDisplayLogFile { get; set; }
        public bool IsDefaultComponentLoaded { get; private set; }
    }
}
