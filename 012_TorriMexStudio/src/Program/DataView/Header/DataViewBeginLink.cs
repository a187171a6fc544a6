/*
 * Represents a data-view header line that opens a link to another data source. Its state comes
 * from the Link found in the task's link collection by the flow's object ISN. Name, source, key
 * and direction are all read from that Link, and an alternate name stored on the Link overrides
 * the inherited name. The link mode decides which header type the line shows.
 * DataViewLinkPropertyFactory extends the generic header property descriptions with the link-only
 * Direction, ReturnValue and EvaluateLink entries. Value-setter callbacks for DbhKey and DbhSource
 * are registered only after the base conversion from the DLL element has run.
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
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using System.Linq.Expressions;
using System.Linq;

namespace TorriMex.Studio.Program.DataView.Header
{
    #region DataViewBeginLink
    public class DataViewBeginLink : DataViewHeader
	{
		#region Fields

		/// <summary>
		/// Property types this header exposes through VirtualPropertiesPartialCollection: the ten
		/// shared with data-source headers plus Direction, ReturnValue, EvaluateLink and Condition.
		/// </summary>
		private readonly HashSet<PropType> props = new HashSet<PropType>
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
			PropType.Index,
            PropType.Direction,
            PropType.ReturnValue,
            PropType.EvaluateLink,
            PropType.Condition            
		};
		#endregion

		#region Ctor

		public DataViewBeginLink(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
			: base(task, parentTaskLine, flw, headerIsn) { }
   
		#endregion

        #region UI Virtual Properties

	    public override bool IsContainer
	    {
	        get { return true; }
	    }

	    #region PropertyUsedInHashCode?

	    [PropertyUsedInHashCode]
        public override INotifyPropertyChanged DataObject
        {
            // The Link is looked up on every access rather than cached, so Link and every property
            // built on it follow the current contents of Task.linkCollection. The cast expects the
            // entry for this ISN to be a Link.
            get { return (Link)Task.linkCollection.ByIsn(Flw.ObjectIsn); }
        }

        public Link Link
        {
            get { return (Link)DataObject; }
        } 

        [PropertyUsedInHashCode]
        public override bool IsNameFromSource
        {
            get
            {
                // True only when no alternate name is set and the shown name equals the referenced
                // data source definition's name, or the empty string when nothing is referenced.
                // For example, with AltDbhName empty and base.Name "Orders" matching a source
                // named "Orders", this returns true.
                return (Link.AltDbhName.Length == 0) &&
                    (Name == (DbhSource.HasReferencedElement ? ((DataSourceDefinition)DbhSource.ReferencedElement).Name : ""));
            }
        }
        #endregion

        public override string Name
        {
            get
            {
                // Falls back to the inherited name whenever the Link holds no alternate name, so
                // an empty AltDbhName means the default name is shown.
                string sAltName = "";
                sAltName = Link.AltDbhName;
                if (sAltName.Length == 0)
                    sAltName = base.Name;
                return sAltName;
            }
            set
            {
                // The new value is trimmed at the end and compared with the name currently shown,
                // which may be the inherited one. Typing "Orders  " when Name is already "Orders"
                // changes nothing, while any other text is stored as AltDbhName and raises Name
                // and PropList changes. Storing an empty string makes the getter fall back to
                // base.Name again.
                string sOldName = Name;
                string sNewName = value.TrimEnd();
                if (!sNewName.Equals(sOldName))
                {
                    Link.AltDbhName= sNewName;
                    OnPropertyChanged("Name");
                    OnPropertyChanged("PropList");
                }
            }
        }
        #region PropertyUsedInHashCode
        [PropertyUsedInHashCode]
        public override ComponentElementReference DbhSource
        {
            get { return Link.dbh; }
        }

        #endregion
        public override ComponentElementReference DbhKey
        {
            get { return Link.LinkKey; }
        }

        #region PropertyUsedInHashCode?
        [PropertyUsedInHashCode]
	    public override LDir DirectionSelectedValue
	    {
            get { return Link.Dir; }
	        set
	        {
	            // Notifications go out only on a real change, and DirectionIsDefault is raised too
	            // because it is derived from this value.
	            if (Link.Dir != value)
	            {
	                Link.Dir = value;
                    OnPropertyChanged("DirectionIsDefault");
	                OnPropertyChanged("DirectionSelectedValue");
	            }
	        }
	    }
        #endregion

	    public override bool DirectionIsShownInLine
	    {
            // Direction appears on the line only for the Append, Upd and Add link modes.
            get { return (Link.Mode == LnkMode.Append || Link.Mode == LnkMode.Upd || Link.Mode == LnkMode.Add); }
	    }

	    public override bool DirectionIsDefault
	    {
            // Only LDir.Both counts as the default direction.
            get { return DirectionSelectedValue == LDir.Both; }
	    }

        public DataViewHeaderType GetLinkDspCode()
        {
            // A missing Link yields Unknown. Any mode other than Append, Upd, Add, New or Cond
            // keeps the initial Remark.
            if (Link == null)
                return DataViewHeaderType.Unknown;

            var linkType = DataViewHeaderType.Remark;
            
            switch (Link.Mode)
            {
                case LnkMode.Append:
                    linkType = DataViewHeaderType.Link;
                    break;
                case LnkMode.Upd:
                    linkType = DataViewHeaderType.UPD;
                    break;
                case LnkMode.Add:
                    linkType = DataViewHeaderType.ADD;
                    break;
                case LnkMode.New:
                    // New mode is shown as JOIN and Cond as LEFT_JOIN.
                    linkType = DataViewHeaderType.JOIN;
                    break;
                case LnkMode.Cond:
                    linkType = DataViewHeaderType.LEFT_JOIN;
                    break;
            }
            return linkType;
        }

	    public override DataViewHeaderType DataView_GetDataViewHeaderType
	    {
		    get { return GetLinkDspCode(); }
	    }

        public override string ObjectType
        {
            get { return Studio.Properties.Resources.Link_s; }
        }
        #region PropertyUsedInHashCode?

        public override ModelType PropertyListModel
        {
            get { return ModelType.LinkSource; }
        }
        #endregion

        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                // The factory is created on first use and cached in propertyFactory, so later
                // calls reuse the same instance with its descriptions.
                if (propertyFactory == null)
                {
                    propertyFactory = new DataViewLinkPropertyFactory(this);
                }
                return propertyFactory;
            }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get { return props; }
        }

        #endregion

        /// <summary>
        /// Convert the dll element into c# element.
        /// </summary>
        /// <param name="dllElement">The DLL element.</param>
        protected override void ConvertFromDllElement(TASK_LINE_INFO dllElement)
        {
            // Base conversion runs first, and the value-setter callbacks for DbhKey and DbhSource
            // are registered afterward through expressions on DataViewBeginLink.
            base.ConvertFromDllElement(dllElement);
            RegisterValueSetterCallback(x => ((DataViewBeginLink)x).DbhKey);
            RegisterValueSetterCallback(x => ((DataViewBeginLink)x).DbhSource);
        }
    }
    #endregion

    #region DataViewLinkPropertyFactory
    class DataViewLinkPropertyFactory : DataViewHeaderPropertyFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataViewLinkPropertyFactory" /> class.
        /// </summary>
        /// <param name="line">The line.</param>
        public DataViewLinkPropertyFactory(DataViewHeader line)
            : base(line)
        {
            // The base constructor has already filled the shared descriptions, so the entries set
            // here are added on top of them.
            InitPropertyDescriptions();
        }

        /// <summary>
        /// Init property with value and expression.
        /// </summary>
        private void InitPropertyDescriptions()
        {
            // Direction binds to DirectionSelectedValue on the header. ReturnValue and
            // EvaluateLink go through DataObject, which is the Link, to its ReturnVar key and to
            // Eval_Cond.
            propertyDescriptions[PropType.Direction] = new PropertyDescription { ValuePropertyName = "DirectionSelectedValue" };

            propertyDescriptions[PropType.ReturnValue] = new PropertyDescription { ValuePropertyName = "DataObject.ReturnVar.ReferencedElementKey" };

            propertyDescriptions[PropType.EvaluateLink] = new PropertyDescription { ValuePropertyName = "DataObject.Eval_Cond" };
        }

    }
    #endregion
}
