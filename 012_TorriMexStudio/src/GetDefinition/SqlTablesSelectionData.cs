/*
 * Lists the environment databases whose DBMS type can supply table definitions. SelectedDatabase
 * is not stored in this class: it lives on another object's property, named by a lambda. Setting
 * it writes through reflection and raises PropertyChanged with the new value attached.
 */
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace TorriMex.Studio.GetDefinition
{
  class SqlTablesSelectionData : INotifyPropertyChanged
  {
    KeyedTableElementCollection sqlDatabaseCollection;
    public KeyedTableElementCollection SqlDatabaseCollection
    {
      get
      {
        // Double-checked locking builds the list only once; later calls return the cached list
        // even if the environment databases change.
        if (sqlDatabaseCollection == null)
        {
          lock (this)
          {
            if (sqlDatabaseCollection == null)
            {
              sqlDatabaseCollection = new KeyedTableElementCollection();
              KeyedTableElementCollection environmentDatabaseCollection = Studio.Environment.StudioEnvironment.EnvironmentDatabaseCollection.EnvironmentDatabaseCollection.Items;
              if (environmentDatabaseCollection.Count > 0)
              {
                foreach (Studio.Environment.EnvironmentDatabase environmentDatabase in environmentDatabaseCollection)
                {
                  // The FMInfo collection is indexed by the numeric DbmsType. A database is kept
                  // only when that entry says it knows definitions and is an SQL table source.
                  FMInfo fmInfo = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)environmentDatabase.DbmsType];
                  if (fmInfo.KnowsDefinition && fmInfo.IsSQLTable)
                  {
                    sqlDatabaseCollection.Add(environmentDatabase);
                  }
                }
              }
            }
          }
        }
        return sqlDatabaseCollection;
      }
    }

    object boundData;
    PropertyInfo boundProperty;
    public EnvironmentDatabase SelectedDatabase
    {
      // Returns null when the bound property's value is not an EnvironmentDatabase.
      get { return boundProperty.GetValue(boundData, null) as EnvironmentDatabase; }
      set
      {
        boundProperty.SetValue(boundData, value, null);
        // Sends PropertyValueEventArgs carrying the new value; the old value is left null.
        OnPropertyChanged(nameof(SelectedDatabase), value);
      }
    }

    public SqlTablesSelectionData(object data, Expression<Func<object, object>> propertyExpression)
    {
      boundData = data;
      // The property is resolved once here, so data must be the object that owns it for every
      // later get and set.
      boundProperty = LambdaExpressionsUtils.GetPropertyInfo(propertyExpression);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
    protected void OnPropertyChanged(string propertyName, object newValue, object oldValue = null)
    {
      OnPropertyChanged(new PropertyValueEventArgs(propertyName, newValue, oldValue));
    }
    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, eventArgs);
      }
    }
  }
}
