/*
 * Exposes fields of an untyped wizard data object as bindable properties. The constructor turns
 * each selector into a PropertyInfo, and every getter and setter then reads or writes the shared
 * object through reflection, so this class copies no values. Setters write and raise
 * PropertyChanged only when the new value differs from the current one. IsUserFunctionalityPresent
 * is read-only and reports the opposite of the wizard's IsDefaultComponentLoaded flag.
 */
using System;
using TorriMex.Common.Wizard;
using System.Linq.Expressions;
using TorriMex.Common.Utils;
using System.ComponentModel;
using System.Reflection;

namespace TorriMex.Studio.MigrationWizard
{
    #region Wizard Page Data

    public class MigrationWizardBackupPageData : INotifyPropertyChanged
    {
        private object migrationData;
        private PropertyInfo backupLocation;
        private PropertyInfo createBackup;
        private PropertyInfo shouldAddUserFunctinality;
        private PropertyInfo isDefaultComponentLoaded;

        public MigrationWizardBackupPageData(object data, Expression<Func<object, object>> backupLocation,
                                       Expression<Func<object, object>> createBackup,
                                       Expression<Func<object, object>> shouldAddUserFunctinality, 
                                       Expression<Func<object, object>> isDefaultComponentLoaded)
        {
            // Each selector is resolved once here, and later reads and writes use the stored
            // PropertyInfo rather than running the lambda.
            this.backupLocation = LambdaExpressionsUtils.GetPropertyInfo(backupLocation);
            this.createBackup = LambdaExpressionsUtils.GetPropertyInfo(createBackup);
            this.shouldAddUserFunctinality = LambdaExpressionsUtils.GetPropertyInfo(shouldAddUserFunctinality);
            this.isDefaultComponentLoaded = LambdaExpressionsUtils.GetPropertyInfo(isDefaultComponentLoaded);
            migrationData = data;

        }


        public String BackupLocation
        {
            // The as-cast yields null when the stored value is not a string.
            get { return backupLocation.GetValue(migrationData, null) as string; }
            set
            {
                // Setting the value already held neither writes nor notifies. Strings compare by
                // value, so an equal string held in a different instance also counts as unchanged.
                if (this.BackupLocation != value)
                {
                    backupLocation.SetValue(migrationData, value, null);
                    OnPropertyChanged("BackupLocation");
                }
            }
        }
        public bool CreateBackup
        {
            // The unboxing cast requires the target property to hold a bool, and any other value
            // throws.
            get { return (bool)createBackup.GetValue(migrationData, null); }
            set
            {
                if (this.CreateBackup != value)
                {
                    createBackup.SetValue(migrationData, value, null);
                    OnPropertyChanged("CreateBackup");
                }
            }
        }
        public bool ShouldAddUserFunctinality
        {
            get { return (bool)shouldAddUserFunctinality.GetValue(migrationData, null); }
            set
            {
                if (this.ShouldAddUserFunctinality != value)
                {
                    shouldAddUserFunctinality.SetValue(migrationData, value, null);
                    OnPropertyChanged("ShouldAddUserFunctinality");
                }
            }
        }
        public bool IsUserFunctionalityPresent
        {
            // No PropertyChanged is raised for this property, so bindings keep the value they
            // first read.
            get { return !((bool)isDefaultComponentLoaded.GetValue(migrationData, null)); }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            var handlers = this.PropertyChanged;
            if (handlers != null)
            {
                handlers.Invoke(this, eventArgs);
            }
        }

        #endregion
    }

    #endregion
}
