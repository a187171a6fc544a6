/*
 * Repository row for one component in the CRR list, mapped to and from the DLL struct ComponentH
 * by ConvertFromDllElement and ConvertToDllElement. Two DLL-backed parts are created on first
 * access. One is the property details, built by CreatePropDetails as the XPA or .NET variant
 * according to type. The other is the exposed items collection, which IsExposedItem searches.
 * LoadComponent opens the details, loads or reloads the component through StudioDllWrapper and
 * reads the returned MESSAGE_INFO to set IsLoaded and ErrorMessage. IsLoaded drives
 * DisplayErrorIndicator. Changes that the details report with a new value are passed on as this
 * object's own property changes. CloseConnection closes whichever parts exist.
 */
using log4net;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Repositories.CRR
{
	public class ComponentHeader : RepositoryItem<ComponentH>, IItemName
	{
		private static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// GlobalIsn identifies the component in the DLL: it opens ExposedItemCollection and is the
        /// key the exposed items dialog uses in ComponentMap.
        /// </summary>
        public int GlobalIsn { get; set; }
        private string name;
        private bool isLoaded;
        private string description;
        private com.torrimex.util.CompTypes type;
        private string errorMessage;
        private bool displayErrorIndicator;
        private SingleElementManager<ComponentPropDetailsBase> compPropDetails;
        private DataElementCollection exposedItemsCollection;

        #region Properties
        public virtual log4net.ILog Log { get { return log; } }
        public override int HeaderIsn { get; set; }
        /// <summary>
        /// Handle is this object's hash code. It is the handle passed to every Open, Reload and
        /// Load call made for this header.
        /// </summary>
        public int Handle { get { return GetHashCode(); } }


        [ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
        [Utils.PropertyUsedInHashCode]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                string oldValue = Name;
                // The value is trimmed at the end, so a null value throws here. For example,
                // setting "Orders  " stores "Orders".
                string newValue = value.TrimEnd();

                // Events fire only when the trimmed value differs from the stored one. When name
                // is still null, Equals returns false, so the first assignment always raises
                // events.
                if (!newValue.Equals(oldValue))
                {
                    name = newValue;
                    OnPropertyChanged("Name");
                    // PropList is notified as well because the property list title is the Name.
                    OnPropertyChanged("PropList");
                }
            }
        }

        public bool IsLoaded
        {
            get
            {
                return isLoaded;
            }
            set
            {
                isLoaded = value;
                // The indicator shows only for a header that failed to load and has a FilePath. A
                // header with an empty path never shows it, even when not loaded.
                DisplayErrorIndicator = (!isLoaded && !IsEmpty);
            }
        }

        /// <summary>
        /// The second column should be the Description.
        /// </summary>
        [ColumnProperties(DisplayIndex = 2, ControlType = ControlTypes.TextBlock, IsVisible = true, LayoutWeight = 3)]
        [Utils.PropertyUsedInHashCode]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// The third column should be the Exposed Type.
        /// </summary>
        [ColumnProperties(DisplayIndex = 3, ControlType = ControlTypes.ComboBox, IsVisible = true)]
        [Utils.PropertyUsedInHashCode]
        public com.torrimex.util.CompTypes Type
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("Type", type);
            }
        }

        [ColumnProperties(DisplayIndex = 4, IsVisible = true, LayoutWeight = 3, MaxLength = 1000)]
        [Utils.PropertyUsedInHashCode]
        public override string Comment { get; set; }

        public string FilePath { get; set; }
        /// <summary>
        /// An empty or null FilePath marks the header as empty, which suppresses
        /// DisplayErrorIndicator.
        /// </summary>
        public bool IsEmpty { get { return string.IsNullOrEmpty(FilePath); } }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public bool DisplayErrorIndicator
        {
            get { return displayErrorIndicator; }
            set
            {
                displayErrorIndicator = value;
                OnPropertyChanged("DisplayErrorIndicator");
            }
        }

		/// <summary>
		/// Only the parts that have already been created are closed. Calling this method does not
		/// create them.
		/// </summary>
		public void CloseConnection()
		{
			if (compPropDetails != null)
			{
				compPropDetails.Close();
			}
			if (exposedItemsCollection != null)
			{
				exposedItemsCollection.Close();
			}
		}

        #endregion Properties

        /// <summary>
        /// Gets the component element
        /// </summary>
        public SingleElementManager<ComponentPropDetailsBase> CompPropDetails
        {
            get
            {
                if (compPropDetails == null)
                {
					// The manager is given CreatePropDetails as its factory. That method chooses
					// the details class from the type field when it runs, so type must already be
					// set.
					compPropDetails = new SingleElementManager<ComponentPropDetailsBase>(CreatePropDetails, DllObjectType.ComponentPropDetails, Log);
                }
                return compPropDetails;
            }
            set { compPropDetails = value; }
        }

        public DataElementCollection ExposedItemCollection
        {
            get
            {
				if (exposedItemsCollection == null)
				{
					// Each element of the collection starts as a new ComponentObject.
					exposedItemsCollection = new DataElementCollection((h, i) => new ComponentObject(), Log);
					// Open must come before InitData, because it ties the collection to this
					// header's Handle and GlobalIsn.
					exposedItemsCollection.Open(Handle, GlobalIsn, DllObjectType.ComponentObject);
					exposedItemsCollection.InitData();
				}

                return exposedItemsCollection;
            }
        }

        public override ModelType PropertyListModel
        {
            get
            {
                // Reading the property list model or factory goes through CompPropDetails.Element,
                // which creates the details manager if it does not exist yet.
                return CompPropDetails.Element.PropertyListModel;
            }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                return CompPropDetails.Element.PropertyFactory;
            }
        }

        #region Methods

        public string AssemblyName { get; set; }
        public int AssemblyId { get; set; }

        protected override void ConvertFromDllElement(ComponentH Component)
        {
            Isn = Component.Isn_;
            // Name and Description go through their setters and raise change events. Type is
            // written to its field, so it raises none.
            Name = Component.Name_;
            Description = Component.Description_;
            type = (com.torrimex.util.CompTypes)Component.CompType_;
            HeaderIsn = Component.IsnFolder_;
            // Comment_ is a character buffer, converted here into a string by
            // StringUtils.GetUnicodeString.
            Comment = StringUtils.GetUnicodeString(new System.String(Component.Comment_));
            // FilePath is set before SetLoadedInfo, so the IsLoaded setter judges IsEmpty by the
            // new path.
            FilePath = Component.FilePath;
            ComponentGlobalIsn = Component.componentGlobalIsn;
            this.GlobalIsn = Component.globalIsn;

            // AssemblyName is read only for DotNet components. For other types it keeps its
            // previous value.
            if (type == com.torrimex.util.CompTypes.DotNet)
            {
                this.AssemblyName = MarshalObject.UnmarshalAndFreeAnsi(Component.AssemblyName);
            }

            this.AssemblyId = Component.AssemblyId;
            // Component.Result decides IsLoaded and, on failure, ErrorMessage.
            SetLoadedInfo(Component.Result);
        }

        protected override void ConvertToDllElement(ComponentH Component)
        {
            Component.Isn_ = Isn;
            Component.Name_ = Name;
            Component.Description_ = Description;
            // The type enum is stored in the struct as a char.
            Component.CompType_ = (char)type;
            Component.IsnFolder_ = HeaderIsn;
            // Comment is copied into the existing Comment_ buffer starting at 0. A null Comment
            // throws, and a Comment longer than the buffer makes CopyTo throw
            // ArgumentOutOfRangeException. Buffer positions after the copied text keep their old
            // characters.
            Comment.CopyTo(0, Component.Comment_, 0, Comment.Length);
            // GlobalIsn, AssemblyName and AssemblyId are read from the struct but not written
            // back.
            Component.FilePath = FilePath;
        }

        public override String ToString()
        {
            return string.Format("(CRR: {0}, {1})", Isn, Name);
        }

        public override string PropertyListTitle
        {
            get { return Name; }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new ComponentPropertiesViewModel(this);
        }

        public ComponentPropDetailsBase CreatePropDetails()
        {
            ComponentPropDetailsBase newDetails;
            if (type == com.torrimex.util.CompTypes.XPA)
            {
                // XPA components get Gartania details, which ComponentExposedItemsManager depends
                // on. All other types get the .NET details.
                newDetails = new GartaniaCompPropDetails();
            }
            else
            {
                newDetails = new DotNetCompPropDetails();
            }

            // Register to ensure propagation of details values.
            newDetails.PropertyChanged += propDetails_PropertyChanged;
            return newDetails;
		}

		private void propDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only events carrying a PropertyValueEventArgs are relayed, together with their new
			// value. Plain PropertyChangedEventArgs are dropped.
			var valueChangedArgs = e as Utils.PropertyValueEventArgs;
			if (valueChangedArgs != null)
				OnPropertyChanged(valueChangedArgs.PropertyName, valueChangedArgs.NewValue);
		}

        public void UnregisterEventHandlers()
        {
            this.CompPropDetails.Element.PropertyChanged -= propDetails_PropertyChanged;
        }

        #region Load
        /// <summary>
        /// Updates the loaded state with CRR's loaded state
        /// </summary>
        private void SetLoadedInfo(MESSAGE_INFO Result) {
            // Any code other than CODE_SUCCESS counts as not loaded.
            IsLoaded = (Result.Code == MESSAGE_CODE.CODE_SUCCESS);
            if (!IsLoaded)
            {
                ErrorMessage = ComponentMessageFormatter.GetFormattedMessage(Result);
            }
        }

        /// <summary>
        /// Loads the component in the CRR (sync operation).
        /// </summary>
        /// <param name="reload">True if this component is already loaded in the CRR and it should be reloaded</param>
        public MESSAGE_CODE LoadComponent(bool reload, bool showErrorMsg, bool partial, bool isNewObject)
        {
            IntPtr result = IntPtr.Zero;
            string errMsg;
            MESSAGE_INFO messageInfo = null;

            // The property details are opened before loading, and their data is initialized only
            // after loading, at the end of the method.
            CompPropDetails.Open(Handle, Isn, DllObjectType.ComponentPropDetails);

            if (isNewObject)
            {
                // The new-object path produces no MESSAGE_INFO. IsLoaded is left unchanged, and
                // the method returns CODE_SUCCESS.
                StudioDllWrapper.Instance.OpenObjectInCollection(Handle, (int)DllObjectType.Components, Isn);
            }
            else
            {
                if (reload)
                {
                    StudioDllWrapper.Instance.Reload(Handle, partial, out result);
                }
                else
                {
                    StudioDllWrapper.Instance.LoadObjectInCollection(Handle, out result);
                }

				try
				{
					// The DLL returns an unmanaged MESSAGE_INFO. It is copied into a managed
					// object here, and the finally block frees the unmanaged memory with
					// FreeHGlobal even if this copy throws.
					messageInfo = (MESSAGE_INFO)Marshal.PtrToStructure(result, typeof(MESSAGE_INFO));

					if (messageInfo.Code == MESSAGE_CODE.CODE_SUCCESS)
						IsLoaded = true;
					else
					{
						IsLoaded = false;
						// Two formatters are used. ComponentMessageFormatter builds the stored
						// ErrorMessage, and MessageFormatter builds the text for the message box.
						// Each is logged only when not empty.
						ErrorMessage = ComponentMessageFormatter.GetFormattedMessage(messageInfo);
						if (!string.IsNullOrEmpty(ErrorMessage))
							Log.LogBooleanResult(messageInfo.Code == MESSAGE_CODE.CODE_SUCCESS, ErrorMessage);

						object[] extraParams;
						errMsg = MessageFormatter.GetFormattedMessage(messageInfo, out extraParams);
						if (!string.IsNullOrEmpty(errMsg))
						{
							// The error box appears only when showErrorMsg is set. The error is
							// logged either way.
							if (showErrorMsg)
								MgMessageBox.ErrorBox(errMsg);
							Log.LogBooleanResult(messageInfo.Code == MESSAGE_CODE.CODE_SUCCESS, errMsg);
						}
					}
				}
				finally
				{
					Marshal.FreeHGlobal(result);
				}
			}

			CompPropDetails.InitData();
			Log.LogBooleanResult(IsLoaded, "Open DLL object of type {0}", DllObjectType.Components);
			// Without a MESSAGE_INFO, as in the new-object path, the result is CODE_SUCCESS.
			return messageInfo != null ? messageInfo.Code : MESSAGE_CODE.CODE_SUCCESS;
		}

		#endregion Load

		/// <summary>Checks if the item is in the component's exposed items collection.</summary>
		/// <param name="compItemtype">The component item's type.</param>
		/// <param name="isn">The component item's ISN.</param>
		/// <returns>True if the item is found in the exposed items collection.</returns>
		public bool IsExposedItem(MagicObjects compItemtype, int isn)
		{
			if (ComplexIsn.IsnIsForItemNotAvailable(isn)) // -1 means that the ISN is not available in local ENV file, meaning that the item exists
				return true;
			bool result = false;
			// This is a linear scan of the exposed items, which opens the collection on first use.
			// An item matches only when both its ObjectIsn and its ItemType match. The same ISN
			// under another type is not a match.
			foreach (ComponentObject obj in this.ExposedItemCollection.Items)
			{
				if ((obj.ObjectIsn == isn) && (obj.ItemType == compItemtype))
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new ComponentHeaderValidationRulesSet(this);
		}

		#endregion Methods
	}
}
