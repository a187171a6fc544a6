/*
 * Maps a display form number typed in the property grid to a ComplexIsn naming that form inside
 * the current task, and maps it back to the number for display. Forms are matched by their
 * AllFormsIndex, not by list position. The task is read from the container on every call, so
 * results follow whichever task the view model holds at that moment.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	class DisplayFormConverter:TypeConverter
	{
		IPropertyListContainer container;

		Task Task { get { return container.PropertiesViewModel.Task; } }

		public DisplayFormConverter(IPropertyListContainer container)
		{
			this.container = container;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{

			// Any source type is accepted; a value that is neither text nor a DisplayForm ends up
			// as a reference with Isn 0.
			return true;
		}

		public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
		{
			int isn = 0;
			int displayIndex = 0;
			if ( value is String )
			{
				if (!Int32.TryParse((String)value, out displayIndex))
				{
					throw new PropertyValidationException( StudioDllWrapper.MESSAGE_CODE.ErrorInvalidExpression );
				}
				// Zero skips the lookup and keeps Isn 0, which means no form is referenced.
				if ( displayIndex != 0 )
				{
					try
					{
                        //We cannot find form by Index, we need to find it by AllFormsIndex which is serialized
                        isn = Task.DisplayForms.DataElementCollection.Items.Where((x) => ((FormData)x).AllFormsIndex == displayIndex).First().Isn;
                    }
                    catch (Exception)
					{
                        // When no form matches, First throws and control lands here. The message
                        // gives the valid range as the first form's AllFormsIndex through that
                        // index plus the count minus one; for example, first index 1 with 3 forms
                        // gives 1 to 3.
                        int firstFormAllFormsIndex = 0;
						if (Task.DisplayForms.DataElementCollection.Items.Count > 0)
                        {
                            firstFormAllFormsIndex = ((FormData)Task.DisplayForms.DataElementCollection.Items[0]).AllFormsIndex;
						}
                        throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRangeIncludingZero, firstFormAllFormsIndex, firstFormAllFormsIndex + Task.DisplayForms.DataElementCollection.Items.Count - 1);					
					}
				}
			}
			else if ( value is DisplayForm )
			{
				isn = ( (DisplayForm) value ).Isn;
			}
			// The form reference gets a Program parent carrying the task's Isn only when that Isn
			// is positive.
			int taskIsn = Task.Isn;
			var res = new ComplexIsn( MagicObjects.None , isn );
			if (taskIsn > 0)
            {
				res.Parent = new ComplexIsn(MagicObjects.Program);
				res.Parent.Isn = taskIsn;
			}
			return res;
		}

        /// <summary>
        /// Convert back to a display form index after deserialization the loaded value is an ISN
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			if ( value is ComplexIsn )
			{
				ComplexIsn complexIsn = value as ComplexIsn;
				int Index = 0;

				// Isn 0 is shown as "0" without a lookup.
				if (complexIsn.Isn > 0)
				{
                    Index = ((FormData)Task.DisplayForms.DataElementCollection.ByIsn(complexIsn.Isn)).AllFormsIndex;
				}

				return Index.ToString();
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
}
