/*
 * Holds the mobile preview's view state: selected device, orientation, fit-to-pane flag and zoom
 * percentage. Each setter acts only when the value differs, and then raises PropertyChanged with a
 * PropertyValueEventArgs carrying both the new and the old value. The presenter subscribes to
 * these events to recompute sizes and re-render. MobileDeviceCollection hands out the
 * environment's device list when it has items, and otherwise a private list holding only
 * DefaultDevice.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.MobilePreview
{
    public class MobilePreviewData : INotifyPropertyChanged
    {
        private MobileDeviceItem device;

        public MobileDeviceItem Device
        {
            get { return device; }
            // Assigning null stores it but raises no event, so listeners only ever see a non-null
            // new device. The old value in the event may still be null.
            set
            {
                if (device != value)
                {
                    var oldValue = device;
                    device = value;

                    // Listeners dereference the new device, for example to recompute its DPI, so a
                    // null device is never announced.
                    if (value != null)
                        OnPropertyChanged(((Expression<Func<object, object>>) (x => ((MobilePreviewData) x).Device)).GetPropertyName(), value, oldValue);
                }
            }
        }

        private MobilePreviewOrientation orientation;

        public MobilePreviewOrientation Orientation
        {
            get { return orientation; }
            set
            {
                if (orientation != value)
                {
                    var oldValue = orientation;
                    orientation = value;

                    OnPropertyChanged(((Expression<Func<object, object>>)(x => ((MobilePreviewData)x).Orientation)).GetPropertyName(), (object)value, (object)oldValue);
                }
            }
        }

        /// <summary>
        /// Fallback device used when the environment has no devices. The presenter compares the
        /// current device to this instance by reference to tell that the list was empty.
        /// </summary>
        public MobileDeviceItem DefaultDevice = new MobileDeviceItem("iPhone 5", 640, 1136, 4, com.torrimex.util.OSType.IOS);

        private KeyedTableElementCollection mobileDeviceCollection = new KeyedTableElementCollection();

        public KeyedTableElementCollection MobileDeviceCollection
        {
            get
            {
                // When the environment has devices, the field is pointed at that very list and
                // returned, not a copy.
                if (StudioEnvironment.MobileDeviceItemCollection.MobileDeviceItemsCollection.Items.Count > 0)
                    mobileDeviceCollection = StudioEnvironment.MobileDeviceItemCollection.MobileDeviceItemsCollection.Items;
                else
                {
                    // If an earlier call left the field pointing at the environment's list, a
                    // fresh collection is made first, so Clear below never empties the
                    // environment's list.
                    if (ReferenceEquals(mobileDeviceCollection, StudioEnvironment.MobileDeviceItemCollection.MobileDeviceItemsCollection.Items))
                        mobileDeviceCollection = new KeyedTableElementCollection();
                    // Clearing before adding keeps exactly one entry, DefaultDevice, on repeated
                    // calls.
                    mobileDeviceCollection.Clear();
                    mobileDeviceCollection.Add(DefaultDevice);
                }

                return mobileDeviceCollection;
            }
        }

        private bool isFitToPane;

        public bool IsFitToPane
        {
            get { return isFitToPane; }
            set
            {
                if (isFitToPane != value)
                {
                    var oldValue = isFitToPane;
                    isFitToPane = value;

                    OnPropertyChanged(((Expression<Func<object, object>>)(x => ((MobilePreviewData)x).IsFitToPane)).GetPropertyName(), value, oldValue);
                }
            }
        }

        private int previewZoomPercentage;

        public int PreviewZoomPercentage
        {
            get { return previewZoomPercentage; }
            set
            {
                if (previewZoomPercentage != value)
                {
                    double oldValue = previewZoomPercentage;
                    previewZoomPercentage = value;

                    OnPropertyChanged(((Expression<Func<object, object>>)(x => ((MobilePreviewData)x).PreviewZoomPercentage)).GetPropertyName(), value, oldValue);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises plain PropertyChangedEventArgs without values. The presenter's handler only
        /// reacts to PropertyValueEventArgs, so changes reported through this overload are not
        /// acted on there.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Used by every setter in this class, so handlers can cast the event args to
        /// PropertyValueEventArgs and read NewValue and OldValue.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object newValue, object oldValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyValueEventArgs(propertyName, newValue, oldValue));
        }
    }
}
