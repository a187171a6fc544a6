/*
 * Adapters that expose the UpdateSourceTrigger, Converter, ConverterParameter and Mode of either a
 * Binding or a MultiBinding through the one IBindingAdapter shape, so callers can adjust either
 * kind without knowing which it is. The generic base casts the BindingBase it receives to the
 * concrete type once, in its constructor, and each subclass forwards its properties straight to
 * that binding and its cloning to BindingUtils.CloneBinding.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Common.Utils
{
    abstract class BindingBaseAdapter<Tbinding> : IBindingAdapter
        where Tbinding : BindingBase
    {
        protected Tbinding BaseBinding { get; private set; }

        public BindingBaseAdapter(BindingBase binding)
        {
            // A binding of another type throws InvalidCastException here, at construction, rather
            // than on later property access.
            BaseBinding = (Tbinding)binding;
        }

        public abstract UpdateSourceTrigger UpdateSourceTrigger { get; set; }
        public abstract object Converter { get; set; }
        public abstract object ConverterParameter { get; set; }
        public abstract BindingMode Mode { get; set; }
        public abstract BindingBase CloneBinding();
    }

    class BindingAdapter : BindingBaseAdapter<Binding>
    {
        public BindingAdapter(BindingBase binding) : base(binding) { }

        public override UpdateSourceTrigger UpdateSourceTrigger
        {
            get { return BaseBinding.UpdateSourceTrigger; }
            // Setters change the wrapped binding itself; WPF throws InvalidOperationException when
            // a binding already in use is changed, so changing such a binding needs a copy from
            // CloneBinding.
            set { BaseBinding.UpdateSourceTrigger = value; }
        }

        public override object Converter
        {
            get { return BaseBinding.Converter; }
            // A converter that is not an IValueConverter throws InvalidCastException; null passes
            // the cast and clears the converter.
            set { BaseBinding.Converter = (IValueConverter)value; }
        }

        public override object ConverterParameter
        {
            get { return BaseBinding.ConverterParameter; }
            set { BaseBinding.ConverterParameter = value; }
        }

        public override BindingMode Mode
        {
            get { return BaseBinding.Mode; }
            set { BaseBinding.Mode = value; }
        }

        public override BindingBase CloneBinding()
        {
            return BindingUtils.CloneBinding(BaseBinding);
        }
    }

    class MultiBindingAdapter : BindingBaseAdapter<MultiBinding>
    {
        public MultiBindingAdapter(BindingBase binding) : base(binding) { }

        public override UpdateSourceTrigger UpdateSourceTrigger
        {
            get { return BaseBinding.UpdateSourceTrigger; }
            set { BaseBinding.UpdateSourceTrigger = value; }
        }

        public override object Converter
        {
            get { return BaseBinding.Converter; }
            // Here the converter must be an IMultiValueConverter, so a converter taken from a
            // BindingAdapter cannot be moved across.
            set { BaseBinding.Converter = (IMultiValueConverter)value; }
        }

        public override object ConverterParameter
        {
            get { return BaseBinding.ConverterParameter; }
            set { BaseBinding.ConverterParameter = value; }
        }

        public override BindingMode Mode
        {
            get { return BaseBinding.Mode; }
            set { BaseBinding.Mode = value; }
        }

        public override BindingBase CloneBinding()
        {
            return BindingUtils.CloneBinding(BaseBinding);
        }
    }
}
