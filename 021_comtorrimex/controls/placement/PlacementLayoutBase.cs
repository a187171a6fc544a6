using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;

namespace Controls.com.torrimex
{
   /// <summary>
   /// Moves and resizes the controls of a container by their placement when the container changes
   /// size: each control moves and grows by its percentages of the change since the previous
   /// layout (_prevRect). Child containers (and the inner panel of a tab) lay out their own
   /// children the same way; a table spreads its change over its columns.
   /// </summary>
   public abstract class PlacementLayoutBase
   {
      protected Control _mainComposite;
      protected Rectangle _prevRect;
      protected bool _rightToLeft;

      protected PlacementLayoutBase(Control mainComposite, Rectangle rect, bool rightToLeft)
      {
         _mainComposite = mainComposite;
         _prevRect = rect;
         _rightToLeft = rightToLeft;
      }

      /// <summary>
      /// places the children of the container for its new size
      /// </summary>
      public void layout(Control container, LayoutEventArgs levent)
      {
         Rectangle rect = container.ClientRectangle;
         if (_prevRect.IsEmpty)
            _prevRect = rect;
         int dx = rect.Width - _prevRect.Width;
         int dy = rect.Height - _prevRect.Height;
         if (dx != 0 || dy != 0)
         {
            container.SuspendLayout();
            PlaceChildren(container, dx, dy);
            container.ResumeLayout(false);
         }
         _prevRect = rect;
         ReCalculateAndRefresh();
      }

      /// <summary>
      /// the size that holds all the children of the container (right and bottom of the farthest)
      /// </summary>
      public Point computeSize(Control container)
      {
         int right = 0, bottom = 0;
         foreach (Control child in GetInnerControl(container).Controls)
         {
            Rectangle bounds = GetSavedBounds(child) ?? Bounds(child);
            right = Math.Max(right, bounds.Right);
            bottom = Math.Max(bottom, bounds.Bottom);
         }
         LogicalControlsContainer logicalControls = GetLogicalControlsContainer(container);
         if (logicalControls != null)
         {
            foreach (PlacementDrivenLogicalControl logicalControl in logicalControls.LogicalControls)
            {
               Rectangle bounds = Bounds(logicalControl);
               right = Math.Max(right, bounds.Right);
               bottom = Math.Max(bottom, bounds.Bottom);
            }
         }
         return new Point(right, bottom);
      }

      void PlaceChildren(Control container, int dx, int dy)
      {
         Control inner = GetInnerControl(container);
         foreach (Control child in inner.Controls)
         {
            PlacementData placement = PlacementData(child);
            if (placement == null)
               continue;
            Rectangle bounds = GetSavedBounds(child) ?? Bounds(child);
            Rectangle newBounds = placement.Apply(bounds, dx, dy, _rightToLeft);
            if (child is TableControl)
            {
               ExecuteTablePlacement((TableControl)child, bounds.Width, newBounds.Width - bounds.Width, newBounds);
               continue;
            }
            if (newBounds != bounds)
               SetBounds(child, newBounds);
            int childDx = newBounds.Width - bounds.Width, childDy = newBounds.Height - bounds.Height;
            if (childDx != 0 || childDy != 0)
               PlaceChildren(child, childDx, childDy);
         }

         LogicalControlsContainer logicalControls = GetLogicalControlsContainer(inner);
         if (logicalControls != null)
         {
            foreach (PlacementDrivenLogicalControl logicalControl in logicalControls.LogicalControls)
            {
               PlacementData placement = PlacementData(logicalControl);
               if (placement == null)
                  continue;
               Rectangle newBounds = placement.Apply(Bounds(logicalControl), dx, dy, _rightToLeft);
               logicalControl.X = newBounds.X;
               logicalControl.Y = newBounds.Y;
               logicalControl.Width = newBounds.Width;
               logicalControl.Height = newBounds.Height;
            }
         }
      }

      /// <summary>called after each layout</summary>
      protected virtual void ReCalculateAndRefresh()
      {
         _mainComposite.Invalidate(true);
      }

      /// <summary>the control that holds the children of the container</summary>
      protected virtual Control GetInnerControl(Control container)
      {
         return container;
      }

      /// <summary>the logical controls of the container; null for none</summary>
      protected abstract LogicalControlsContainer GetLogicalControlsContainer(Control container);

      /// <summary>bounds of the control kept by the control itself, if it keeps them</summary>
      protected virtual Rectangle? GetSavedBounds(Control control)
      {
         return null;
      }

      protected virtual void SetBounds(Control control, Rectangle rect)
      {
         control.Bounds = rect;
      }

      /// <summary>bounds of a control or a logical control</summary>
      protected virtual Rectangle Bounds(object obj)
      {
         if (obj is Control)
            return ((Control)obj).Bounds;
         PlacementDrivenLogicalControl logicalControl = obj as PlacementDrivenLogicalControl;
         return logicalControl != null ? new Rectangle(logicalControl.X, logicalControl.Y, logicalControl.Width, logicalControl.Height) : Rectangle.Empty;
      }

      /// <summary>placement of a control or a logical control; null for none</summary>
      protected virtual PlacementData PlacementData(object obj)
      {
         PlacementDrivenLogicalControl logicalControl = obj as PlacementDrivenLogicalControl;
         return logicalControl != null ? logicalControl.PlacementData : null;
      }

      protected virtual bool IsTabControl(Control control)
      {
         return control is TabControl;
      }

      /// <summary>
      /// gives the table its new bounds and spreads the change of its width (dx) over its columns
      /// </summary>
      protected virtual void ExecuteTablePlacement(TableControl control, int prevWidth, int dx, Rectangle rect)
      {
         ITableManager tableManager = GetTableManager(control);
         if (tableManager != null)
            tableManager.ExecuteTablePlacement(prevWidth, dx, rect);
         else
            control.Bounds = rect;
      }

      protected virtual ITableManager GetTableManager(TableControl control)
      {
         return null;
      }
   }
}
