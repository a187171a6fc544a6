/*
 * Holds one picture being edited and keeps two forms of it in step through the native studio
 * library: the picture string, and a structured PicDetails record with the flags and the fill,
 * sign and format values. The constructor runs PictureToPic once to parse the picture string into
 * PicDetails and a sample mask. After that, every property setter changes PicDetails and calls
 * UpdatePictureFromPic, which runs PicToPicture to rebuild the picture string, the mask and the
 * format. Both conversions marshal the details into unmanaged memory, call the library and read
 * the results back. Setters raise PropertyChanged so that bound editors refresh.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Picture
{
    /// <summary>
    /// Each setter compares with the current value first and does nothing when it is unchanged, so
    /// a binding that writes back the same value triggers no native call.
    /// </summary>
    public class PictureData : INotifyPropertyChanged
    {
        public PictureDetails PicDetails = new PictureDetails();
        public StorageAttributeType attribute;
        /// <summary>
        /// Sets both the sample buffer length and the length passed to PictureToPic; any value of
        /// zero or less gives a 256-space buffer while the value itself is still passed on.
        /// </summary>
        private int sampleSize = -1;
        /// <summary>
        /// Passed to PictureToPic; InitPicFromPicture forces it to true for web client tasks.
        /// </summary>
        private bool disableMask;
        private string userStringfiled;
        private Task task;

        public string Picture { get; set; }
        private string sample { get; set; }
        public string Mask
        {
            // The mask preview produced by the native library. Only the two conversion methods
            // assign it, which is why setters raise "Mask" after converting.
            get { return sample; }
        }
        /// <summary>
        /// Lets the conversion methods store the format without the public setter's reconversion.
        /// It still raises PropertyChanged with an empty name, which bindings treat as all
        /// properties changed.
        /// </summary>
        private string userString
        {
            get { return userStringfiled; }
            set
            {
                if (userStringfiled != value)
                {
                    userStringfiled = value;
                    OnPropertyChanged("");
                }
            }
        }
        /// <summary>
        /// Setting a new format stores it, rebuilds the picture from it and then notifies all
        /// properties. Because the private setter and UpdatePictureFromPic can also notify, one
        /// change may raise the event more than once.
        /// </summary>
        public string UserString
        {
            get { return userString; }
            set
            {
                if (userString != value)
                {
                    userString = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("");
                }
            }
        }

        /// <summary>
        /// All arguments are stored before parsing because InitPicFromPicture reads Picture,
        /// attribute, task, sampleSize and disableMask.
        /// </summary>
        public PictureData(StorageAttributeType attribute, string picture, Task task, int samplesize = -1, bool disableMask = false)
        {
            Picture = picture;
            this.attribute = attribute;
            this.task = task;
            sampleSize = samplesize;
            this.disableMask = disableMask;

            InitPicFromPicture();
        }

        /// <summary>
        /// Parses Picture into PicDetails and the mask. The method marshals an empty PicDetails and
        /// copies the picture and a buffer of spaces into COM task memory. It then calls
        /// PictureToPic with the attribute cast to char, unmarshals the result into a fresh
        /// PictureDetails and reads the sample. Finally it copies the parsed Format into
        /// userString. Example: with sampleSize -1, the sample buffer is 256 spaces and -1 is
        /// passed as the length.
        /// </summary>
        private void InitPicFromPicture()
        {
            StudioDllWrapper.PIC pic = new StudioDllWrapper.PIC();
            PicDetails.ConvertToDllElement(ref pic);
            IntPtr ptrPic = MarshalObject.MarshalStructure(pic);
            IntPtr ptrSample = Marshal.StringToCoTaskMemUni(new string(' ', sampleSize > 0 ? sampleSize : 256));
            IntPtr ptrpict = Marshal.StringToCoTaskMemUni(Picture);

            // Web client tasks get masking disabled whatever the constructor was given;
            // IsMaskingSupported reports the same condition to the UI.
            if (task != null && task.IsTaskWebClient)
            {
                disableMask = true;
            }
            StudioDllWrapper.Instance.PictureToPic((char)attribute, ptrpict, ptrPic, ptrSample, sampleSize, disableMask);

            PicDetails = (PictureDetails)MarshalObject.UnMarshalAndFreeConvertible<StudioDllWrapper.PIC>
            (
                delegate (IntPtr ptr, object p) { return new PictureDetails(); },
                ptrPic
            );
            sample = MarshalObject.UnmarshalAndFreeUnicode(ptrSample);
            // Called only to free the picture copy; the string it returns is discarded.
            MarshalObject.UnmarshalAndFreeUnicode(ptrpict);
            userString = PicDetails.Format;
        }

        /// <summary>
        /// Reverse conversion, run after each property change. PicToPicture writes the picture into
        /// a 100-character buffer and the mask into a 256-character buffer. The method then reads
        /// back PicDetails, the sample, the format and Picture, freeing each buffer.
        /// </summary>
        public void UpdatePictureFromPic()
        {
            StudioDllWrapper.PIC pic = new StudioDllWrapper.PIC();
            // The format must be copied in before marshalling, because the structure sent to the
            // library is built from PicDetails.
            PicDetails.Format = UserString;
            PicDetails.ConvertToDllElement(ref pic);
            IntPtr ptrPic = MarshalObject.MarshalStructure(pic);
            IntPtr ptrSample = Marshal.StringToCoTaskMemUni(new string(' ', 256));
            IntPtr ptrpict = Marshal.StringToCoTaskMemUni(new string(' ', 100));

            StudioDllWrapper.Instance.PicToPicture((char)attribute, ptrpict, ptrPic, ptrSample);
            PicDetails = (PictureDetails)MarshalObject.UnMarshalAndFreeConvertible<StudioDllWrapper.PIC>
            (
                delegate (IntPtr ptr, object p) { return new PictureDetails(); },
                ptrPic
            );
            sample = MarshalObject.UnmarshalAndFreeUnicode(ptrSample);
            // Uses the private userString so that storing the returned format does not run this
            // method again.
            userString = PicDetails.Format;
            Picture = MarshalObject.UnmarshalAndFreeUnicode(ptrpict);
        }

        #region Properties

        public bool Askip
        {
            get { return PicDetails.Askip; }
            set
            {
                if (PicDetails.Askip != value)
                {
                    PicDetails.Askip = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }

        /// <summary>
        /// True when there is no task, and false only for web client tasks.
        /// </summary>
        public bool IsMaskingSupported { get { return task == null ? true : !task.IsTaskWebClient; } }

        /// <summary>
        /// Uses Hidden rather than Collapsed, so the right-to-left control keeps its layout space
        /// outside a Hebrew environment.
        /// </summary>
        public Visibility RightToLeftPropertyVisibility { get { return Studio.Environment.StudioEnvironment.IsHebrew ? Visibility.Visible : Visibility.Hidden; } }

        /// <summary>
        /// PicDetails stores this flag as a char: 1 for true and 0 for false.
        /// </summary>
        public bool IsHebrewPicture
        {
            get { return PicDetails.Hebrew == 1; }
            set
            {
                char newValue = value ? (char)1 : (char)0;
                if (PicDetails.Hebrew != newValue)
                {
                    PicDetails.Hebrew = newValue;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }

        public bool Negative
        {
            get { return PicDetails.Negative; }
            set
            {
                if (PicDetails.Negative != value)
                {
                    PicDetails.Negative = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }

        public bool Comma
        {
            get { return PicDetails.Comma; }
            set
            {
                if (PicDetails.Comma != value)
                {
                    PicDetails.Comma = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }
        public bool Left
        {
            get { return PicDetails.Left; }
            set
            {
                if (PicDetails.Left != value)
                {
                    PicDetails.Left = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }

        /// <summary>
        /// Turning the fill off clears Pad and notifies bindings before the rebuild. Clearing goes
        /// through the Pad setter, so when Pad held a value the picture is converted twice. Turning
        /// the fill on leaves Pad unchanged.
        /// </summary>
        public bool Pfill
        {
            get { return PicDetails.Pfill; }
            set
            {
                if (PicDetails.Pfill != value)
                {
                    PicDetails.Pfill = value;
                    if (!value)
                    {
                        Pad = null;
                        OnPropertyChanged("Pad");
                    }
                    UpdatePictureFromPic();
                    OnPropertyChanged("Pfill");
                    OnPropertyChanged("Mask");
                }
            }
        }

        /// <summary>
        /// Same pattern as Pfill: turning the flag off clears Zero through its setter before the
        /// picture is rebuilt.
        /// </summary>
        public bool Zfill
        {
            get { return PicDetails.Zfill; }
            set
            {
                if (PicDetails.Zfill != value)
                {
                    PicDetails.Zfill = value;
                    if (!value)
                    {
                        Zero = null;
                        OnPropertyChanged("Zero");
                    }
                    UpdatePictureFromPic();
                    OnPropertyChanged("Zfill");
                    OnPropertyChanged("Mask");
                }
            }
        }

        public string Pad
        {
            get { return PicDetails.Pad; }
            set
            {
                if (PicDetails.Pad != value)
                {
                    PicDetails.Pad = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }

        public string Zero
        {
            get { return PicDetails.Zero; }
            set
            {
                if (PicDetails.Zero != value)
                {
                    PicDetails.Zero = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }
        /// <summary>
        /// Each of the four sign setters rebuilds the picture on change and then raises Mask.
        /// </summary>
        public string Sign1
        {
            get { return PicDetails.Sign1; }
            set
            {
                if (!PicDetails.Sign1.Equals(value))
                {
                    PicDetails.Sign1 = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }
        public string Sign2
        {
            get { return PicDetails.Sign2; }
            set
            {
                if (!PicDetails.Sign2.Equals(value))
                {
                    PicDetails.Sign2 = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }
        public string Sign3
        {
            get { return PicDetails.Sign3; }
            set
            {
                if (!PicDetails.Sign3.Equals(value))
                {
                    PicDetails.Sign3 = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }
        public string Sign4
        {
            get { return PicDetails.Sign4; }
            set
            {
                if (!PicDetails.Sign4.Equals(value))
                {
                    PicDetails.Sign4 = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }

        public bool Trim
        {
            get { return PicDetails.Trim; }
            set
            {
                if (PicDetails.Trim != value)
                {
                    PicDetails.Trim = value;
                    UpdatePictureFromPic();
                    OnPropertyChanged("Mask");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
