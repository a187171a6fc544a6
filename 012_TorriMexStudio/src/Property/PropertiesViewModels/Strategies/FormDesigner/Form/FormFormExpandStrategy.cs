namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormFormExpandStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormFormExpandStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        /// <summary>
        /// Only local forms are editable; external and reference forms are read-only. When Form is
        /// null, this always returns false and defaultReadOnly is ignored.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // cannot use viewModel.IsFormObject since it can be a frame, which expand is readonly 
            bool readOnly = false;
            if (viewModel.Form != null)
            {
                // check if external or reference component. we support resize only for local(program) components
                if (list.FormMode == com.torrimex.util.Area.FormExternal ||
                   list.FormMode == com.torrimex.util.Area.FormRef)
                {
                    readOnly = true;
                }
            }

            return readOnly;
        }
    }
}
