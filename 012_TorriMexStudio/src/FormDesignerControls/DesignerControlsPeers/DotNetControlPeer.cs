#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using com.torrimex.controls;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;

#endregion

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  /// <summary>
  /// Designer peer for .net controls
  /// </summary>
  class DotNetControlPeer : DesignerControlPeer
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="control">The .net control</param>
    public DotNetControlPeer(IDesignerComponent control)
      : base(control)
    {
      // The .NET object and object properties are the only property types this peer adds; all
      // other setters come from the base peer.
      propertySetterMethods.Add(PropType.DotnetObject, SetDotnetObjectProperty);
      propertySetterMethods.Add(PropType.ObjectProperties, SetObjectProperties);
    }

    #endregion

    #region Internals

    /// <summary>
    /// Sets the .net object property.
    /// </summary>
    /// <param name="propertyValue">The property value.</param>
    protected virtual void SetDotnetObjectProperty(object propertyValue)
    {
      SetDotNetControlInWrapper();
    }

    /// <summary>
    /// Sets the object properties.
    /// </summary>
    /// <param name="propertyValue">The property value.</param>
    protected void SetObjectProperties(object propertyValue)
    {
      // Object properties may not be broken out of the property list yet, so they are broken out
      // once on demand.
      if (ControlData.PropList.ObjectProperties == null)
        ControlData.PropList.BreakProperty(PropType.ObjectProperties);

      // If breaking out still leaves nothing, there are no model properties to push to the inner
      // control.
      if (ControlData.PropList.ObjectProperties == null)
        return;

      IEnumerable<object> sortedModelProps = ControlData.PropList.ObjectProperties.ModelProps;

      // We first set all the inherited properties, because the 
      // control dlls (specifically RTF) set other properties against our will
      var failed = new List<int>();
      // Inherited properties go first, and any that throw are kept to be retried once after the
      // others in this pass.
      foreach (int propId in sortedModelProps.Where(x => ControlData.PropList.ObjectProperties.IsPropertyInherited(x)))
      {
        // Some inherited props should not be done before the non-inherited (like wordwrap in rtf)
        try
        {
          SetDotNetPropertyValue(propId);
        }
        catch
        {
          failed.Add(propId);
        }
      }

      // Second try for inherited properties that failed, since some depend on another inherited
      // property set later; a failure here is dropped.
      foreach (int propId in failed)
      {
        try
        {
          SetDotNetPropertyValue(propId);
        }
        catch
        {
        }
      }

      // Non-inherited properties go last so that the values set on this control itself win over
      // anything the inherited ones changed.
      foreach (int propId in sortedModelProps.Where(x => !ControlData.PropList.ObjectProperties.IsPropertyInherited(x)))
      {
        try
        {
          SetDotNetPropertyValue(propId);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Sets the dot net property value.
    /// </summary>
    /// <param name="propId">The prop id.</param>
    private void SetDotNetPropertyValue(int propId)
    {
      // The property comes from the ancestor chain, so an inherited value may have been stored
      // with a different type than the control property.
      var dotnetProp = (DotNetProperty)ControlData.PropList.ObjectProperties.GetPropertyFromAncestor(propId);

      // Properties without data or turned off in their mapping are never written to the control.
      if (dotnetProp == null || !dotnetProp.MapDetails.WithData || !dotnetProp.MapDetails.Enabled)
        return;

      object value = dotnetProp.GetTypedValue<Object>();
      Control innerControl = null;
      PropertyInfo propertyInfoObj = null;
      // The wrapper hosts the real .NET control as its first child; with no child there is nothing
      // to set.
      if (((DotNetControlWrapper)Component).Controls.Count > 0)
      {
        innerControl = ((DotNetControlWrapper)Component).Controls[0];
        // The control property is found by its mapped name; if no public property has that name,
        // the value is skipped.
        propertyInfoObj = innerControl.GetType().GetProperty(dotnetProp.MapDetails.NameKey);
      }

      if (propertyInfoObj == null)
        return;
      // The property might have been inherited so we cast the value to the property type
      if (value != null && value.GetType() != propertyInfoObj.PropertyType)
      {
        value = CastValueToPropertyType(value, propertyInfoObj.PropertyType);
      }
      propertyInfoObj.SetValue(innerControl, value, null);
    }

    /// <summary>
    /// Casts the value to property type.
    /// Not using Convert.ChangeType so only convertible types will be handled in a special manner.
    /// For non convertible types, we simply cast them, hoping the runtime will not have a problem.
    /// </summary>
    /// <param name="o">the value of property to cast</param>
    /// <param name="type">the type to cast to</param>
    /// <returns></returns>
    private object CastValueToPropertyType(object o, Type type)
    {
      // Enums are built from their underlying type, so a long stored for an int-based enum is
      // first converted to int and then to the enum.
      if (type.IsEnum)
      {
        Type enumType = Enum.GetUnderlyingType(type);
        if (enumType != o.GetType())
        {
          o = CastValueToPropertyType(o, enumType);
        }
        return Enum.ToObject(type, o);
      }

      // An empty string can't be converted to char, so it maps to the null character.
      if (type == typeof(char) && o is string && string.IsNullOrEmpty((string)o))
        return '\0';

      // Convert.ChangeType can throw on an impossible conversion; callers catch that and skip the
      // property.
      if (o is IConvertible)
        return Convert.ChangeType(o, type);

      return o;
    }

    /// <summary>
    /// Sets the model property value in the control 
    /// </summary>
    /// <param name="value"></param>
    internal override void SetModelProperty(object value)
    {
      base.SetModelProperty(value); // This can be only for the design time control... 
      // A model change may swap the control type, so the hosted control is checked again after the
      // base update.
      SetDotNetControlInWrapper();  // If the control changed - change the control in the wrapper
    }

    /// <summary>
    /// Determines whether [should update controlcontrol] [the specified object type].
    /// </summary>
    /// <param name="objectType">Type of the object.</param>
    /// <returns></returns>
    private bool ShouldUpdateNetControlControl(string objectType)
    {
      // The wrapper is rebuilt only when the type it hosts differs from the configured object
      // type.
      return ((DotNetControlWrapper)Control).GetInnerControlType() != objectType;
    }

    /// <summary>
    /// Sets the DotNet control in wrapper.
    /// </summary>
    private void SetDotNetControlInWrapper()
    {
      string objectType = PropListBaseExtention.GetDotNetObjectType(PropertyListContainer.PropList);
      if (ShouldUpdateNetControlControl(objectType))
      {
        // Rebuilding all controls on the form is what replaces the hosted control with the new
        // type.
        ParentForm.InitControlsInfo(true);
      }
    }

    /// <summary>
    /// Called when [properties refreshed].
    /// </summary>
    protected override void OnPropertiesRefreshed()
    {
      base.OnPropertiesRefreshed();
      // Before initialization the properties are applied by SetInitialized instead, so they are
      // not pushed twice.
      if (initialized)
        SetObjectProperties(null);
    }

    /// <summary>
    /// Sets the is initialized.
    /// </summary>
    public override void SetInitialized()
    {
      base.SetInitialized();
      // Object properties can be applied only once the control is initialized, so they are pushed
      // here.
      SetObjectProperties(null);
    }

    #endregion
  }
}
