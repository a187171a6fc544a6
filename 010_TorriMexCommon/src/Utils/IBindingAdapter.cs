/*
 * Exposes a binding's update trigger, converter, converter parameter and mode, and returns a
 * BindingBase from CloneBinding.
 */
using System;
using System.Windows.Data;

namespace TorriMex.Common.Utils
{
    public interface IBindingAdapter
    {
        UpdateSourceTrigger UpdateSourceTrigger { get; set; }
        object Converter { get; set; }
        object ConverterParameter { get; set; }
        BindingMode Mode { get; set; }
        BindingBase CloneBinding();
    }
}
