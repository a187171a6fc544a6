/*
 * Represents one user event of a task as a table row: description, trigger, force-exit mode,
 * exposure and public name, comment, and a parameter count backed by its own
 * EventParametersManager. The trigger fields live in a TriggerClass created in the constructor,
 * and TriggerType reads and writes through it. The parameters manager is created lazily on first
 * access, and the owning collection calls InitParametersInfo and CloseParametersInfo around each
 * item's lifetime. Conversion to and from USER_EVENT_ITEM moves the description as an ANSI string
 * and the comment as a Unicode unmanaged string.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Studio.Builders;
using com.torrimex.util;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.UserEvent;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Repositories;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program.UserEvents
{
    [DebuggerDisplay("Isn={Isn} Description={Description} TriggerType={TriggerType} TriggerValue={TriggerValue}")]
    public class UserEvent : TaskTableDataElementBase<USER_EVENT_ITEM>, IPublicNameProperty, IItemName, IComment, IComponentExposedItem
	{
		#region Private fields

		string description;
		ForceExit forceExit;
		bool expose;
		EventParametersManager eventsParameterManager;
		string comment;

		#endregion //Private fields

		#region Properties Exposed to UI
		[PropertyUsedInHashCode]
        public override int Isn { get; set; }

        public string Name
        {
            get
            {
                return description;
            }
        }

		[ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
		[PropertyUsedInHashCode]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				string oldValue = Description;
				// Trailing whitespace is dropped before comparing, so "Save  " is stored as "Save"
				// and setting "Save " over "Save" raises no notification; a null value makes
				// TrimEnd throw.
				string newValue = value.TrimEnd();
				if (!newValue.Equals(oldValue))
				{
					description = newValue;
                    OnPropertyChanged("Description");
				}
			}
		}

		[ColumnProperties(DisplayIndex = 2, ControlType = ControlTypes.ComboBox, IsVisible = true)]
		[PropertyUsedInHashCode]
		public TriggerType TriggerType
		{
			get
			{
				return Trigger.TriggerType;
			}
			set
			{
				if (Trigger.TriggerType != value)
				{
					Trigger.TriggerType = value;
                    // Passes the new value in the notification so listeners can forward it, then
                    // discards the cached validation rule set after the trigger change.
                    OnPropertyChanged("TriggerType", value, null);
					validationRulesSet = null;
				}

			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(DisplayIndex = 4, HeaderResourceKey = "Parameter_s", IsVisible = true, ControlType = ControlTypes.TextBlock, zoomType = ZoomType.EventParameters, MaxLength = 5)]
		public int ParameterCount
		{
			get
			{
				// Reading the count creates the parameters manager if it does not exist yet.
				return EventsParametersManager.Items.Count;
			}
            set
            {
                // The assigned value is ignored; assignment only re-announces the count when the
                // parameters manager has unsaved changes.
                if (EventsParametersManager.IsDirty)
                    this.OnPropertyChanged("ParameterCount");
            }
		}

        [ColumnProperties(DisplayIndex = 5, ControlType = ControlTypes.ComboBox)]
        [PropertyUsedInHashCode]
        public ForceExit ForceExit
        {
            get
            {
                return forceExit;
            }
            set
            {
                if (forceExit != value)
                {
					forceExit = value;
                    OnPropertyChanged("ForceExit");

                }
            }
        }

		[ColumnProperties(DisplayIndex = 7, ControlType = ControlTypes.CheckBox, IsVisible = true)]
		[PropertyUsedInHashCode]
		public bool Expose
		{
			get
			{
				return expose;
			}
			set
			{
				if (expose != value)
				{
					expose = value;
                    OnPropertyChanged("Expose");

				}
			}
		}

		[PropertyUsedInHashCode]
		[ColumnProperties(DisplayIndex = 6, IsVisible = true)]
		public string PublicName { get; set; }		

		[PropertyUsedInHashCode]
		[ColumnProperties(DisplayIndex = 3, HeaderResourceKey = "Trigger_s", IsVisible = true, ColumnFactoryType = typeof(UserEventTriggerColumnFactory))]
		public TriggerClass Trigger { get; private set; }

        public EventParametersManager EventsParametersManager
        {
            get
            {
                // Created on first use, so events whose parameters are never counted or shown open
                // no parameter collection.
                if (eventsParameterManager == null)
                {
                    eventsParameterManager = new EventParametersManager(this);
                }
                return eventsParameterManager;
            }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new UserEventValidationRulesSet(this);
		}

		[PropertyUsedInHashCode]
		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				// comment starts as the empty string from the constructor, so the first comparison
				// has a value to call Equals on.
				if (!comment.Equals(value))
				{
					comment = value;
					OnPropertyChanged("Comment");
				}
			}
		}

		#endregion //Properties Exposed to UI

		[PropertyUsedInHashCode]
		public override int HeaderIsn { get; set; }

		public UserEvent(Task taskRelated)
			: base(taskRelated)
		{
			Trigger = new TriggerClass(taskRelated);
			comment = String.Empty;
		}

		#region Memory conversion

		protected override void ConvertFromDllElement(USER_EVENT_ITEM dllElement)
		{
			Isn = dllElement.Isn;
			forceExit = (ForceExit)dllElement.ForceExit;

			// The description goes to the field without notification, while the comment goes
			// through its setter and raises Comment's PropertyChanged when it differs.
			description = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Description);
			Comment = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Comment);

			Trigger.ConvertFromDllElement(dllElement.Trigger);

			PublicName = dllElement.PublicName;
			expose = dllElement.Expose;
            ComponentGlobalIsn = dllElement.ComponentGlobalIsn;
		}

		protected override void ConvertToDllElement(USER_EVENT_ITEM dllElement)
		{
			dllElement.Isn = Isn;
			dllElement.ForceExit = (char)ForceExit;
			// Allocates new unmanaged ANSI and Unicode copies; releasing them is left outside this
			// method.
			dllElement.Description = Marshal.StringToCoTaskMemAnsi(Description);
			dllElement.Comment = Marshal.StringToCoTaskMemUni(Comment);

			Trigger.ConvertToDllElement(ref dllElement.Trigger);
			dllElement.PublicName = PublicName;
			dllElement.Expose = Expose;
		}
		#endregion //Memory conversion

		public override string ToString()
		{
			return string.Format(@"(UserEvent: {0}, {1})", Isn, Description);
		}

		public void InitParametersInfo()
		{			
				// Goes through the lazy property, so it creates the manager when needed before
				// initializing its data.
				EventsParametersManager.InitData();
		}		

		public void CloseParametersInfo()
		{
            // Closes only a manager that exists, so closing never creates one.
            if (eventsParameterManager != null)
			eventsParameterManager.Close();
		}

        /// <summary>
        /// Set from the native item during ConvertFromDllElement.
        /// </summary>
        public int ComponentGlobalIsn
        {
            get;
            set;
        }
	}
}
