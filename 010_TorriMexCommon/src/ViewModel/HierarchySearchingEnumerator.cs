namespace TorriMex.Common.ViewModel
{
  using System;
  using System.Collections;
  using System.Collections.Generic;

  /// <summary>
  /// Depth-first walk of the tree under rootItem, in pre-order going forward and in reverse going
  /// backward, stopping only at nodes that match the predicate. The search starts after startItem
  /// and never leaves the subtree of rootItem.
  /// </summary>
  public class HierarchySearchingEnumerator : IEnumerator
  {
    private HierarchyItemView rootItem;
    private HierarchyItemView startItem;
    private Predicate<HierarchyItemView> criteria;
    private bool bSearchBackwards;
    private HierarchyItemView currentItem;
    /// <summary>
    /// One entry per level from rootItem down to currentItem. The top entry is the index of
    /// currentItem's last visited child, with -1 meaning none yet.
    /// </summary>
    private Stack<int> indices;

    public HierarchySearchingEnumerator(HierarchyItemView rootItem, Predicate<HierarchyItemView> predicate, HierarchyItemView startItem, bool bSearchBackwards)
    {
      this.rootItem = rootItem;
      this.startItem = startItem;
      this.criteria = predicate;
      this.bSearchBackwards = bSearchBackwards;
      this.indices = new Stack<int>();
      this.Reset();
    }

    /// <summary>
    /// Returns the node's Data, not the node.
    /// </summary>
    public object Current
    {
      get
      {
        if (this.currentItem == null)
        {
          return null;
        }

        return this.currentItem.Data;
      }
    }

    public bool MoveNext()
    {
      if (this.bSearchBackwards)
      {
        return this.MoveBackward(this.criteria);
      }
      else
      {
        return this.MoveForward(this.criteria);
      }
    }

    public void Reset()
    {
      this.indices.Clear();
      // Starting at -1 makes the first forward step enter child 0 of the root, so the root itself
      // is never tested going forward. Going backward with no startItem, the walk starts past the
      // root's last child.
      this.indices.Push(this.bSearchBackwards && this.startItem == null ? this.rootItem.Children.Count : -1);
      this.MoveToStartItem();
    }

    private bool MoveForward(Predicate<HierarchyItemView> predicate)
    {
      while (this.indices.Count > 0)
      {
        int childIndex = this.indices.Pop();
        childIndex++;
        // Entering a child pushes its index and a fresh -1 for its own children.
        if (childIndex < this.currentItem.Children.Count)
        {
          this.currentItem = this.currentItem.Children[childIndex];
          this.indices.Push(childIndex);
          this.indices.Push(-1);
          if (predicate(this.currentItem))
          {
            return true;
          }
        }
        else
        {
          // The walk never climbs above rootItem; running out of the root's children ends the
          // search.
          if (this.currentItem == this.rootItem)
          {
            return false;
          }

          this.currentItem = this.currentItem.Parent;
        }
      }

      return false;
    }

    private bool MoveBackward(Predicate<HierarchyItemView> predicate)
    {
      while (this.indices.Count > 0)
      {
        int childIndex = this.indices.Pop();
        childIndex--;
        if (childIndex < 0)
        {
          if (this.currentItem == this.rootItem)
          {
            return false;
          }

          // Going backward, a parent is tested when the walk climbs back to it from its first
          // child, which is the last of its children visited.
          this.currentItem = this.currentItem.Parent;
          if (this.indices.Peek() == 0 && predicate(this.currentItem))
          {
            return true;
          }
        }
        else
        {
          this.currentItem = this.currentItem.Children[childIndex];
          this.indices.Push(childIndex);
          // Pushing the child count makes the next backward step start at this child's last child.
          this.indices.Push(this.currentItem.Children.Count);

          // A node with children is tested later, when the walk climbs back to it.
          if (this.currentItem.Children.Count == 0 && predicate(this.currentItem))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Finds startItem with a forward walk using Equals, which leaves the stack on its path. If
    /// startItem is not under rootItem the walk empties the stack, so every MoveNext returns false.
    /// </summary>
    private void MoveToStartItem()
    {
      this.currentItem = this.rootItem;
      if (startItem != null)
      {
        this.MoveForward((HierarchyItemView item) => item.Equals(this.startItem));
      }
    }
  }
}
