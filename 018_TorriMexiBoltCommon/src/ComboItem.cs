/*
 * Holds one selectable entry for a list or combo box: a display text, an arbitrary selected value,
 * an index, a check state, a description, a tooltip and three free strings. Only Description,
 * ToolTip and IsChecked raise PropertyChanged when set, so bindings refresh for those alone. The
 * copy constructor copies every property into a new instance. The event's backing field is
 * excluded from serialization, so subscribers are not written out with the item.
 */
using System;
using System.ComponentModel;

namespace Torrimex.iBolt.Common
{
    [Serializable]
    public class ComboItem : INotifyPropertyChanged
    {
		private string _displayValue;
        public int Index { get; set; }
		private object _selectedValue;
        
        public string Description
        {
            get { return desc; }
            set { desc = value; OnPropertyChanged("Description"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; OnPropertyChanged("ToolTip"); }
        }

        /// <summary>
        /// DisplayValue and SelectedValue raise no PropertyChanged, so a binding does not refresh
        /// when they change after it has read them.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                return _displayValue;
            }
            set
            {
                _displayValue = value;
            }
        }

        public object SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                _selectedValue = value;
            }
        }
        /// <summary>
        /// Property1 to Property3 are plain auto-properties with no change notification.
        /// </summary>
        public string Property1 { get; set; }
        public string Property2 { get; set; }
        
        public string Property3 { get; set; }

        
        private bool isChecked;
        private string desc;
        private string toolTip;

        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		

		/// <summary>
		/// Initializes an new instance of the <see cref="ComboItem" /> class.
		/// </summary>
		public ComboItem()
		{
		}

		/// <summary>
		/// Initializes an new instance of the <see cref="ComboItem" /> class from an existing item.
		/// </summary>
		/// <param name="item">The item to copy from.</param>
		public ComboItem(ComboItem item)
		{
			// A null item throws NullReferenceException here. SelectedValue is copied by
			// reference, so both items share the same object when it is a reference type.
			this.DisplayValue = item.DisplayValue;
			this.SelectedValue = item.SelectedValue;
            
            // These setters raise PropertyChanged, but a freshly built instance has no subscribers
            // yet, so nothing is notified.
            this.IsChecked = item.IsChecked;
            this.Description = item.Description;
            this.ToolTip = item.ToolTip;
		this.Property1 = item.Property1 ;
		this.Property2 = item.Property2;
		this.Property3 = item.Property3;
		this.Index = item.Index;

		}
		protected void OnPropertyChanged(string name)
		{
			// Copying the delegate to a local means a subscriber removed between the null check
			// and the call cannot make the invocation hit null.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
        
    }
	   
}
