/*
 * Common base for the form property strategies. It holds the form view model and the property list
 * they read and write, and offers shared helpers. ValidSplitterProperties resets a primary split
 * display that does not match the split direction. ShouldCallSetData and CheckReadOnly gate
 * properties that affect all forms on GUI1 models according to the environment's editor mode.
 */
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormStrategyBase
    {
        protected FormPropertiesViewModel viewModel;
        protected MagicPropListBase list;
        /// <summary>
        /// This is set only by the three-argument constructor; with the two-argument one it keeps
        /// the enum's default value, which both gate helpers test.
        /// </summary>
        private PropType propType;
       
        public FormStrategyBase(FormPropertiesViewModel pvm, MagicPropListBase list)
        {
            this.viewModel = pvm;
            this.list = list;
        }

        public FormStrategyBase(FormPropertiesViewModel pvm, MagicPropListBase list, PropType propType)
            : this(pvm, list)
        {
            this.propType = propType;
        }
        

        protected void ValidSplitterProperties(MagicPropListBase list)
        {
            // A horizontal split cannot keep Left or Right, and a vertical split cannot keep Top
            // or Bottom. Such a value falls back to Default, and all other values are kept.
            if (list.SplitWindow == SplitWindowType.Horizontal && (list.SplitPrimaryDisplay == SplitPrimaryDisplay.Left || list.SplitPrimaryDisplay == SplitPrimaryDisplay.Right)) 
            {
                list.SplitPrimaryDisplay = SplitPrimaryDisplay.Default;
            } 
            else if (list.SplitWindow == SplitWindowType.Vertical && (list.SplitPrimaryDisplay == SplitPrimaryDisplay.Top || list.SplitPrimaryDisplay == SplitPrimaryDisplay.Bottom))
            {
                list.SplitPrimaryDisplay = SplitPrimaryDisplay.Default;
            }
        }

        protected bool ShouldCallSetData()
        {
            // For an all-forms property on a GUI1 form, the answer depends only on the editor
            // mode: true outside the full task editor, false inside it.
            if (list.ModelType.IsFormGui1() && Program.IOForms.IOForm.PropertiesAffectingAllForms.Contains(propType))
            {
                if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
                {
                    return true;
                }
                
                return false;
            }

            return true;
        }

        protected bool CheckReadOnly(bool defaultReadOnly)
        {
            // This mirrors ShouldCallSetData: the property is locked outside the full task editor
            // and editable inside it, and every other case gets the caller's default.
            if (list.ModelType.IsFormGui1() && Program.IOForms.IOForm.PropertiesAffectingAllForms.Contains(propType))
            {
                if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
                {
                    return true;
                }

                return false;
            }

            return defaultReadOnly;
        }
    }
}
