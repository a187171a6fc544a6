/*
 * Holds the editable state of one line manipulation dialog: the From and To element references,
 * plus texts and visibility that differ when LineManipulationType is insert. The constructor hooks
 * a callback into the From reference. When From gets a new value, the callback passes it through
 * PropertyChangeDelegate to PropertyChangeCallback, which copies it into To while To is still
 * unset. The dialog provider later reads the DisplayIndex of From and To to order, check and
 * perform the manipulation.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace TorriMex.Studio.LineManipulation
{
    /// <summary>
    /// Every line manipulation screen has a specific instance of this class.
    /// This instance holds all the properties which manipulate this screen.
    /// </summary>
    public class LineManipulationData : INotifyPropertyChanged
    {
        public LineManipulationType LineManipulationType;
        public IMultipleElementManagerViewModel MultipleElementManagerViewModel;
        private DataElementCollection DataElementCollection;

        /// <summary>
        /// Backing field of From. It must be assigned before RegisterValueSetterCallback runs,
        /// because that method reads the current value of the From property.
        /// </summary>
        public ElementReferenceBase from;

        /// <summary>
        /// To: raised from this object's internal properties to page using UI screen accessor
        /// </summary>
        public ElementReferenceBase To { set; get; }
        
        /// <summary>
        /// From: raised from this object's internal properties to page using UI screen accessor
        /// </summary>
        public ElementReferenceBase From 
        {
            get { return from; }
        }
       
        /// <summary>
        /// Comment: raised from this object's internal properties to page using UI screen accessor
        /// </summary>
        public string Comment { set; get; }

        public string FromText { set; get; }
        
        public bool ToEntryVisiable { set; get; }

        public ZoomType CollectionZoomType
        {
            get
            {
                // Recomputed from the manager's DllObjectType on every read; the setter ignores
                // any value written to it.
                return ProjectManager.GetZoomTypeByDllObjectType(MultipleElementManagerViewModel.MultipleElementManager.DllObjectType);
            }
            set
            {
                // Do nothing
            }
        }

        public LineManipulationData(IMultipleElementManagerViewModel MultipleElementManagerViewModel, LineManipulationType manipulationType)
        {
            this.LineManipulationType = manipulationType;
            this.MultipleElementManagerViewModel = MultipleElementManagerViewModel;
            this.DataElementCollection = MultipleElementManagerViewModel.DataElementCollection;
            from = MultipleElementManagerViewModel.GetElementReference(null);
            // Only the property name is taken from the expression. The callback is stored on the
            // From reference itself, so later edits to From raise PropertyChangeDelegate with the
            // name "From".
            RegisterValueSetterCallback(lambda => ((LineManipulationData)lambda).From);
            To = MultipleElementManagerViewModel.GetElementReference(null);
            if (manipulationType == LineManipulationType.insert)
            {
                Comment = Properties.Resources.EntrySelection_s;
            }
            else
            {
                Comment = Properties.Resources.RangeSelection_s;
            }
            FromText = manipulationType == LineManipulationType.insert ? Properties.Resources.ByEntry_s : Properties.Resources.FromEntry_s;
            // For insert only one entry is used, so the To field is hidden and the entry wording
            // is used; the other types show a from–to range.
            ToEntryVisiable = !(manipulationType == LineManipulationType.insert);
            // Subscribed last. The handler built by GetPropChgHandler reads PropertyChangeDelegate
            // on each call, so any value change before this line is skipped by its null check.
            PropertyChangeDelegate += PropertyChangeCallback;
        }

        public void PropertyChangeCallback(object sender, string propertyName, object newValue)
        {
            LineManipulationData data = sender as LineManipulationData;
            if (propertyName.Equals("From"))
            {
                // A DisplayIndex of 0 means To has not been chosen yet, and then To follows From.
                // For example, picking From row 4 also sets To to row 4, while a To already set to
                // 9 is kept.
                if (data.To.DisplayIndex == 0)
                {
                    data.To.SetReferencedElementKey(newValue);
                }
            }
        }

        protected void RegisterValueSetterCallback(Expression<Func<object, object>> expression)
        {
            // The lambda must be a property access on LineManipulationData; the current value of
            // that property is taken as a ValueSetter and receives the callback.
            PropertyInfo prop = LambdaExpressionsUtils.GetPropertyInfo(expression);
            ValueSetter valueSetter = prop.GetValue(this, null) as ValueSetter;
            valueSetter.ValueSetterCallback = GetPropChgHandler(prop.Name);
        }

        protected Action<object> GetPropChgHandler(string propName)
        {
            // The closure keeps propName and calls PropertyChangeDelegate with this object as the
            // sender. It does so only while handlePropChanged is true and a delegate is attached.
            return (newValue) =>
            {
                if (handlePropChanged && PropertyChangeDelegate != null)
                {
                    PropertyChangeDelegate(this, propName, newValue);
                }
            };
        }

        public PropertyChangeCallback PropertyChangeDelegate
        {
            get;
            set;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Gate checked by every handler made in GetPropChgHandler; while it is false, value
        /// changes are not forwarded.
        /// </summary>
        private bool handlePropChanged = true;

        /// <summary>
        /// raised when a property value is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // INotifyPropertyChanged Members
    }
}
