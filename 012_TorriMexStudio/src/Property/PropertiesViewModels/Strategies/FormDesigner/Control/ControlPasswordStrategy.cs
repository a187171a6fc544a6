using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	/// <summary>
	/// Password is locked for multiline controls and for browser edit controls that use a model.
	/// </summary>
	public class ControlPasswordStrategy : ControlStrategyBase, IPropertyReadOnly
    {
		public ControlPasswordStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }
        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (!viewModel.IsModel && list.ModelType.IsBrowserCtrl() && list.ModelType.IsEdit())
            {
                // Browser : Value of Browser's property Password needs to be update to 1 if the control is a child of a bound control within an HTML form that includes a field that is marked as a password.
                list.CopyPropertyFromParent(PropType.Password);
                isReadOnly = true;
            }
            else if (list.Multiline)
                isReadOnly = true;
            return isReadOnly;
        }
        #endregion IPropertyReadOnly
    }
}
