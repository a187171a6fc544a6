/*
 * Holds the settings of one verify statement (message, mode, display style, title, image, buttons,
 * return value and error-log flag) and converts them to and from the native VERIFY struct.
 * Changing Mode or Display runs default logic that can reset the buttons, the return value, the
 * title and the image, and can switch the error-log flag. TitleDefValChanged, ImageDefValChanged
 * and ErrLogDefValChanged record whether those values were moved away from their defaults, and
 * several defaults are applied only while the matching flag is false. Loading sets Mode and
 * Display first and every other field afterwards.
 */
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;



namespace TorriMex.Studio.Program
{
    public class Verify : TaskTableDataElementBase<StudioDllWrapper.VERIFY>
    {
        /*
        * Purpose: Contains all the variables that relevant to the Statement of Type Verify
        */
        /*
         * Variables
         */

        public string message;//the message for display
        /// <summary>
        /// Created by the task in the constructor and exposed read-only. Any change of its
        /// referenced value is reported through OnPropertyChanged.
        /// </summary>
        DataElementReference expMsg;//The expression that "represents" the message

        VerifyMode mode;//the mode of verify statement
        VerifyDisplay display;// the display mode of the verify statement
        string title;// the Title of verify window
        
        public MgVar returnValue;//the return value, if any
        TrueFalseExpression errlogAppend;
        /*
         * C'Tor
         */
        public Verify(Task task)
            : base(task)
        {
            expMsg = task.CreateExpressionReference();
            returnValue = task.CreateVariableReference();

            expMsg.ValueChangedEvent += new EventHandler<ValueChangedEventArgs>(referenceValue_ValueChangedEvent);
        }
        /*
         * IDataElement Implementation
         */

        /*
         * Properties
         */
        public override int Isn { get; set; }
        public override int HeaderIsn { get; set; }

        public string Message
        {
            get { return message; }
            set { message = value; OnPropertyChanged("Message"); }
        }

