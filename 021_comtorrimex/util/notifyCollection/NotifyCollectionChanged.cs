using System;
using System.Collections;

namespace com.torrimex.util.notifyCollection
{
   /// <summary>
   /// What changed in a collection.
   /// </summary>
   public enum NotifyCollectionChangedAction
   {
      Add,
      Remove,
      Replace,
      Move,
      Reset
   }

   /// <summary>
   /// A change of a collection: the items added, removed or moved and their indexes (-1 when an
   /// index does not apply).
   /// </summary>
   public class NotifyCollectionChangedEventArgs : EventArgs
   {
      /// <summary>a Reset</summary>
      public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action)
      {
         Action = action;
         NewStartingIndex = -1;
         OldStartingIndex = -1;
      }

      /// <summary>an Add or Remove of one item at index (a Replace puts it in both lists)</summary>
      public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, object changedItem, int index)
         : this(action)
      {
         IList items = new ArrayList { changedItem };
         if (action != NotifyCollectionChangedAction.Add)
         {
            OldItems = items;
            OldStartingIndex = index;
         }
         if (action != NotifyCollectionChangedAction.Remove)
         {
            NewItems = items;
            NewStartingIndex = index;
         }
      }

      /// <summary>a Move of one item from oldIndex to index</summary>
      public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, object changedItem, int index, int oldIndex)
         : this(action)
      {
         IList items = new ArrayList { changedItem };
         NewItems = items;
         OldItems = items;
         NewStartingIndex = index;
         OldStartingIndex = oldIndex;
      }

      public NotifyCollectionChangedAction Action { get; private set; }

      public IList NewItems { get; private set; }

      public IList OldItems { get; private set; }

      public int NewStartingIndex { get; private set; }

      public int OldStartingIndex { get; private set; }
   }

   public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

   /// <summary>
   /// A collection that tells of its changes.
   /// </summary>
   public interface INotifyCollectionChanged
   {
      event NotifyCollectionChangedEventHandler CollectionChanged;
   }
}
