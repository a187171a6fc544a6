using System;
using System.Collections;
using System.Collections.Generic;
using com.torrimex.util.notifyCollection;

namespace com.torrimex.controls
{
   /// <summary>
   /// The columns of a TableControl, in display order; every change is told through
   /// CollectionChanged.
   /// </summary>
   public class TableColumns : IList<TableColumn>, IList, INotifyCollectionChanged
   {
      readonly List<TableColumn> columns = new List<TableColumn>();

      public event NotifyCollectionChangedEventHandler CollectionChanged;

      public TableColumns(TableControl tableControl)
      {
         TableControl = tableControl;
      }

      public TableControl TableControl { get; private set; }

      public int Count
      {
         get { return columns.Count; }
      }

      public TableColumn this[int index]
      {
         get { return columns[index]; }
         set
         {
            TableColumn old = columns[index];
            old.TableControl = null;
            value.TableControl = TableControl;
            columns[index] = value;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, index));
         }
      }

      public void Add(TableColumn column)
      {
         Insert(columns.Count, column);
      }

      public void Insert(int index, TableColumn column)
      {
         if (column.TableControl != null && column.TableControl != TableControl)
            column.TableControl.Columns.Remove(column);
         column.TableControl = TableControl;
         columns.Insert(index, column);
         OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, column, index));
      }

      public bool Remove(TableColumn column)
      {
         int index = columns.IndexOf(column);
         if (index < 0)
            return false;
         RemoveAt(index);
         return true;
      }

      public void RemoveAt(int index)
      {
         TableColumn column = columns[index];
         columns.RemoveAt(index);
         column.TableControl = null;
         OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, column, index));
      }

      /// <summary>
      /// moves the column at oldIndex to newIndex
      /// </summary>
      public void Move(int oldIndex, int newIndex)
      {
         if (oldIndex == newIndex || oldIndex < 0 || oldIndex >= columns.Count || newIndex < 0 || newIndex >= columns.Count)
            return;
         TableColumn column = columns[oldIndex];
         columns.RemoveAt(oldIndex);
         columns.Insert(newIndex, column);
         OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, column, newIndex, oldIndex));
      }

      public void Clear()
      {
         foreach (TableColumn column in columns)
            column.TableControl = null;
         columns.Clear();
         OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
      }

      public int IndexOf(TableColumn column)
      {
         return columns.IndexOf(column);
      }

      public bool Contains(TableColumn column)
      {
         return columns.Contains(column);
      }

      public void CopyTo(TableColumn[] array, int arrayIndex)
      {
         columns.CopyTo(array, arrayIndex);
      }

      public bool IsReadOnly
      {
         get { return false; }
      }

      public IEnumerator<TableColumn> GetEnumerator()
      {
         return columns.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return columns.GetEnumerator();
      }

      protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
      {
         if (CollectionChanged != null)
            CollectionChanged(this, e);
      }

      #region IList

      object IList.this[int index]
      {
         get { return this[index]; }
         set { this[index] = (TableColumn)value; }
      }

      int IList.Add(object value)
      {
         Add((TableColumn)value);
         return columns.Count - 1;
      }

      bool IList.Contains(object value)
      {
         return value is TableColumn && Contains((TableColumn)value);
      }

      int IList.IndexOf(object value)
      {
         return value is TableColumn ? IndexOf((TableColumn)value) : -1;
      }

      void IList.Insert(int index, object value)
      {
         Insert(index, (TableColumn)value);
      }

      void IList.Remove(object value)
      {
         if (value is TableColumn)
            Remove((TableColumn)value);
      }

      bool IList.IsFixedSize
      {
         get { return false; }
      }

      void ICollection.CopyTo(Array array, int index)
      {
         ((ICollection)columns).CopyTo(array, index);
      }

      bool ICollection.IsSynchronized
      {
         get { return false; }
      }

      object ICollection.SyncRoot
      {
         get { return this; }
      }

      #endregion
   }
}
