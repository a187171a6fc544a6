/*
 * Builds the property-grid view model for a form on top of the control view model. The constructor
 * keeps the container as FormData and fills the inherited strategies table with one form-specific
 * strategy per PropType, so each form property is routed to its own rules for display, editing and
 * read-only state. The class also adjusts a few base rules. IsFormObject always reports true.
 * Width may be set while read-only on text and GUI-1 model forms. Setting an expression on an
 * inherited property puts back the value it had before. In the full task editor, a main-program
 * form can be edited only while its task is the current task.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Project;
using System.Drawing.Design;
using com.torrimex.richclient.std;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Form;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels
{
	public class FormPropertiesViewModel : ControlBasePropertiesViewModel
	{
		/// <summary>
		/// Null when the container passed to the constructor is not a FormData, because it is
		/// filled with an as cast.
		/// </summary>
		public FormData Form { get; set; }

		[BrowsableBy(UserType.Developer)]
		[HelpTooltip(PropType.IsFormObject, true)]
		[ReadOnly(true)]
		[Category(CategoryType.Links)]
		public override bool IsFormObject
		{
			get
			{
				// Always true for a form, whatever was last assigned; the setter still forwards
				// the value to the base property.
				return true;
			}
			set
			{
				base.IsFormObject = value;
			}
		}

		public override PropType[] ChangeOrderWhenResetAll
		{
			get
			{
				// Reset-all handles these properties in this order: unit of measure first, then
				// the vertical and horizontal factors, the grid steps and the font last.
				return new[] { PropType.Uom, PropType.VerticalFactor, PropType.HorizontalFactor, PropType.GridX, PropType.GridY, PropType.Font };
			}
		}

		public FormPropertiesViewModel(IPropertyListContainer propertyListContainer)
			: base(propertyListContainer)
		{
			// Assigned before the strategies are built, because the MergeTags strategy further
			// down receives this value.
			Form = propertyListContainer as FormData;

			// Keyed by PropType, so each form property is looked up to exactly one strategy
			// instance from this table.
			strategies[PropType.Name] = new FormNameStrategy(this, list);
			strategies[PropType.PulldownMenuOld] = new FormPullDownMenuOldStrategy(this, list);
			strategies[PropType.ContextMenuOld1] = new FormContextMenuOld1Strategy(this, list);

			// Model-related and help entries take the property container instead of this view
			// model, so they read the form's data through it.
			strategies[PropType.Model] = new FormModelStrategy(this, list, container);
			strategies[PropType.ModelDescription] = new ModelNameStrategy(container);
			strategies[PropType.HelpScr] = new HelpStrategy(container, PropType.HelpScr);
			strategies[PropType.GridX] = new FormGridXStrategy(this, list);
			strategies[PropType.GridY] = new FormGridYStrategy(this, list);
			strategies[PropType.HorizontalFactor] = new FormHorizontalFactorStrategy(this, list);
			strategies[PropType.VerticalFactor] = new FormVericalFactorStrategy(this, list);
			strategies[PropType.Uom] = new FormUOMStrategy(this, list);
			strategies[PropType.FormName] = new FormFormNameStrategy(this, list);
			strategies[PropType.ShowInWindowMenu] = new FormShowInWindowMenuStrategy(this, list);
			strategies[PropType.WindowType] = new FormWindowTypeStrategy(this, list);
			strategies[PropType.LinesInTable] = new FormLinesInTableStrategy(this, list);
			// Built from the container alone, unlike most entries, which also take this view model
			// and the property list.
			strategies[PropType.ContextMenu] = new FormContextMenuStrategy(propertyListContainer);
			strategies[PropType.WindowSort] = new FormWindowSortStrategy(this, list);
			// Takes no arguments, so it cannot depend on this form's data.
			strategies[PropType.UserstateId] = new FormUserStateIdentifierStrategy();
			strategies[PropType.PersistentFormStateVersion] = new FormPersistentFormStateVersionStrategy(this, list);
			strategies[PropType.CustomProperties] = new FormCustomPropertiesStrategy(this, list, propertyListContainer);
			strategies[PropType.TitleBar] = new FormTitleBarStrategy(this, list);
			strategies[PropType.SystemMenu] = new FormSystemMenuStrategy(this, list);
			strategies[PropType.Minbox] = new FormMinboxStrategy(this, list);
			strategies[PropType.Maxbox] = new FormMaxboxStrategy(this, list);
			strategies[PropType.DefaultButton] = new FormDefaultButtonStrategy(this, propertyListContainer);
			strategies[PropType.FormExpand] = new FormFormExpandStrategy(this, list);
			strategies[PropType.Hebrew] = new FormHebrewStrategy(this, list);
			// Navigation-drawer and action-bar menus share one strategy type but get separate
			// instances.
			strategies[PropType.NavigationDrawerMenu] = new FormMobileMenuStrategy(propertyListContainer, this, list);
			strategies[PropType.ActionBarMenu] = new FormMobileMenuStrategy(propertyListContainer, this, list);
			strategies[PropType.TitleBarColor] = new FormTitleBarColorStrategy(propertyListContainer, this, list);
			strategies[PropType.PopUp] = new FormPopupStrategy(propertyListContainer, this, list);
			strategies[PropType.OrientationLock] = new FormOrientationLockStrategy(propertyListContainer, this, list);
			strategies[PropType.EnterAnimation] = new FormEnterAnimationStrategy(propertyListContainer, this, list);
			strategies[PropType.ExitAnimation] = new FormExitAnimationStrategy(propertyListContainer, this, list);
			strategies[PropType.AdditionalInformation] = new FormAdditionalInformationStrategy(propertyListContainer, this, list);
			strategies[PropType.Font] = new FormFontStrategy(propertyListContainer, this, list);
			strategies[PropType.GradientColor] = new FormGradientColorStrategy(propertyListContainer, this, list);
			strategies[PropType.GradientStyle] = new FormGradientStyleStrategy(propertyListContainer, this, list);
			strategies[PropType.Color] = new FormColorStrategy(propertyListContainer, this, list);
			strategies[PropType.BorderStyle] = new FormBorderStyleStrategy(this, list);
			strategies[PropType.Wallpaper] = new FormWallpaperStrategy(this, list);
			strategies[PropType.TemplateFile] = new FormTemplateFileStrategy(propertyListContainer, this, list);
			strategies[PropType.AllowZoom] = new FormAllowScalingStrategy(this, list);
			strategies[PropType.PulldownMenu] = new FormPulldownMenuStrategy(propertyListContainer, this, list);
			strategies[PropType.DisplayMenu] = new FormDisplayMenuStrategy(this, list);
			strategies[PropType.DisplayToolbar] = new FormDisplayToolbarStrategy(this, list);
			strategies[PropType.DisplayStatusBar] = new FormDisplayStatusBarStrategy(this, list);
			strategies[PropType.StartupMode] = new FormStartupModeStrategy(this, list);
			strategies[PropType.StartupPosition] = new FormStartupPositionStrategy(this, list);
			strategies[PropType.Placement] = new FormPlacementStrategy(this, list);
			strategies[PropType.Left] = new FormLeftCoordinateStrategy(this, list);
			strategies[PropType.Top] = new FormTopCoordinateStrategy(this, list);
			strategies[PropType.Width] = new FormWidthCoordinateStrategy(this, list);
			strategies[PropType.Height] = new FormHeightCoordinateStrategy(this, list);
			strategies[PropType.MinimumWidth] = new FormMinimumWidthStrategy(this, list);
			strategies[PropType.MinimumHeight] = new FormMinimumHeightStrategy(this, list);
			strategies[PropType.TabbingOrder] = new FormTabbingOrderStrategy(this, list);
			strategies[PropType.Hyperlink] = new FormHyperlinkStrategy(this, list);

			strategies[PropType.FramesetSpaceing] = new FormFramesetSpaceingStrategy(this, list);
			strategies[PropType.SplitWindowChild] = new FormSplitWindowChildStrategy(this, list);
			strategies[PropType.SplitPrimaryDisplay] = new FormSplitPrimaryDisplayStrategy(this, list);
			strategies[PropType.SplitPlacement] = new FormSplitPlacementStrategy(this, list);
			strategies[PropType.SplitOffsetPercent] = new FormSplitOffsetPercentStrategy(this, list);
			strategies[PropType.SplitPrimaryMinSize] = new FormSplitPrimaryMinSizeStrategy(this, list);
			strategies[PropType.SplitSecondayMinSize] = new FormSplitSecondayMinSizeStrategy(this, list);
			strategies[PropType.SplitStyle] = new FormSplitStyleStrategy(this, list);
			strategies[PropType.FramesetBorder] = new FormFramesetBorderStrategy(this, list);
			// Receives Form, which is null when the container was not a FormData.
			strategies[PropType.MergeTags] = new FormMergeTagsStrategy(propertyListContainer, Form);
			strategies[PropType.FramesLayout] = new FramesLayoutStrategy(propertyListContainer, this, list);
		}

		public override string GetClassName()
		{
			// The model type's enum name is used as a localization key, and the result is joined
			// with the form label, giving "{model name} {form label}".
			string modelName = Localization.GetStringByDefaultKey(list.ModelType.ToString());
			return string.Format("{0} {1}", modelName, Resources.Form_s);
		}

		protected override bool CanSetReadOnlyProperty(PropType propType)
		{
			// Only text and GUI-1 model forms get this rule; every other model type goes straight
			// to the base check.
			if (list.ModelType == ModelType.FormText ||
				list.ModelType == ModelType.FormGui1)
			{
				// Width stays settable on these forms unless the whole project is open read-only.
				if (propType == PropType.Width)
					return !ProjectManager.Instance.IsReadOnly;
			}

			return base.CanSetReadOnlyProperty(propType);
		}

		public override void SetPropertyExpression(object propType, int expression)
		{
			// Stays null when the property is not inherited, and then nothing is restored after
			// the base call.
			object oldValue = null;
			if (list.IsPropertyInherited(propType))
				oldValue = GetPropertyValue(propType);             // Get the propped value in case it is reset.
			// The base call may reset the property, which is why the inherited value was read
			// first.
			base.SetPropertyExpression(propType, expression);
			// An inherited property whose value is null is not restored either, since null is also
			// the "nothing captured" marker.
			if (oldValue != null)
				SetPropertyValue(propType, oldValue, false);
		}

        public override bool IsReadOnly
        {
            get
            {
                // This lock applies only in the full task editor, and only when the form's task is
                // a main program.
                if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
                {
                    // A main-program form whose task is not the main component's current task is
                    // read-only. In every other case the base rule decides.
                    if(Task.IsMainProgram)
                        if (ProjectManager.Instance.MainComponent.CurrentTask != Task)
                            return true;
                }
                return base.IsReadOnly;
            }
        }

    }
}
