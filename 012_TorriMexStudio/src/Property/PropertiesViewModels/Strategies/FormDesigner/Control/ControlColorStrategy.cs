/*
 * Holds three color-property strategies for form controls. Each one exposes its own selected color
 * index from the shared property list and passes its own property type to the common color base
 * class. The main color strategy decides when the color is locked from the control type and its 3D
 * style. It also drops the expression option for rich text outside rich-client controls. The
 * hovering and visited color strategies are editable only on hyper buttons.
 */
using System.Windows.Controls;
using System.Windows.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlColorStrategy : ControlColorStrategyBase, IPropertyReadOnly, IPropertyHasExpression
	{
		public override long SelectedColorIndex
		{
			get { return list.Color; }
		}

		public ControlColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(container, pvm, list, PropType.Color)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool readOnly = false;
			if (!list.ModelType.IsBrowserCtrl())
			{
				// First rule: lines, list boxes, combo boxes and images drawn in 3D are locked at
				// once, unless they are rich-client or Gui0 controls.
				if (!list.ModelType.IsRichClientCtrl()
					&& (list.ModelType.IsLine() || list.ModelType.IsListBox() || list.ModelType.IsComboBox() || list.ModelType.IsImage())
					&& list.IsPropertyExistsInModel(PropType.Style3d) && list.Style3d.Is3D() && (!list.ModelType.IsGui0Ctrl()))
				{
					readOnly = true;
					return readOnly;
				}
				// This is reached by lines the first rule skipped, such as Gui0 or rich-client
				// lines, which are still locked when drawn in 3D.
				if (list.ModelType.IsLine() && list.IsPropertyExistsInModel(PropType.Style3d) && list.Style3d.Is3D())
				{
					readOnly = true;
				}
				else if (list.IsRichText() && !list.ModelType.IsRichClientCtrl())
					readOnly = false;
				else if (list.ModelType == ModelType.CtrlGui1Table)
					readOnly = list.Style3d.Is3D();
				else if (list.ModelType == ModelType.CtrlGui1Column)
				{
					// A Gui1 column follows its parent table: it is locked when the parent's
					// Style3d is raised 3D. The container is cast to ControlData to reach that
					// parent.
					readOnly = (((ControlData)viewModel.Container).ContainerParent.PropList.Style3d.Raised3D());
				}
			}
			return readOnly;
		}

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			bool hasExpression = defaultHasExpression;
			if (list.IsRichText() && !list.ModelType.IsRichClientCtrl())
			{
				hasExpression = false;
			}
			return hasExpression;
		}
	}
	public class ControlHoveringColorStrategy : ControlColorStrategyBase, IPropertyReadOnly
	{
		public override long SelectedColorIndex
		{
			get { return list.HoveringColor; }
		}

		public ControlHoveringColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(container, pvm, list, PropType.HoveringColor)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			if (list.IsHyperButton())
				return false;
			return true;
		}
	}

	public class ControlVisitedColorStrategy : ControlColorStrategyBase, IPropertyReadOnly
	{
		public override long SelectedColorIndex
		{
			get { return list.VisitedColor; }
		}
		public ControlVisitedColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(container, pvm, list, PropType.VisitedColor)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			if (list.IsHyperButton())
				return false;
			return true;

		}
	}
}
