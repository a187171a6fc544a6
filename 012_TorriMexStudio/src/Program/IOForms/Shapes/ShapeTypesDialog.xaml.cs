/*
 * View model for choosing shapes as bit flags. It expands the selected and supported masks into
 * one ShapeItem per ShapeTypes member and rebuilds the selected mask from items marked selected.
 * IsDirty reports whether that mask differs from the starting one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Program.IOForms.Shapes;
using com.torrimex.util;

namespace TorriMex.Studio.Program.IOForms.Shapes
{
	public class ShapeTypesViewModel
    {
        List<ShapeItem> _shapeItems;
        public List<ShapeItem> ShapeItems
        {
            get { return _shapeItems; }
            set { _shapeItems = value; }
        }

        #region CTor

        private ushort oldSelectedShapes;

        public ShapeTypesViewModel(ushort selectedShapes, ushort supportedShapes)
        {
            ShapeItems = new List<ShapeItem>();
            
            foreach (ShapeTypes shape in Enum.GetValues(typeof(ShapeTypes)))
            {
                ShapeItem item = new ShapeItem(shape);
                // Each item is checked against the masks bit by bit; for a selected mask of A|B,
                // only items A and B start selected.
                item.IsSelected = ((ShapeTypes)(selectedShapes)).HasFlag(shape);
                item.IsSupported = ((ShapeTypes)(supportedShapes)).HasFlag(shape);
                ShapeItems.Add(item);
            }

            // Keeps the starting mask as the baseline for IsDirty.
            oldSelectedShapes = selectedShapes;
        }

        #endregion

		public ShapeTypes SelectedShapes
		{
			get
			{
				// Starts from an empty mask and ORs in each selected item, so with nothing
				// selected the result is 0.
				ShapeTypes selectedShapes = 0;

				foreach (ShapeItem x in ShapeItems.Where(x => x.IsSelected))
				{
					selectedShapes |= x.ShapeType;
				}

				return selectedShapes;
			}
		}

		public bool IsDirty
		{
			// Compares only the final masks, so turning an item off and back on leaves IsDirty
			// false.
			get { return !oldSelectedShapes.Equals((ushort)SelectedShapes); }
		}

	}
}
