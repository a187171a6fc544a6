/*
 * View data for picking an environment database. It lists the databases that pass the SQL filter,
 * and it reads and writes the selected one on another object through a property named by a lambda.
 * The constructor resolves that property and, when nothing is selected yet, selects the first
 * listed database. Writes go straight to the bound object and raise change notification, and
 * Refresh raises it again when the bound object changed elsewhere.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using System;

namespace TorriMex.Studio.GetDefinition
{
  class DatabaseSelectionData : INotifyPropertyChanged
  {
    /// <summary>
    /// Filled once on first read and reused afterwards.
    /// </summary>
    KeyedTableElementCollection databaseCollection;

    public KeyedTableElementCollection DatabaseCollection
    {
      get
      {
        if (databaseCollection == null)
        {
          // The lock with a second null check lets only one thread fill the collection.
          lock (this)
          {
            if (databaseCollection == null)
            {
              databaseCollection = new KeyedTableElementCollection();
              foreach (EnvironmentDatabase environmentDatabase in StudioEnvironment.EnvironmentDatabaseCollection.EnvironmentDatabaseCollection.Items)
              {
                if (environmentDatabase.IsApplicable(DatabaseFilters.Sql))
                {
                  databaseCollection.Add(environmentDatabase);
                }
              }
            }
          }
        }

        return databaseCollection;
      }
    }

    private readonly object boundData;

    /// <summary>
    /// Resolved once from the constructor's expression; the wizard binds it to
    /// GetDefinitionData.Database.
    /// </summary>
    private readonly PropertyInfo selectedDatabaseProperty;
    public EnvironmentDatabase SelectedDatabase
    {
      get
      {
        // A value that is not an EnvironmentDatabase reads as null.
        return selectedDatabaseProperty.GetValue(boundData, null) as EnvironmentDatabase;
      }

      set
      {
        selectedDatabaseProperty.SetValue(boundData, value, null);
        OnPropertyChanged("SelectedDatabase");
      }
    }

    public DatabaseSelectionData(object data, Expression<Func<object, object>> selectedDatabasePropertyExpression)
    {
      boundData = data;
      selectedDatabaseProperty = LambdaExpressionsUtils.GetPropertyInfo(selectedDatabasePropertyExpression);

      // Example: with nothing bound yet and three databases listed, the first one is written to
      // the bound object, which also raises SelectedDatabase.
      if (SelectedDatabase == null && DatabaseCollection.Count > 0)
      {
        SelectedDatabase = (EnvironmentDatabase)DatabaseCollection[0];
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, eventArgs);
      }
    }

    /// <summary>
    /// Handles changes to data outside of this data object that affects the
    /// properties of this class.
    /// </summary>
    public void Refresh()
    {
      OnPropertyChanged("SelectedDatabase");
    }
  }
}
