/*
 * Holds one search hit for data binding: BPName, flow, step, object type and name, instance count,
 * description and document link. The setters raise PropertyChanged so bound views can refresh.
 * NavigateTo raises the Navigate event and leaves the navigation itself to the event's
 * subscribers.
 */
using System;
using System.Windows;
using Torrimex.iBolt.Common.StudioError;

namespace Torrimex.iBolt.Common.Search
{
    public class SearchResult : System.ComponentModel.INotifyPropertyChanged
    {
        private int numOfInstances;
        private string bPName;
        private string objectType;
        private string objectName;
        private string flowName;
        private string stepName;
        private string description;
        private string documentUrl;

        #region Constructors
        public SearchResult()
        {
        }

        /// <summary>
        /// Copies all eight backing fields and IsFromDisabledFlow. NavigationArgs gets a new
        /// NavigateArgs built from the source's, or stays null when the source has none. Index is
        /// not copied, and neither are the subscribers of Navigate or PropertyChanged.
        /// </summary>
        public SearchResult(SearchResult cloned)
        {
            bPName = cloned.bPName;
            description = cloned.description;
            documentUrl = cloned.documentUrl;
            flowName = cloned.flowName;
            NavigationArgs = cloned.NavigationArgs == null ? null : new NavigateArgs(cloned.NavigationArgs);
            objectName = cloned.objectName;
            numOfInstances = cloned.numOfInstances;
            objectType = cloned.objectType;
            stepName = cloned.stepName;
            IsFromDisabledFlow = cloned.IsFromDisabledFlow;
        }
        #endregion

        public event EventHandler<EventArgs> Navigate;

        #region Properties

        /// <summary>
        /// Index, IsFromDisabledFlow and NavigationArgs raise no PropertyChanged event when set.
        /// </summary>
        public int Index { get; set; }
        public bool IsFromDisabledFlow { get; set; }

        /// <summary>
        /// ObjectFullName depends on both the count and the name. So this setter and the ObjectName
        /// setter notify under "ObjectFullName" rather than their own property names.
        /// </summary>
        public int NumOfInstances
        {
            get { return numOfInstances; }
            set
            {
                numOfInstances = value;
                OnPropertyChanged("ObjectFullName");
            }
        }

        public string ObjectName
        {
            get { return objectName; }
            set
            {
                objectName = value;
                OnPropertyChanged("ObjectFullName");
            }
        }

        /// <summary>
        /// Has no backing field. It is rebuilt on every read from ObjectName and NumOfInstances by
        /// the shared PaneResultHelper instance.
        /// </summary>
        public string ObjectFullName
        {
            get
            {
                return Utilities.PaneResultHelper.Instance.GetNamePlusAmount(ObjectName, NumOfInstances, false);
            }
        }
        public string ObjectType
        {
            get { return objectType; }
            set
            {
                objectType = value;
                OnPropertyChanged("ObjectType");
            }
        }

        public NavigateArgs NavigationArgs { get; set; }

        public string BPName
        {
            get { return bPName; }
            set
            {
                bPName = value;
                OnPropertyChanged("BPName");
            }
        }
        public string FlowName
        {
            get { return flowName; }
            set
            {
                flowName = value;
                OnPropertyChanged("FlowName");
            }
        }

        public string StepName
        {
            get { return stepName; }
            set
            {
                stepName = value;
                OnPropertyChanged("StepName");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public string DocumentUrl
        {
            get { return documentUrl; }
            set
            {
                documentUrl = value;
                OnPropertyChanged("DocumentUrl");
            }
        }
        #endregion

        /// <summary>
        /// Raises Navigate with this result as sender, so a handler can read its NavigationArgs.
        /// With no subscribers it does nothing.
        /// </summary>
        public void NavigateTo()
        {
            if (Navigate != null)
            {
                Navigate(this, new EventArgs());
            }
        }

        #region Property change notification

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Raises listener about the change.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
