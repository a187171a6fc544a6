/*
 * Specializes the repository strategy for program references, replacing the generic repository
 * editor with a program editor.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public class ProgramStrategy : RepositoryStrategy
    {
        #region constructors
        public ProgramStrategy(IPropertyListContainer container, PropType propType)
            : base(container ,propType, MagicObjects.Program)
	    {
		
	    }
        #endregion

        /// <summary>
        /// Unlike the base editor, this one does not receive AllowedModelTypes.
        /// </summary>
        public override UITypeEditor GetEditor()
        {
            return new ProgramUIEditor(container, this.propType);
        }
    }
}
