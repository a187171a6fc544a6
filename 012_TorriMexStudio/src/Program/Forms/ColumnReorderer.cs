/*
 * Holds a column control, a target layer, a horizontal offset and a set of controls. It applies
 * the offset or the layer to one given control per call, and UpdateColumnLayer applies the layer
 * to Column itself.
 */
using System.Collections.Generic;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.Forms
{
	public class ColumnReorderer
	{
		public ControlData Column
		{
			get;
			set;
		}
		public int NewLayer
		{
			get;
			set;
		}
		public long MoveBy
		{
			get;
			set;
		}
		public IEnumerable<ControlData> Controls
		{
			get;
			set;
		}
		public void UpdateLocation( ControlData item )
		{
			item.PropList.Left += MoveBy;
		}
		public void UpdateLayer( ControlData item )
		{
			// NewLayer is an int stored through a char cast, so only its low 16 bits are kept.
			item.PropList.Layer = ( char ) NewLayer;
		}
		public void UpdateColumnLayer()
		{
			UpdateLayer( Column );
		}
	}
}
