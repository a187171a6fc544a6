/*
 * Converts between a subtask's display number, shown in the property grid, and its Isn within the
 * current task's program. Text is parsed, checked against the child count of the task's node in
 * the program's task header tree, and then mapped to an Isn. The property descriptor in the
 * context decides whether that Isn is wrapped in a Program ComplexIsn or returned as a plain int.
 * SubtaskItem values convert straight to a ComplexIsn, and ConvertTo maps an int or a ComplexIsn's
 * Isn back to display number text.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DisplayForms;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Task = TorriMex.Studio.Program.Task;
using com.torrimex.util;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	public class SubtaskDisplayConverter:TypeConverter
	{
		IPropertyListContainer container;

		/// <summary>
		/// The task is read through the container on each use, so conversions follow the task the
		/// view model holds at that time.
		/// </summary>
		Task Task { get { return container.PropertiesViewModel.Task; } }

		public SubtaskDisplayConverter(IPropertyListContainer container)
		{
			this.container = container;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if ( sourceType == typeof ( string ) || sourceType == typeof ( Program.Subtasks.SubtaskItem )  )
			{
				return true;
			}
			return base.CanConvertFrom( context, sourceType );
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if ( destinationType == typeof ( int ) )
			{
				return true;
			}
			return base.CanConvertTo( context, destinationType );
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			object result = null;
			if ( value is string )
			{
				result = ConvertFromString(context, value );
			}
			else if ( value is Program.Subtasks.SubtaskItem )
			{
				// A SubtaskItem that is not an ITableElement returns null here instead of reaching
				// the base converter.
				ComplexIsn cIsn = null;
				if (value is ITableElement)
					cIsn = new ComplexIsn(MagicObjects.Program) { Isn = ( (ITableElement) value ).Isn };
				return cIsn;
			}

			if ( result != null )
			{
				return result;
			}
			return base.ConvertFrom( context, culture, value );
		}

		public object ConvertFromString(ITypeDescriptorContext context, object value )
		{
			if ( value is string )
			{
				int displayIndex = ConvertFromStringToDisplayIndex( value );

				// use the context to determine
				// if the value is isn or display order

				if ( context != null )
				{
					if ( context.PropertyDescriptor is IMgPropertyDescriptor )
					{
						var propDesc = (DesignPropertyDescriptor)((IMgPropertyDescriptor)context.PropertyDescriptor).GetInnerPropertyDescriptor();

						if ( propDesc.PropType == PropType.PrgtskNum )
						{
							var cIsn = new ComplexIsn(MagicObjects.Program);
							int isn = Task.Program.SubTaskDisplayIndexToIsn(Task.Path, displayIndex);
							cIsn.Isn = isn;
							return cIsn;
						}
						if ( propDesc.PropType == PropType.SubtaskId )
						{
							return Task.Program.SubTaskDisplayIndexToIsn( Task.Path, displayIndex );
						}
					}
				}
				else
				{
					return Task.Program.SubTaskDisplayIndexToIsn( Task.Path, displayIndex );
				}
			}
			return null;
		}

		public int ConvertFromStringToDisplayIndex( object value )
		{
			int displayIndex = 0;
			// Blank text counts as 0, and the range check then allows 0 up to the number of child
			// subtasks; a task with three children accepts 0 to 3.
			if ( !String.IsNullOrWhiteSpace( (String) value ) && !Int32.TryParse( (String) value , out displayIndex ) )
			{
				throw new PropertyValidationException( StudioDllWrapper.MESSAGE_CODE.ErrorInvalidExpression );
			}

			var parent = Task.Program.TaskHeadersTree.Find( Task.Path );
			ErrorUtils.PropertyCheckRangeValidation(displayIndex, 0, parent.Children.Count, "subtask");
			return displayIndex;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			int displayIndex = 0;
			if ( value is int )
			{
				// A plain int uses the one-argument lookup, while a ComplexIsn is resolved against
				// the task's path.
				displayIndex = Task.Program.SubTaskIsnToDisplayIndex( (int) value );
			}
			else if ( value is ComplexIsn )
			{
				ComplexIsn complexIsn = value as ComplexIsn;
				displayIndex = Task.Program.SubTaskIsnToDisplayIndex( Task.path, complexIsn.Isn );

			}
			else
			{
				return base.ConvertTo( context, culture, value, destinationType );
			}

			return displayIndex.ToString();
		}
	}
}
