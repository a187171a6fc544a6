/*
 * Row view for a task line whose line type is read and written by reflection through a supplied
 * PropertyInfo. Changing the type is wrapped in PropertyChanging and PropertyChanged and done
 * under a deferred refresh of the owning hierarchy view. The row's data is then re-read at the
 * same index and made current again.
 */
using System.ComponentModel;
using System.Reflection;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program
{
	public class TypedTaskLineView : ValidatableItemView, INotifyPropertyChanging
	{
		public event PropertyChangingEventHandler PropertyChanging;
		PropertyInfo lineTypeProperty;
		/// <summary>
		/// Last line type seen by the setter; -1 means it has not yet been read from Data.
		/// </summary>
		int localLineTypeValue = -1;


		public TypedTaskLineView(TaskLine data, PropertyInfo lineTypeProperty)
			: base(data)
		{
			this.lineTypeProperty = lineTypeProperty;
		}

		public CollectionViewBase OwningCollectionView { get; set; }

		private MultipleElementManager ElementManager
		{
			get { return ((MultipleElementManagerViewModel)OwningCollectionView).MultipleElementManager; }
		}

		public int LineTypeIndex
		{
			get { return (Data == null) ? -1 : ((TaskLine)Data).LineComboBoxItems.IndexOf(LineType); }
			set { if (Data != null && value != -1) LineType = ((TaskLine)Data).LineComboBoxItems[value]; }
		}

		public object LineType
		{
			get { return (Data == null) ? 0 : lineTypeProperty.GetValue(Data, null); }
			set
			{
				if (Data == null) return;

				if (localLineTypeValue == -1)
				{
					localLineTypeValue = (int)LineType;
				}

				if (localLineTypeValue != (int)value)
				{
					localLineTypeValue = (int)value;

					OnPropertyChanging("LineType");
					// The index is taken before the write because the item at that position is
					// read back afterwards to pick up the data the view now holds.
					int itemIndex = OwningCollectionView.IndexOf(Data);
					using (OwningCollectionView.DeferRefresh())
					{
						lineTypeProperty.SetValue(Data, value, null);
					}
					Data = ((HierarchyItemView)((HierarchyView)OwningCollectionView).GetItemAt(itemIndex)).Data;
					OnPropertyChanged("LineType");

					OwningCollectionView.MoveCurrentToPosition(itemIndex);
				}
			}
		}

		protected void OnPropertyChanging(string propertyName)
		{
			if (PropertyChanging != null)
				PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
		}
	}
}