        [PropertyUsedInHashCode]
        public DataElementReference ExpMsg
        {
            get
            {
                return expMsg;
            }            
        }
        [PropertyUsedInHashCode]
        public VerifyMode Mode
        {
            get { return mode; }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    SetDefaultValueAfterUpdateModeProperty();
                    OnPropertyChanged("Mode");
                }
            }
        }

        /// <summary>
        /// Applies defaults after a Mode change. Display decides whether buttons, the default
        /// button and the return value are reset: always for SPECIAL, and for STANDARD unless the
        /// new mode is STOP. ERROR and REVERT then turn error logging on, use image C and force a
        /// single OK button. STOP turns error logging off and uses image E. The logging and image
        /// changes happen only where the matching flag is false.
        /// </summary>
        private void SetDefaultValueAfterUpdateModeProperty()
        {
            switch (this.Display)
            {
                case VerifyDisplay.STANDARD:
                    if (Mode != VerifyMode.STOP)
                        SetDefaultValue();                    
                    break;
                case VerifyDisplay.SPECIAL:
                    SetDefaultValue();
                    break;
               
            }
            switch (Mode)
            {
                case VerifyMode.ERROR:
                case VerifyMode.REVERT:
                    if (!this.ErrLogDefValChanged && this.ErrlogAppend != null)
                    {
                        ErrlogAppend.TrueFalse = true;
                    }
                    if (!ImageDefValChanged)
                    {
                        Image = VerifyImage.C;
                    }
                     DefaultButton = 1;
                     Buttons = VerifyButtons.OK;
                    break;
                case VerifyMode.STOP:
                    if (!this.ErrLogDefValChanged && this.ErrlogAppend != null)
                    {
                        ErrlogAppend.TrueFalse = false;
                    }
                    if (!ImageDefValChanged)
                    {
                        Image = VerifyImage.E;
                    }
                    break;
            }

            // A title the user changed is kept; otherwise the title follows the mode.
            if (!TitleDefValChanged)
            {
                SetDefualtForTitleProperty(this.Mode);
            }

            // This runs regardless of ImageDefValChanged, so after any Mode change Image ends as E
            // for STOP and C otherwise.
            SetDefaultImageByMode();
        }

        /// <summary>
        /// Assigns the mode's title through the setter, then clears TitleDefValChanged so that a
        /// default title does not count as a user edit.
        /// </summary>
        private void SetDefualtForTitleProperty(VerifyMode value)
        {
            Title = EnumsExtention.GetVerifyTitleByVerifyModeStrings(value);
            TitleDefValChanged = false;
        }
        
        [PropertyUsedInHashCode]
        public VerifyDisplay Display
        {
            get {return display; }
            set
            {
                if (display != value)
                {
                    display = value;
                    SetDefaultValueAfterUpdateDisplayProperty();
                    OnPropertyChanged("Display");
                }
            }
        }

        private void SetDefaultValueAfterUpdateDisplayProperty()
        {
            if (Display == VerifyDisplay.STANDARD && Mode != VerifyMode.STOP)
                SetDefaultValue();
            // Switching to SPECIAL clears ExpTitle and resets the title, image, buttons and return
            // value without checking the change flags, so a user-set title is replaced too.
            if (Display == VerifyDisplay.SPECIAL)
            {
                ExpTitle =  0;
                SetDefualtForTitleProperty(this.Mode);
                SetDefaultImageByMode();
                this.SetDefaultValue();
              
            }
        }

        private void SetDefaultImageByMode()
        {
            if (this.Mode == VerifyMode.STOP)
            {
                Image = VerifyImage.E;
            }
            else
            {
                Image = VerifyImage.C;
            }
        }

        [PropertyUsedInHashCode]
        public int ExpTitle { get; set; }

        public bool TitleDefValChanged { get; set; }

        [PropertyUsedInHashCode]
        public string Title
        {
            get { return title; }
            set
            {
                // Any differing assignment marks the title as changed. No property change
                // notification is raised here.
                if (title != value)
                {
                    title = value; TitleDefValChanged = true;                 
                }
            }
        }

        [PropertyUsedInHashCode]
        public VerifyImage Image { get; set; }

        [PropertyUsedInHashCode]
        public VerifyButtons Buttons { get; set; }

        /// <summary>
        /// Saved as a short, so a value above 32767 becomes negative in the native field. For
        /// example, 40000 is written as -25536, and loading casts it back to ushort.
        /// </summary>
        [PropertyUsedInHashCode]
        public ushort DefaultButton { get; set; }

        [PropertyUsedInHashCode]
        public int DefaultButtonExp { get; set; }

        [PropertyUsedInHashCode]
        public MgVar ReturnValue
        {
            get { return returnValue; }
            set
            {
                returnValue = value;
            }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression ErrlogAppend
        {
            get { return errlogAppend; }
            set
            {
                // Setting a new expression marks error logging as changed and moves the change
                // handler to it. A null value throws when the handler is attached.
                if (errlogAppend != value)
                {
                    if (errlogAppend != null)
                    {
                        errlogAppend.PropertyChanged -= ErrlogAppend_PropertyChanged;
                    }
                    errlogAppend = value;
                    ErrLogDefValChanged = true;
                    errlogAppend.PropertyChanged += ErrlogAppend_PropertyChanged;
                    OnPropertyChanged("ErrlogAppend");
                }
                
            }
        }

        private void ErrlogAppend_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("ErrlogAppend");
        }

        public bool ImageDefValChanged { get; set; }
        public bool ErrLogDefValChanged { get; set; }
        void referenceValue_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            OnPropertyChanged("");
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.VERIFY dllElement)
        {
            Message = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Message);
            expMsg.ReferencedElementKey = dllElement.exp_msg;
            // When Mode and Display differ from their current values, their setters apply
            // defaults. These can reset the return value and buttons and alter the title flag. The
            // fields and flags read below overwrite those results, which is why this order
            // matters.
            Mode = (VerifyMode)dllElement.mode;
            Display = (VerifyDisplay)dllElement.display;
            // The title is written to the field directly, so the load does not set
            // TitleDefValChanged; that flag is read from the native record below.
            title = MarshalObject.UnmarshalAndFreeUnicode(dllElement.title);
            ExpTitle = dllElement.exp_title;
            Image = (VerifyImage)dllElement.image;
            Buttons = (VerifyButtons)dllElement.buttons;
            DefaultButton = (ushort)dllElement.defaultButton;
            DefaultButtonExp = dllElement.defaultButtonExp;
            this.ReturnValue.ConvertFromDllElement(dllElement.ReturnValue);
            this.ErrlogAppend = TrueFalseExpression.ConvertFromDllElement(dllElement.errlogAppend,this.Task);
            ErrlogAppend.DefaultTrueFalse = true;
            ImageDefValChanged = dllElement.imageDefValChanged;
            // Restores the flag after the ErrlogAppend setter above marked it as changed.
            ErrLogDefValChanged = dllElement.errLogDefValChanged;
            TitleDefValChanged = dllElement.titleDefValChanged;

        }

        protected override void ConvertToDllElement(StudioDllWrapper.VERIFY dllElement)
        {
            // Both strings are allocated as Unicode buffers in COM task memory and handed to the
            // native struct; this class does not free them.
            dllElement.Message = Marshal.StringToCoTaskMemUni(this.Message);
            dllElement.exp_msg = ExpMsg.ReferencedElementKey;
            dllElement.mode = (char)Mode;
            dllElement.display = (char)Display;
            dllElement.title = Marshal.StringToCoTaskMemUni(title);
            dllElement.exp_title = ExpTitle;
            dllElement.image = (char)Image;
            dllElement.buttons = (char)Buttons;
            dllElement.defaultButton = (short)DefaultButton;
            dllElement.defaultButtonExp = DefaultButtonExp;
            this.ReturnValue.ConvertToDllElement(ref dllElement.ReturnValue);
            dllElement.errlogAppend = TrueFalseExpression.ConvertToDllElement(ErrlogAppend);
            dllElement.imageDefValChanged = ImageDefValChanged;
            dllElement.errLogDefValChanged = ErrLogDefValChanged;
            dllElement.titleDefValChanged = TitleDefValChanged;
        }

        /// <summary>
        /// Sets the buttons to a single OK with button 1 as the default, sets the default button
        /// expression to 0, and resets the return variable's reference key.
        /// </summary>
        public void SetDefaultValue()
        {
            Buttons = VerifyButtons.OK;            
            DefaultButtonExp = 0;
            DefaultButton = 1;
            this.ReturnValue.ReferencedElementKey.reset();            
        }
    }
}
