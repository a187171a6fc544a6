using System.Linq;

namespace TorriMex.Studio.Property
{
    /// <summary>
    /// This class represents a proplist for system components
    /// </summary>
    public class MagicSystemPropList : MagicPropListBase
    {

        public MagicSystemPropList(ModelType model) : base(model) { }

        /// <summary>
        /// Check if property inherited from parent
        /// </summary>
        /// <param name="propType"></param>
        /// <returns></returns>
        public override bool IsPropertyInherited(object propType)
        {
            return false;
        }

        /// <summary>
        /// Retrive parent PropList
        /// </summary>
        public override PropListBase ParentPropList
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The dictionary always returns this list's own brokenProperties.
        /// </summary>
        public override IPropertiesDictionary CreateBrokenProperties()
        {
            return new BasicPropertiesDictionary(_ => this.brokenProperties, new MagicPropertyFactory());
        }

    }
}
