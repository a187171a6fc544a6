/*
 * Code-behind of the placement editing view. It binds a Placement built from the initial value as
 * DataContext. For table children, it locks each of the X, Y, DX and DY fields whose matching
 * Left, Top, Width or Height property has an expression. It also keeps a baseline so a change can
 * be detected. AreValuesValid must run before ValueWasChanged is read, because that call is what
 * computes the flag.
 */
using System.Windows;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
	public partial class PlacementEditor : PresenterBase
	{
		/// <summary>
		/// Object edited through binding; it is the DataContext the XAML fields read and write.
		/// </summary>
		internal Placement PlacementData;
		/// <summary>
		/// Baseline compared with PlacementData; it is an empty Placement when the initial value
		/// was not a Placement.
		/// </summary>
		private Placement oldPlacement;

		/// <summary>
		/// Each read-only flag defaults to false, so a field stays editable unless the constructor
		/// locks it.
		/// </summary>
		public static readonly DependencyProperty IsXFieldReadOnlyProperty = DependencyProperty.Register("IsXFieldReadOnly", typeof(bool),
						typeof(PlacementEditor), new UIPropertyMetadata(false));
		public static readonly DependencyProperty IsYFieldReadOnlyProperty = DependencyProperty.Register("IsYFieldReadOnly", typeof(bool),
						typeof(PlacementEditor), new UIPropertyMetadata(false));
		public static readonly DependencyProperty IsDXFieldReadOnlyProperty = DependencyProperty.Register("IsDXFieldReadOnly", typeof(bool),
						typeof(PlacementEditor), new UIPropertyMetadata(false));
		public static readonly DependencyProperty IsDYFieldReadOnlyProperty = DependencyProperty.Register("IsDYFieldReadOnly", typeof(bool),
						typeof(PlacementEditor), new UIPropertyMetadata(false));
	
		internal object OriginalValue { get; private set; }

		public bool ValueWasChanged { get; private set; }

		public bool IsXFieldReadOnly
		{
			get { return (bool)GetValue(IsXFieldReadOnlyProperty); }
			set { SetValue(IsXFieldReadOnlyProperty, value); }
		}

		public bool IsYFieldReadOnly
		{
			get { return (bool)GetValue(IsYFieldReadOnlyProperty); }
			set { SetValue(IsYFieldReadOnlyProperty, value); }
		}

		public bool IsDXFieldReadOnly
		{
			get { return (bool)GetValue(IsDXFieldReadOnlyProperty); }
			set { SetValue(IsDXFieldReadOnlyProperty, value); }
		}

		public bool IsDYFieldReadOnly
		{
			get { return (bool)GetValue(IsDYFieldReadOnlyProperty); }
			set { SetValue(IsDYFieldReadOnlyProperty, value); }
		}

		public override HelpWindowId HelpWindowId
		{
			get { return HelpWindowId.Placement; }
		}

		public PlacementEditor(MagicPropList propList, bool isTableChild, object initialValue)
		{
			PlacementData = new Placement(initialValue as Placement);
			// Set before InitializeComponent, so the XAML bindings resolve against PlacementData
			// as soon as the view loads.
			DataContext = PlacementData;
			// A field is locked only when both conditions hold. A table child whose Left has
			// expression 3 gets a read-only X, while a non-table control with the same expression
			// stays editable, as does a table child with expression 0.
			IsXFieldReadOnly = isTableChild && propList.GetPropertyExpression(PropType.Left) > 0;
			IsYFieldReadOnly = isTableChild && propList.GetPropertyExpression(PropType.Top) > 0;
			IsDXFieldReadOnly = isTableChild && propList.GetPropertyExpression(PropType.Width) > 0;
			IsDYFieldReadOnly = isTableChild && propList.GetPropertyExpression(PropType.Height) > 0;
			InitializeComponent();
			// Non-Placement values, null included, get an empty Placement as baseline, so any
			// non-default edit counts as a change.
			if( initialValue is Placement )
				oldPlacement = (Placement)initialValue;
			else
				oldPlacement = new Placement();
			OriginalValue = initialValue;
		}

		public PlacementEditor()
		{
		}

		public bool AreValuesValid()
		{
			// Recomputed on every call and before the field checks, so the flag is updated even
			// when a field turns out invalid.
			ValueWasChanged = !PlacementData.Equals(oldPlacement);
			return XField.IsValueValid() && YField.IsValueValid() &&
				DXField.IsValueValid() && DYField.IsValueValid();
		}
	}
}
