using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.DataElement
{
	public abstract class RepositoryItem<DLLElementType> : TableDataElementBase<DLLElementType>, IComponentExposedItem,IComment
        where DLLElementType : new()
    {
        #region IComment Implementation
        /// <summary>
        /// The comment of the item, required by the IComment Interface
        /// </summary>
        public abstract string Comment { get; set; }
        #endregion

		public override int Isn { get; set; }
		
        public virtual int ComponentGlobalIsn { get; set; }

        /// <summary>
        /// Checks whether o is of the same class and has the same Isn and ComponentGlobalIsn.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            if (o == null || GetType() != o.GetType())
                return false;
            return Isn == ((ITableElement)o).Isn && ComponentGlobalIsn == ((IComponentExposedItem)o).ComponentGlobalIsn;
        }

		/// <summary>
		/// Combines Isn and ComponentGlobalIsn, the fields Equals compares, so equal items hash
		/// alike. For example, Isn 1 and ComponentGlobalIsn 2 give (851 * 37 + 1) * 37 + 2 =
		/// 1165058.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = unchecked(23*37);
			hash = (hash * 37) + Isn;
			hash = (hash * 37) + ComponentGlobalIsn;
			return hash;
		}

    }
}
