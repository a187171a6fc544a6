using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Torrimex.iBolt.Common.APIManagement
{
    /// <summary>
    /// Raises PropertyChanged by name or by a property expression such as () => SelectedEndpoint.
    /// </summary>
    [Serializable]
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
