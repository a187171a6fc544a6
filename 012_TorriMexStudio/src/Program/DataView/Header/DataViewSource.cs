/*
 * Defines the abstract data-source header, whose data object is the DataviewSrc found in the task
 * by the flow's object ISN. It also defines the main-source header derived from it, which takes
 * its source, key, key expression and alternate name directly from the task's TskrData. The
 * main-source header shows a placeholder name when no source is referenced and appears as the
 * AUTO_LINK header type. Both share the ten data-source property types and the generic
 * DataViewHeaderPropertyFactory, built once per header on first request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using com.torrimex.util;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using System.Linq.Expressions;


namespace TorriMex.Studio.Program.DataView.Header
{
    #region DataViewMainSource
    class DataViewMainSource : DataViewSource
    {
        public DataViewMainSource(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn) { }

        #region UI Virtual Properties

        #region PropertyUsedInHashCode
        [PropertyUsedInHashCode]
        public override bool IsNameFromSource
        {
            get
            {
                // True only when no alternate main-source name is stored and the shown name equals
                // the referenced source definition's name, or the empty string when nothing is
                // referenced.
                return (Task.TskrData.MainDbAltName.Length == 0) &&
                       (Name == (DbhSource.HasReferencedElement ? ((DataSourceDefinition)DbhSource.ReferencedElement).Name : ""));
            }
        }
        #endregion

        public override string Name
        {
            get
            {
                string memoName = "";
                // Order matters: a missing source wins over any stored alternate name, so while
                // nothing is referenced the placeholder text is returned even if MainDbAltName is
                // set. Otherwise an empty alternate name falls back to base.Name.
                if (!DbhSource.HasReferencedElement)
                    memoName = Studio.Properties.Resources.No_Main_Source_s;
                else if (Task.TskrData.MainDbAltName.Length == 0)
                    memoName = base.Name;
                else
                    memoName = Task.TskrData.MainDbAltName;
                return memoName;
            }
            set
            {
                // The trimmed value is compared with the shown name, so re-entering the same text
                // with trailing spaces leaves MainDbAltName untouched and raises no notifications.
                // With no source referenced, the comparison is against the placeholder text.
                string sOldName = Name;
                string sNewName = value.TrimEnd();
                if (!sNewName.Equals(sOldName))
                {
                    Task.TskrData.MainDbAltName = sNewName;
                    OnPropertyChanged("Name");
                    OnPropertyChanged("PropList");
                }
            }
        }
		#region PropertyUsedInHashCode
        [PropertyUsedInHashCode]
        public override ComponentElementReference DbhSource
        {
            // Source and key come from the task's TskrData, even though DataObject still returns
            // the DataviewSrc lookup inherited from DataViewSource.
            get { return Task.TskrData.MainDb; }
        }

        [PropertyUsedInHashCode]
        public override ComponentElementReference DbhKey
        {
            get { return Task.TskrData.MainDbKey; }
        }

        [PropertyUsedInHashCode]
        public override DataElementReference KeyExpression
        {
            // The key expression is read from TskrDataManager.Element rather than from TskrData.
            get { return Task.TskrDataManager.Element.Key_Exp; }
        }

		#endregion

        public override string ObjectType
        {
            get { return Studio.Properties.Resources.MainSource_s; }
        }            
        
	
        public override DataViewHeaderType DataView_GetDataViewHeaderType
        {
            get { return DataViewHeaderType.AUTO_LINK; }
        }
        #endregion

        /// <summary>
        /// Convert the dll element into c# element.
        /// </summary>
        protected override void ConvertFromDllElement(TASK_LINE_INFO dllElement)
        {
            base.ConvertFromDllElement(dllElement);
            // Callbacks are registered after the base conversion from the DLL element, as in the
            // begin-link header.
            RegisterValueSetterCallback(x => ((DataViewMainSource)x).DbhKey);
            RegisterValueSetterCallback(x => ((DataViewMainSource)x).DbhSource);
        }
    }
    #endregion DataViewMainSource

    public abstract class DataViewSource : DataViewHeader
    {
        #region Fields
        /// <summary>
        /// Shared by data-source headers through VirtualPropertiesPartialCollection. Each entry has
        /// a description in DataViewHeaderPropertyFactory.
        /// </summary>
        private readonly HashSet<PropType> props = new HashSet<PropType>()
        {
           PropType.DataSrcNum,
           PropType.DataSrcDesc,
           PropType.Access,
           PropType.ShareMode,
           PropType.OpenMode,
           PropType.Cache,
           PropType.IdentifyModifiedRow,
           PropType.DataSourceName,
           PropType.XmlSrcVariable,
           PropType.Index
        };
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DataViewSource" /> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="parentTaskLine">The parent task line.</param>
        /// <param name="flw">The information (flow).</param>
        /// <param name="headerIsn">The header isn.</param>
        public DataViewSource(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn) { }

        #endregion

        #region UI Virtual Properties

        #region PropertyUsedInHashCode

        [PropertyUsedInHashCode]
        public override INotifyPropertyChanged DataObject
        {
            // Looked up on each access from Task.DataviewSrcCollection, so it reflects the
            // collection's current entry for Flw.ObjectIsn.
            get { return (DataviewSrc)Task.DataviewSrcCollection.ByIsn(Flw.ObjectIsn); }
        }

        #endregion

        public DataviewSrc DataviewSrc
        {
            get { return (DataviewSrc) DataObject; }
        }
        #region PropertyUsedInHashCode

        public override ModelType PropertyListModel
        {
            get { return ModelType.DataSource; }
        }

        #endregion

        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                // Created lazily and cached in propertyFactory, so the descriptions are built once
                // per header.
                if (propertyFactory == null)
                {
                    propertyFactory = new DataViewHeaderPropertyFactory(this);
                }
                return propertyFactory;
            }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get { return props; }
        }

        #endregion

    }
}
