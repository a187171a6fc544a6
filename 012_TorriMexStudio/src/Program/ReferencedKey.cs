#region Imports

using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using log4net;


#endregion

namespace TorriMex.Studio.Program
{
	///  <summary>
	/// Used to store the Referenced key info which allows to hold the element without really hold it.
	///  </summary>
	[Serializable]
	public class ReferencedKey : IConvertible<StudioDllWrapper.TASK_ELEMENT_ID>
	{
        public ReferencedKey(int isn, int parent)
        {
            initializeElement(isn, parent, 0);
        }

        public ReferencedKey(int isn, int parent, int componentGlobalIsn)
        {
            initializeElement(isn, parent, componentGlobalIsn);
        }

        public ReferencedKey()
        {
            initializeElement(0, 0, 0);
        }

		/// <summary> Isn of th Referenced DataElement </summary>
	    public int Isn { get; private set; }

		/// <summary> Isn of task header </summary>
		public int Parent { get; private set; }

		/// <summary> Isn of the referenced element's component </summary>
		public int ComponentGlobalIsn { get; private set; }
        
        public void initializeElement(int isn, int parent, int componentGlobalIsn)
        {
            Isn = isn;
            Parent = parent;
            ComponentGlobalIsn = componentGlobalIsn;
        }

        /// <summary>
        /// Copies the native element id into this key.
        /// </summary>
        public void ConvertFromDllElement(StudioDllWrapper.TASK_ELEMENT_ID dllData)
        {
            Isn = dllData.isn;
            Parent = dllData.parent;
            ComponentGlobalIsn = dllData.component;
            // In some cases the .net doesn't update the dll data, therfore we can't get back that 
            // it is "not connected" state, for example when we delete a line with that Var.
            if (Isn == 0)
            {
                Parent = 0;
            }
        }

        public void ConvertToDllElement(ref StudioDllWrapper.TASK_ELEMENT_ID dllData)
		{
			dllData.parent = Parent;
			dllData.isn = Isn;
			dllData.component = ComponentGlobalIsn;
		}

		/// <summary>
		/// Clear all data related to that element
		/// </summary>
	    public void reset()
	    {
            initializeElement(0, 0, 0);
	    }

		/// <summary>
		/// Hash function
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
		  // Mixes Parent, Isn and ComponentGlobalIsn with multiplier 37 and seed 23*37=851; for
		  // example Parent 1, Isn 2, component 0 gives ((851+1)*37+2)*37+0 = 1166462.
		  return ((unchecked(23 * 37) + Parent) * 37 + Isn) * 37 + ComponentGlobalIsn;
		}

		/// <summary>
		/// Check an equality 
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(System.Object obj)
		{
			// Equality is decided by comparing Parent, Isn and ComponentGlobalIsn.
			if (obj == null || !(obj is ReferencedKey))
				return false;
			else
				return Parent == ((ReferencedKey)obj).Parent && Isn == ((ReferencedKey)obj).Isn && ComponentGlobalIsn == ((ReferencedKey)obj).ComponentGlobalIsn;
		}
	}
}
