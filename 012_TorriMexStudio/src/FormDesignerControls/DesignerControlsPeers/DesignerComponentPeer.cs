using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using com.torrimex.controls;
using Controls.com.torrimex.support;
using com.torrimex.util;
using log4net;
using log4net.Core;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using Component = System.ComponentModel.Component;
using PropertyValueChangedEventArgs = TorriMex.Studio.Property.PropertyValueChangedEventArgs;
using RefreshEventHandler = TorriMex.Studio.DataElement.RefreshEventHandler;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
	public abstract class DesignerComponentPeer : IWeakEventListener
	{
		public delegate void SetPropertyDelegate(object value);

		/// <summary>
		/// The logger is static and shared, so every subclass logs under this base class's name.
		/// </summary>
		protected static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public event RefreshDelegate PropertiesRefreshed;

		protected IDesignerComponent designerControl;

		protected bool initialized;

		protected Dictionary<PropType, SetPropertyDelegate> propertySetterMethods =
			new Dictionary<PropType, SetPropertyDelegate>();

		private ComplexIsn model;

		private IPropertyListContainer propertyListContainer;

		/// <summary>
		/// Starts at None, so the first real model key always differs from it.
		/// </summary>
		private ComplexIsn currentModelId = new ComplexIsn(MagicObjects.None);

		private ComponentElementReference modelReference;

		protected const int MAX_VALUE = short.MaxValue;

		private List<PropType> locationProperties = new List<PropType>(
			new PropType[]
			{
				PropType.Left,
				PropType.Top,
				PropType.Width,
				PropType.Height
			});

		/// <summary>
		/// RegisterEvents is virtual and called from this constructor, so an override runs before
		/// the derived constructor body and must not rely on fields set there.
		/// </summary>
		public DesignerComponentPeer(IDesignerComponent control)
		{
			this.designerControl = control;
			// The Disposed hook is attached only when the designer control is a Component.
			if (this.Component != null)
				this.Component.Disposed += this.Component_Disposed;
			modelReference = new ComponentElementReference(this.currentModelId);
			RegisterEvents();
		}

		public abstract Control GetParent();

		public abstract DesignerForm GetParentForm();

		public Component Component
		{
			get { return this.designerControl as Component; }
		}

		public virtual IPropertyListContainer PropertyListContainer
		{
			get
			{
				return propertyListContainer;
			}

			set
			{
				// The old container's handlers are detached before the field changes, because both
				// helpers read it through PropertiesPresenter; swapping first would leave handlers
				// on the old presenter.
				UnRegisterEventHandlers();
				RemovePropertiesChangeHandler();
				if (propertyListContainer != null)
				{
					// The property grid filter delegate carries over from the old container to the
					// new one, so value must be non-null whenever the old container had a filter.
					if (propertyListContainer.GetPropertyGridFilterString != null)
					{
						value.GetPropertyGridFilterString = propertyListContainer.GetPropertyGridFilterString;
					}
				}
				this.propertyListContainer = value;
				// Re-applies the last accepted model to the new container; SetModel ignores a null
				// model, so a peer with no model yet skips this.
				this.SetModel(model);
				// Handlers are attached only after the field and model are in place, so they bind
				// to the new presenter's descriptors.
				AddPropertiesChangeHandler();
				RegisterEventHandlers();
				OnPropertiesRefreshed();
			}
		}

		public PropertiesPresenter PropertiesPresenter
		{
			get
			{
				// Returns null when there is no container; otherwise the container's Properties
				// must be a PropertiesPresenter.
				if (this.PropertyListContainer != null)
					return (PropertiesPresenter)this.PropertyListContainer.Properties;
				else
					return null;
			}
		}

		public virtual WinUom FormUom
		{
			get
			{
				// this virtual property overriden in FormPeer to distinguish MainPrograms from others.
				return this.ParentForm.PropList.Uom;
			}
		}

		/// <summary>
		/// This method indicates when we allow the using of non-true type font in Designer.
		/// 1. This option available in IOForms only.
		/// 2. Non-true type fonts are displayed as True Type fonts in all strategies except <see cref="DesignerLabelPeer"/>. <seealso cref="DesignerLabelPeer.Font_TypeNotIsTrueType"/>
		/// </summary>
		protected virtual bool IsSupportNonTrueTypefonts()
		{
			// this virtual method overriden in DesignerLabelPeer
			// to view correctly non true type fonts in IOForms.
			return (this.ParentForm is IOForm && this.Component is IFontDescriptionProperty);
		}

		public virtual ControlData ControlData
		{
			get { return this.propertyListContainer as ControlData; }
		}

		public virtual FormData ParentForm
		{
			get { return ControlData != null ? ControlData.ParentForm : null; }
		}

		public virtual FormData ImmediateParentForm
		{
			get { return this.ParentForm; }
		}

		public virtual ControlData ParentControlData
		{
			get { return ControlData != null ? ControlData.ContainerParent : null; }
		}

		/// <summary>
		/// This property can be override by children peers to display
		/// .Net components in the DocumentOutline
		/// In addition to the DocumentOutlineChildren property, the NameProperty is overridden because also the designers that are .Net components,
		/// displaying the Decription property instead of the Name property.
		/// </summary>
		public virtual PropType NameProperty
		{
			get { return PropType.Name; }
		}

		/// <summary>
		/// This property that returns all the children that can be added to the Document Outline.
		/// It is being override by .Net components that have child controls (GroupBox, TabControl) in order to dt IOForms documentation correctly.
		/// </summary>
		public virtual System.Collections.Generic.IList<IComponent> DocumentOutlineChildren
		{
			get
			{
				return new System.Collections.Generic.List<IComponent>();
			}
		}

		/// <summary>
		/// This property returns the relevant component to create the site for, According to the ControlType for controls that is not initialized,
		/// The site is created before they get their real type. (Form after the DocumentChanged, TableControl in the constructor)
		/// Specific peers can overrides it.
		/// </summary>
		protected virtual Component SiteComponent
		{
			get { return this.Component; }
		}

		/// <summary>
		/// Specific peers can override it to indicate that their location should be set to the real component before real component creation.
		/// This is needed when we need adding
		/// components to their parent control that are out of their area (like scrollbar that moves). In such case the specific peer should add a Panel control
		/// which is exactly as the control but ordinary (not scrollable) and add the component to it.
		/// </summary>
		protected virtual bool SetLocationBeforeRealCreate
		{
			get { return false; }
		}

		#region Events

		public virtual void RegisterEventHandlers()
		{
			this.modelReference.PropertyChanged += this.ModelReference_PropertyChanged;
			if (propertyListContainer != null)
			{
				((IDesignerComponentData)this.propertyListContainer).RefreshProperties += new RefreshEventHandler(DesignerControlHelper_refresh);
				((Component)this.designerControl).Disposed += new EventHandler(DesignerComponentPeer_Disposed);
				PropertiesPresenter.Refresh += PropertiesPresenter_Refresh;
			}
		}

		protected virtual void DesignerComponentPeer_Disposed(object sender, EventArgs e)
		{
			UnRegisterEventHandlers();
		}

		public virtual void UnRegisterEventHandlers()
		{
			this.modelReference.PropertyChanged -= this.ModelReference_PropertyChanged;
			if (propertyListContainer != null)
			{
				((IDesignerComponentData)this.propertyListContainer).RefreshProperties -= DesignerControlHelper_refresh;
				PropertiesPresenter.Refresh -= PropertiesPresenter_Refresh;
			}
		}

		public virtual System.Drawing.Point GetScrollPosition()
		{
			// here code of basic control, for Form and TableControl override this method.
			return new System.Drawing.Point();
		}

		//Return the space between the client area and the Origin, in pixels.
		internal virtual int GetClientAreaOffsetInPixels(Axis axis)
		{
			// here code of basic control, for Form and TableControl override this method.
			return 0;
		}

		private void DesignerControlHelper_refresh()
		{
			// After the container refreshes its properties, the presenter's refresh and appearance
			// handlers are attached again, now to its current descriptors.
			PropertiesPresenter.Refresh += PropertiesPresenter_Refresh;
			AddPropertiesChangeHandler();
		}

		public void AddPropertiesChangeHandler()
		{
			PropertyDescriptorCollection properties = PropertiesPresenter.GetProperties();
			foreach (PropertyDescriptor property in properties)
			{
				DesignPropertyDescriptor designPropertyDescriptor = property as DesignPropertyDescriptor;

				if (designPropertyDescriptor != null)
				{
					// Only descriptors that affect appearance get the handler, so edits to other
					// properties never touch the on-screen control.
					if (designPropertyDescriptor.AffectsAppearance)
						property.AddValueChanged(property, PropertyChangedEventHandler);
				}
			}
		}

		/// <summary>
		/// This methods is the specific event handler for each property value change that affects the graphics of the control in the designer
		/// Specific peers can override it.
		/// </summary>
		public virtual void PropertyChangedEventHandler(object sender, EventArgs e)
		{
			// AddValueChanged registers the descriptor itself as the component, so sender here is
			// always the DesignPropertyDescriptor that changed.
			PropType propType = ((DesignPropertyDescriptor)sender).PropType;
			ApplyProperty(propType, ValueFromProperty(propType));
		}

		public void SetModel(ComplexIsn model)
		{
			// The call is ignored when there is no presenter or no model; the model is stored only
			// when it is applied.
			if (PropertiesPresenter != null && model != null)
			{
				this.model = model;
				MgModel modelValue = new MgModel(model);
				PropertyDescriptor propModel = PropertiesPresenter.GetPropertyDescriptorByType(PropType.Model);
				propModel.SetValue(Component, modelValue);
			}
		}

		private void RemovePropertiesChangeHandler()
		{
			if (PropertiesPresenter != null)
			{
				PropertyDescriptorCollection properties = PropertiesPresenter.GetProperties();
				foreach (PropertyDescriptor property in properties)
				{
					DesignPropertyDescriptor designPropertyDescriptor = property as DesignPropertyDescriptor;

					if (designPropertyDescriptor != null)
					{
						if (designPropertyDescriptor.AffectsAppearance)
							property.RemoveValueChanged(property, PropertyChangedEventHandler);
					}
				}
			}
		}

		protected virtual void Component_Disposed(object sender, EventArgs e)
		{
			RemovePropertiesChangeHandler();
		}

		#endregion //Events

		public object ValueFromProperty(PropType propType)
		{
			return ((DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType)).GetPropertyValue(designerControl);
		}

		public void ChangeAndRaiseComplexValue(PropType propType, long newValue)
		{
			log.LogMessage(Level.Finer, "ENTER");
			log.LogMessage(Level.Finer, "propType={0}, newValue={1}", propType, newValue);

			var propDescriptor = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType);

			// SiteComponent must be sited, or Site is null.
			IComponentChangeService componentChangeSvc = (IComponentChangeService)SiteComponent.Site.GetService(typeof(IComponentChangeService));

			long oldvalue = 0;
			oldvalue = (long)propDescriptor.GetPropertyValue(this.Component);

			// Equal values raise neither notification, so no undo entry is recorded. The
			// descriptor value must be a boxed long, or the cast throws.
			if (oldvalue != newValue)
			{
				//Announces that a change is about to occur.
				componentChangeSvc.OnComponentChanging(SiteComponent, propDescriptor);

				//Sets the value that should immediately appear in the grid and the property value.
				propDescriptor.SetPropertyValue(this.Component, newValue);

				//Announces that the change has occurred.
				componentChangeSvc.OnComponentChanged(SiteComponent, propDescriptor, oldvalue, newValue);
			}

			log.LogMessage(Level.Finer, "EXIT");
		}

		public virtual void MoveByOne(PropType propType, bool increase)
		{
			if (PropertyListContainer.PropList.IsPropertyExistsInModel(propType))
			{
				DesignPropertyDescriptor propDescriptor = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType);
				long value = (long)propDescriptor.GetPropertyValue(this.Component);
				long grid = GetUnitSize(propType);
				// Decreasing clamps at zero and increasing is not clamped. With value 3 and grid 8
				// a decrease gives 0; with value 10 and grid 4 an increase gives 14.
				long newValue = (increase ? value + grid : Math.Max(0, value - grid));
				propDescriptor.SetPropertyValue(this.Component, newValue);
			}
		}

		public bool IsNewValueValid(PropType propType, long oldValue, long newValue)
		{
			// In GuiForm with scroll bar, let's ignore the size of the components that outside the designer area.
			if (this.ParentForm.PropList.ModelType.IsFormTextBased() || this.ParentForm.PropList.ModelType.IsFormGui1())
			{
				Form myForm = ((Control)this.Component).FindForm();
				if (propType == PropType.Left || propType == PropType.Width)
				{
					if (!myForm.HorizontalScroll.Visible)
					{
						return newValue >= GetMinimumValue(propType) && newValue <= GetMaximumValue(propType);
					}
				}
				if (propType == PropType.Top || propType == PropType.Height)
				{
					if (!myForm.VerticalScroll.Visible)
					{
						return newValue >= GetMinimumValue(propType) && newValue <= GetMaximumValue(propType);
					}
				}
			}
			// Both bounds are inclusive.
			return (newValue >= GetMinimumValue(propType) && newValue <= GetMaximumValue(propType));
		}

		public virtual long GetMinimumValue(PropType propType)
		{
			// this virtual method overriden in DesignerFormPeer because Form's left and top have minimum of zero when having scroll bar.
			return 0;
		}

		public virtual long GetMaximumValue(PropType propType)
		{
			if (ControlData != null)
			{
				if (this.ParentForm.PropList.ModelType.IsFormTextBased() || this.ParentForm.PropList.ModelType.IsFormGui1())
				{
					MagicPropList childProps = ControlData.PropList;
					switch (propType)
					{
						case PropType.Left:
							// Math.Max keeps the current value valid even when the child already
							// extends past the form. With form width 80, Left 10 and Width 30,
							// Left may reach max(10, 50) = 50 and Width may reach max(30, 70) =
							// 70.
							return Math.Max(childProps.Left, ParentForm.PropList.Width - childProps.Width);

						case PropType.Width:
							return Math.Max(childProps.Width, ParentForm.PropList.Width - childProps.Left);

						case PropType.Top:
							return Math.Max(childProps.Top, ParentForm.PropList.Height - childProps.Height);

						case PropType.Height:
							return Math.Max(childProps.Height, ParentForm.PropList.Height - childProps.Top);
					}
				}
			}
			// Otherwise the limit is short.MaxValue (32767) pixels converted into the parent
			// form's units.
			return FormDesignerUtils.TransformPixToUom(null, ParentForm, propType, MAX_VALUE, false);
		}

		public long GetUnitSize(PropType propType)
		{
			long unit = 1;
			if (propType == PropType.Left || propType == PropType.Width)
			{
				// GridX and GridY must hold boxed longs; every property other than the four
				// location ones moves by 1.
				unit = (long)this.ParentForm.PropList.GetPropertyValue(PropType.GridX);
			}
			else if (propType == PropType.Top || propType == PropType.Height)
			{
				unit = (long)this.ParentForm.PropList.GetPropertyValue(PropType.GridY);
			}
			return unit;
		}

		public virtual AttributeCollection GetControlAttributes()
		{
			return TypeDescriptor.GetAttributes(designerControl.GetType());
		}

		public string GetControlClassName()
		{
			if (PropertiesPresenter != null)
				return PropertiesPresenter.GetClassName();
			else
				return string.Empty;
		}

		public string GetControlComponentName()
		{
			if (PropertiesPresenter == null)
				return null;
			else
				return PropertiesPresenter.GetComponentName();
		}

		public TypeConverter GetControlConverter()
		{
			if (PropertiesPresenter == null)
				return null;
			else
				return PropertiesPresenter.GetConverter();
		}

		public EventDescriptor GetControlDefaultEvent()
		{
			if (PropertiesPresenter == null)
				return null;
			else
				return PropertiesPresenter.GetDefaultEvent();
		}

		public PropertyDescriptor GetControlDefaultProperty()
		{
			if (PropertiesPresenter == null)
				return null;
			else
				return PropertiesPresenter.GetDefaultProperty();
		}

		public object GetControlEditor(Type editorBaseType)
		{
			if (PropertiesPresenter == null)
				return null;
			else
				return PropertiesPresenter.GetEditor(editorBaseType);
		}

		public EventDescriptorCollection GetControlEvents(Attribute[] attributes)
		{
			if (PropertiesPresenter == null)
				return null;
			else
				return PropertiesPresenter.GetEvents(attributes);
		}

		public EventDescriptorCollection GetControlEvents()
		{
			if (PropertiesPresenter == null)
				return null;
			else
				return PropertiesPresenter.GetEvents();
		}

		public virtual PropertyDescriptorCollection GetControlProperties(Attribute[] attributes)
		{
			if (PropertiesPresenter != null)
				return PropertiesPresenter.GetProperties(attributes);
			else
				return TypeDescriptor.GetProperties(designerControl.GetType());
		}

		// This is so that initial notifications about property changes won't
		// affect the undoing.
		public virtual void SetInitialized()
		{
			this.initialized = true;
		}

		public virtual void RefreshProperties()
		{
			// Property events are detached only once initialized, so applying values here does not
			// feed back into the model; the first call runs with them as they are and then marks
			// the peer initialized.
			if (this.initialized)
				//unsubscribe to ensure that events of property changes will not accour while applying properties
				UnregisterPropertyEvents();

			//do not Apply all properties it is not needed. we are doing it when needed.
			foreach (PropType propType in ((ControlBasePropertiesViewModel)PropertyListContainer.PropertiesViewModel).PropertiesAffectingGUI)
			{
				// Model is skipped because applying it goes through SetModelProperty, which
				// re-applies inherited properties itself.
				if (propType != PropType.Model)
					ApplyProperty(propType);
			}

			if (this.initialized)
				RegisterPropertyEvents();

			this.initialized = true;
		}

		public virtual void RegisterEvents() { }

		public virtual void UnregisterEvents() { }

		public virtual void RegisterPropertyEvents() { }

		public virtual void UnregisterPropertyEvents() { }

		protected void ApplyProperty(PropType propType)
		{
			object value = PropertyListContainer.PropertiesViewModel.GetPropertyValue(propType);
			this.ApplyProperty(propType, value);
		}

		public void ApplyProperty(PropType propType, object value)
		{
			object oldValue = GetOldValue(propType);
			// Properties with no setter registered in propertySetterMethods are ignored;
			// subclasses fill that dictionary.
			if (this.propertySetterMethods.ContainsKey(propType))
			{
				bool isChanged = true;
				// ButtonStyle is skipped when the very same value object is passed again, so its
				// setter does not run twice for one value.
				if (propType == PropType.ButtonStyle && oldValue == value)
					isChanged = false; //Prevents unnecessary application of BUTTON_STYLE property
				if (isChanged)
				{
					propertySetterMethods[propType](value);
					// if ButtonStyle property changed and oldvalue already the same, there is no need to notify defered DesignerSuperButtonPeer::UpdateControlType
					if (propType != PropType.ButtonStyle && oldValue != null)
						OnComponentChanged(propType, oldValue);
				}
			}
		}

		public virtual void RefreshControl()
		{
			IDesignerComponentData designerComponentData = GetDesignerComponentData();
			if (designerComponentData != null)
			{
				this.PropertyListContainer = designerComponentData;
				this.RefreshProperties();
			}
		}

		public virtual IDesignerComponentData GetDesignerComponentData()
		{
			if (PropertyListContainer != null)
			{
				int isn = ((ITableElement)PropertyListContainer).Isn;
				MultipleElementManager multipleElemsManager;
				if (!(this.ParentForm is DisplayForm))
				{
					multipleElemsManager = this.ParentForm.Task.IOForms;
				}
				else
				{
					multipleElemsManager = this.ParentForm.Task.DisplayForms;
				}
				// The fresh data element is found by the parent form's ISN and then this control's
				// ISN; forms other than DisplayForm are looked up in IOForms.
				return (IDesignerComponentData)(multipleElemsManager.DataElementCollection.ByIsn(this.ParentForm.Isn) as FormData).ControlsDataMEM.DataElementCollection.ByIsn(isn);
			}
			return null;
		}

		/// <summary>
		/// Dispose properties
		/// </summary>
		public virtual void Dispose(IDesignerHost host)
		{
			// The parent is resolved before the component is destroyed, while this control can
			// still find it.
			IDesignerComponent componentParent = this.GetIDesignerComponentParent();
			if (componentParent != null)
			{
				// removing handlers of parent control, same as in RefreshIsSelected.
				// do not use DesignerControlHelper_refresh in the code that below.
				// this code handke case when frame, group, tabposition controls have to be refreshed because
				// one of its childrens was disposed.
				componentParent.DesignerComponentPeer.UnRegisterEventHandlers();
			}
			// The parent's handlers stay detached during destruction, so its refresh does not run
			// while a child is half removed.
			this.DestroyComponent(host);
			if (componentParent != null)
			{
				//reconnect event handlers
				componentParent.DesignerComponentPeer.RegisterEventHandlers();
			}
		}

		public IDesignerComponent GetIDesignerComponentParent()
		{
			Control parent = this.GetParent();
			// maybe the parent is a tab or table, 
			// then we need to return the grand parent, which for sure IDesigner..
			if (parent is TabPage || parent is DesignerTableControl)
				parent = parent.Parent;
			return parent as IDesignerComponent;
		}

		public virtual void DestroyComponent(IDesignerHost host)
		{
			// removing handlers of parent control, same as in RefreshIsSelected.
			UnRegisterEventHandlers();
			this.UnregisterEvents();
			this.UnregisterPropertyEvents();
			host.DestroyComponent(this.Component);
		}

		public void OnComponentChanged(PropType propType, object oldValue)
		{
			PropertyDescriptor pd = PropertiesPresenter.GetPropertyDescriptorByType(propType);
			if (pd != null)
			{
				object newValue = ValueFromProperty(propType);
				IComponentChangeService componentChangeSvc = (IComponentChangeService)SiteComponent.Site.GetService(typeof(IComponentChangeService));
				componentChangeSvc.OnComponentChanged(SiteComponent, pd, oldValue, newValue);
			}
		}

		protected virtual object GetOldValue(PropType propType)
		{
			return null;
		}

		/// <summary>
		/// Weak event registration means the model's property list does not hold this peer alive;
		/// the listener moves from the previous model to the new one whenever the key changes.
		/// </summary>
		private void ModelReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//when we detect change on the model object, we need to manage the PropertyChangedEventManager
			if (!Equals(this.modelReference.ReferencedElementKey, this.currentModelId))
			{
				ComponentElementReference previousModel = new ComponentElementReference(this.currentModelId);
				if (previousModel.HasReferencedElement)
				{
					//unregister change of the model previously reference by this peer
					PropertyChangedEventManager.RemoveListener(
						((Model)previousModel.ReferencedElement).PropList, this, MagicPropList.WEAK_EVENT_CONTROL_NAME);
				}
				if (this.modelReference.HasReferencedElement)
				{
					//register change of the referenced model
					PropertyChangedEventManager.AddListener(
						((Model)this.modelReference.ReferencedElement).PropList, this, MagicPropList.WEAK_EVENT_CONTROL_NAME);
				}
			}
			else
			{
				//we need this because when we click on print preview or data view for print the logical model
				//becomes to no model and then the ininitialized controls remain with none model(we recieve any property change).
				if (!this.modelReference.HasReferencedElement)
				{
					this.ApplyProperty(PropType.Model);
				}
			}
		}

		internal virtual void SetModelProperty(object value)
		{
			if (value != null)
			{
				// A null value keeps the current key, but currentModelId is still synchronized
				// with it below.
				this.modelReference.ReferencedElementKey = ((MgModel)value).Model;
			}
			// currentModelId is updated only after the key is set, so
			// ModelReference_PropertyChanged compares the new key against the previous id.
			this.currentModelId = this.modelReference.ReferencedElementKey;
			MagicPropList propList = this.propertyListContainer.PropList;
			foreach (PropType propType in ((ControlBasePropertiesViewModel)PropertyListContainer.PropertiesViewModel).PropertiesAffectingGUI)
			{
				//beacuse the property model already applied we need to apply it only if it is inherited
				if (propList.IsPropertyInherited(propType))
					ApplyProperty(propType);
			}
		}

		#region IListener Members

		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if ((managerType == typeof(PropertyChangedEventManager)) && (sender is MagicPropList))
			{
				PropList_PropertyChanged(sender, (PropertyChangedEventArgs)e);
			}
			// Returns true for every event, so the manager treats each delivered event as handled.
			return true;
		}

		#endregion //IListener Members

		private void PropList_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Events from a MagicPropList must carry PropertyValueChangedEventArgs, or this cast
			// throws.
			PropertyValueChangedEventArgs propEventArg = (PropertyValueChangedEventArgs)e;
			ApplyProperty(propEventArg.PropType);
		}

		protected void Data_SelectDesignerComponent(object sender, EventArgs e)
		{
			ISelectionService selectionService = (ISelectionService)this.Component.Site.GetService(typeof(ISelectionService));
			selectionService.SetSelectedComponents(
				new object[] { this.Component }, // contained widgets
				SelectionTypes.Replace);
		}

		public void SetName(string text)
		{
			DesignPropertyDescriptor name = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(this.NameProperty);
			string currentName = name.GetPropertyValue(this.Component) as string;
			// The name is written only when a current string value exists and differs, which
			// avoids a redundant change notification.
			if (currentName != null)
				if (!currentName.Equals(text))
					name.SetPropertyValue(Component, text);
		}

		public string GetDataString()
		{
			string dataString = PropertiesPresenter.GetDataString();
			// A null data string is returned as null; otherwise "Cust" becomes "(Cust) ", trailing
			// space included.
			if (dataString != null)
				dataString = "(" + dataString + ") ";
			return dataString;
		}

		public void ChangeControlZOrder(Control newParent, int newIndex)
		{
			int index = this.GetPreviousControlZOrder(newParent, newIndex);
			this.ParentForm.ChangeControlZOrder(this.ControlData, index);
		}

		private int GetPreviousControlZOrder(Control parent, int newIndex)
		{
			// When the new index is the last one in the parent, the control goes right after the
			// parent in the form's z-order. Otherwise it follows the last child of the previous
			// sibling, or the parent when there is no previous sibling.
			if (newIndex == parent.Controls.Count - 1)
				return this.GetIDesignerComponentParent().DesignerComponentPeer.GetZOrderIndex();
			// The parent's peer must be a DesignerContainerPeer, or this cast throws.
			IDesignerComponent designerComponent =
					((DesignerContainerPeer)GetIDesignerComponentParent().DesignerComponentPeer).GetPreviousSibling(newIndex,
																													 this.designerControl);

			return designerComponent == null ? this.GetIDesignerComponentParent().DesignerComponentPeer.GetZOrderIndex() :
				   ((IDesignerComponent)designerComponent.DesignerComponentPeer.GetLastChild()).DesignerComponentPeer.GetZOrderIndex();
		}

		protected virtual int GetZOrderIndex()
		{
			// The z-order index is the position in the parent form's control collection, and -1 if
			// the control is not there.
			return this.ParentForm.ControlsDataMEM.DataElementCollection.Items.IndexOf(this.ControlData);
		}

		internal virtual Control GetLastChild()
		{
			return null;
		}

		public virtual void SetChildZOrder(Control child)
		{

		}

		internal bool IsSameLayer(IDesignerComponent component)
		{
			// A null component is never on the same layer.
			return component != null && this.PropertyListContainer.PropList.Layer == component.DesignerComponentPeer.PropertyListContainer.PropList.Layer;
		}

		private void PropertiesPresenter_Refresh()
		{
			OnPropertiesRefreshed();
		}

		protected virtual void OnPropertiesRefreshed()
		{
			if (this.PropertiesRefreshed != null)
			{
				this.PropertiesRefreshed();
			}
		}

		public virtual bool AllowDesignerActions()
		{
			// Designer actions are disabled while the selected project items are read-only.
			return !ProjectManager.Instance.IsSelectedItemsReadOnly;
		}

		/// <summary>
		/// Gets all the children controls of the control, and returns a list of IDesignerComponents that are matched by the given predicate method on ControlData.
		/// </summary>
		/// <param name="matchControl">The predicate approach that we want to check if it's TRUE for each child control</param>
		public List<IComponent> GetMatchingControls(Predicate<ControlData> matchControl)
		{
			List<IComponent> matchingControls = new List<IComponent>();
			foreach (IComponent child in DocumentOutlineChildren)
			{
				IDesignerComponent childControl = child as IDesignerComponent;

				if (childControl != null)
				{
					ControlData controlData = childControl.DesignerComponentPeer.ControlData;
					// Recursion includes the child itself when it matches, then its own children.
					List<IComponent> childMatches = GetMatchingControls(childControl, matchControl);
					if (childMatches != null) matchingControls.AddRange(childMatches);
				}
				//The documentOutlineChildren casts TabPages to it's controls, need to verify if control is actually tab page.
				else if (child is TabPage)
				{
					// Tab pages are not designer components, so their controls are searched
					// directly.
					foreach (Control tabPageControl in ((TabPage)child).Controls)
					{
						childControl = tabPageControl as IDesignerComponent;
						if (childControl != null)
						{
							List<IComponent> childMatches = GetMatchingControls(childControl, matchControl);
							if (childMatches != null) matchingControls.AddRange(childMatches);

						}
					}
				}
			}

			return matchingControls;
		}

		private static List<IComponent> GetMatchingControls(IDesignerComponent designerComponent, Predicate<ControlData> matchChildControldata)
		{
			List<IComponent> matchingControls = new List<IComponent>();
			ControlData childControlData = designerComponent.DesignerComponentPeer.ControlData;

			if (childControlData != null)
			{
				if (matchChildControldata(childControlData))
				{
					matchingControls.Add((IComponent)designerComponent);
				}

				//need to match sub children
				matchingControls.AddRange(designerComponent.DesignerComponentPeer.GetMatchingControls(matchChildControldata));
			}
			return matchingControls;
		}
		/// <summary>
		/// Base method of peer for most controls.
		/// </summary>
		/// <returns></returns>
		internal virtual CtrlButtonTypeGui GetControlStyle()
		{
			return default(CtrlButtonTypeGui);
		}

		/// <summary>
		/// Identifies if the control represents Magic Shape Control - WriteRectangle, WriteLine, ClosedGeometric or Round.
		/// </summary>
		/// <returns></returns>
		internal virtual bool IsShapeControl()
		{
			return false;
		}

		/// <summary>
		/// This method is for preparation of location properties - the must be set before we create the real component.
		/// It need to be set this way for VSTA because the new one must be in the site before the old one is destroyed.
		/// </summary>
		public virtual void SetLocationBeforeCreatingControl(object parent)
		{
			// Location is applied before the real component exists when a subclass requires it or
			// the parent is a table panel.
			if (SetLocationBeforeRealCreate || parent is DesignerTableControlPanel)
			{
				foreach (PropType propType in locationProperties)
				{
					// setting the properties value so it will be passed to the real component.
					if (((MagicPropList)PropertyListContainer.PropertiesViewModel.BaseList).IsPropertyExistsInModel(propType))
						ApplyProperty(propType);
				}
			}
		}

		public void OnEditTextLines(IDesignerHost host)
		{
			Control callerControl = HostControlFactory.GetHostChildControl(designerControl);
			TextUIEditor textUIEditor = new TextUIEditor(
				new TextUIEditorUserFactory().Create(
				designerControl,
				callerControl),
				callerControl);

			IDialogContentProvider dialogContentProvider = new OKCancelContentProvider(null)
			{
				ContentPresenter = textUIEditor,
				Title = Resources.TextDialogTitle_s
			};
			// 400 by 300 in WPF device-independent units.
			dialogContentProvider.PreferredSize = new System.Windows.Size(400, 300);
			TextUIEditorContentProvider textUIEditorContentProvider =
				new TextUIEditorContentProvider(textUIEditor, dialogContentProvider);
			DialogWindow winDialog = new DialogWindow(textUIEditorContentProvider, (IntPtr)ProjectManager.VsMainWindow);
			winDialog.ShowDialog();

			// DialogResult is nullable; only an explicit OK applies the text.
			if (winDialog.DialogResult != null && winDialog.DialogResult.Value == true)
			{
				// The text change runs in a designer transaction, so it is undone as a single
				// step.
				using (DesignerTransaction transaction = host.CreateTransaction("Set the text"))
				{
					//make text change
					ControlData data = designerControl.DesignerComponentPeer.ControlData;
					// Check boxes store their text in Label and table columns in ColumnTitle; all
					// other controls use Text.
					if (designerControl is DesignerCheckBox)
						data.PropList.Label = (string)textUIEditorContentProvider.Data;
					else if (designerControl is DesignerTableColumn)
						data.PropList.ColumnTitle = (string)textUIEditorContentProvider.Data;
					else
						data.PropList.Text = (string)textUIEditorContentProvider.Data;
					transaction.Commit();
				}
			}

			//Restore default language
			InputLanguage.CurrentInputLanguage = textUIEditor.originalInputLanguage;
		}

		public virtual void GetRectangleForStatusBar(out object x, out object y, out object width, out object height)
		{
			width = GetCoordinatePropertyValue(PropType.Width);
			height = GetCoordinatePropertyValue(PropType.Height);
			x = GetCoordinatePropertyValue(PropType.Left);
			y = GetCoordinatePropertyValue(PropType.Top);
		}
		internal object GetCoordinatePropertyValue(PropType propType)
		{
			// Coordinates with no descriptor are reported as 0.
			object value = 0;
			DesignPropertyDescriptor propertyDescriptor = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType);
			if (propertyDescriptor != null)
				value = ConvertCoordinateValue(propertyDescriptor.Converter, propertyDescriptor.GetPropertyValue(designerControl));

			return value;
		}
		internal object ConvertCoordinateValue(TypeConverter converter, object value)
		{
			// Converter output is parsed with the environment's decimal separator. With a comma
			// separator, "1,5" yields the double 1.5, while "12" has no separator and yields the
			// int 12.
			object result; //if the value is local dependent it use a comma as a decimal point.
			string inchesCoordinate = (string)converter.ConvertTo(value, typeof(string));
			if (inchesCoordinate.Contains(StudioEnvironment.EnvironmentItem.DecimalSeperator.ToString()))
			{
				System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo()
				{
					NumberDecimalSeparator = StudioEnvironment.EnvironmentItem.DecimalSeperator.ToString()
				};
				result = Double.Parse(inchesCoordinate, numberFormat);
			}
			else
				result = int.Parse(inchesCoordinate);
			return result;
		}

		/// <summary>
		/// sets the layer on which the control is drawn
		/// </summary>
		public virtual IDesignerComponent ComponentForLayer
		{
			get
			{
				return this.designerControl;
			}
		}

	}
}
