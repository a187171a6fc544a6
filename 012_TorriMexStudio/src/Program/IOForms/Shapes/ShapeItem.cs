/*
 * Pairs one shape type with two settable flags recording whether it is selected and whether it is
 * supported.
 */
namespace TorriMex.Studio.Program.IOForms.Shapes
{
    public class ShapeItem
	{
		#region Constructor

		public ShapeItem(com.torrimex.util.ShapeTypes shapeType)
		{
			ShapeType = shapeType;
		}

		#endregion

		#region Public Properties

		public com.torrimex.util.ShapeTypes ShapeType { get; set; }
		public bool IsSelected { get; set; }
		public bool IsSupported { get; set; }

        #endregion

    }
}
