/*
 * Edits a trigger's value in a grid cell, turning typed input into the value stored on the
 * TriggerClass given at construction, chosen by its trigger type. Error and prefix triggers
 * resolve the input to an expression key, user event triggers resolve it to a user event reference
 * in the task, and timer triggers turn it into a TimeSpan interval. ConvertFrom changes and
 * returns that same TriggerClass, and ConvertTo shows its current value.
 */
using System;
using System.ComponentModel;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
public class TriggerClassDisplayConverter:TypeConverter
  {
    private Task task;
    private TriggerClass triggerClass;

    public TriggerClassDisplayConverter(TriggerClass trigger, Task task)
    {
      triggerClass = trigger;
      this.task = task;
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      // Input is accepted only when a trigger is present and it has one of these four types;
      // anything else defers to the base converter.
      if (( triggerClass != null && triggerClass.TriggerType == com.torrimex.util.TriggerType.TIMER ) ||
         ( triggerClass != null && triggerClass.TriggerType == com.torrimex.util.TriggerType.ERROR ) ||
         ( triggerClass != null && triggerClass.TriggerType == com.torrimex.util.TriggerType.PREFIX ) ||
         ( triggerClass != null && triggerClass.TriggerType == com.torrimex.util.TriggerType.USER_EVENT ) )
        return true;
      
    return base.CanConvertFrom( context , sourceType );
  }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof( TriggerClass ))
        return true;
      return base.CanConvertTo( context , destinationType );
    }

    public override object ConvertFrom(ITypeDescriptorContext context , System.Globalization.CultureInfo culture , object value)
    {
      if (triggerClass != null)
      {
        // Trigger types outside these cases leave the trigger unchanged, but it is still returned.
        switch (triggerClass.TriggerType)
        {
          case com.torrimex.util.TriggerType.ERROR:
          case com.torrimex.util.TriggerType.PREFIX:
            
            var reference = new DataElementReferenceDisplayConverter(task.ExpressionsCollection).ConvertFrom(context, culture, value);
            triggerClass.SetTriggerValueObject(reference); //set the object value from the dataGrid
            break;

          case com.torrimex.util.TriggerType.TIMER:
            // The trigger type's name is passed as the converter parameter, and the result must be
            // a TimeSpan or the cast throws.
            triggerClass.TimerInterval = (TimeSpan)TriggerValueConverter.ConvertBack(value, triggerClass.TriggerType.ToString());
            break;

          case com.torrimex.util.TriggerType.USER_EVENT:
            var converter = new TaskElementReferenceDisplayConverter(x => x.UserEvents.DataElementCollection, this.task);
            var referenceObject = converter.ConvertFrom(context, culture, value);
            triggerClass.SetTriggerValueObject(referenceObject); //set the object value from the dataGrid
            break;

        }
      }
      else
        throw new NotImplementedException("TriggerClassDisplayConverter was not implemented for presenter " + this);

      return triggerClass;
    }

    public override object ConvertTo(ITypeDescriptorContext context , System.Globalization.CultureInfo culture , object value , Type destinationType)
    {
        //triggerClass is null for mock tasks ( used in repositories )
      if (triggerClass != null)
      {
        // The stored trigger value is returned whatever destination type was asked for.
        return triggerClass.GetTriggerValue();
      }
      return "";

    }
  }
}
