/*
 * Models one row of a task's I/O device table and moves it to and from the native IO_DEVICE_ITEM
 * struct through ConvertFromDllElement and ConvertToDllElement. The media type drives the rest of
 * the row. It decides which grid cells are visible, which choices the combo boxes offer and which
 * property list model is shown. When the user changes it, it also decides which other fields
 * OnMediaChanged resets to defaults. Loading from the native struct writes the media fields
 * directly and records lastMediaType, so a load does not trigger those resets. Nested expression
 * and reference objects pass their change events on as property changes of this row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IODevice;

namespace TorriMex.Studio.Program.IODevices
{
    public class IODevice : TaskTableDataElementBase<IO_DEVICE_ITEM>, IItemName, IComment
    {
        /// <summary>
        /// Copies is set back to this value whenever OnMediaChanged handles a real media switch.
        /// Rows falls back to DEFAULT_NUMBER_OF_ROWS when the row switches to a variable device.
        /// </summary>
        private const int DEFAULT_NUMBER_OF_COPIES = 1;
        private const int DEFAULT_NUMBER_OF_ROWS = 0;
        /// <summary>
        /// Access choices for XML media, which leave out APPEND. GetAccessSubsetOptions hands every
        /// other media type the three-entry list below.
        /// </summary>
        private static readonly MediaAccess[] accessOptionsReadWriteOnly = new MediaAccess[] { MediaAccess.READ, MediaAccess.WRITE };
        private static readonly MediaAccess[] accessOptionsReadWriteAppend = new MediaAccess[] { MediaAccess.READ, MediaAccess.WRITE, MediaAccess.APPEND };
        /// <summary>
        /// Format choices that GetFormatSubsetOptions returns only for FILE and VARIABLE_IO_DEVICE
        /// media.
        /// </summary>
        private static readonly MediaFormat[] formatOptionsLineNone = new MediaFormat[] { MediaFormat.LINE, MediaFormat.NONE };
        /// <summary>
        /// Media list for tasks whose flow is REQUESTER: the same entries as
        /// mediaTypeOptionsComplete except REQUESTER itself.
        /// </summary>
        private static readonly MediaType[] mediaTypeOptionsWithoutRequester = new MediaType[] { MediaType.GRAPHICAL_PRINTER, MediaType.PRINTER, MediaType.CONSOLE, MediaType.FILE, MediaType.XML, MediaType.VARIABLE_IO_DEVICE };
        private static readonly MediaType[] mediaTypeOptionsComplete = new MediaType[] { MediaType.GRAPHICAL_PRINTER, MediaType.PRINTER, MediaType.CONSOLE, MediaType.FILE, MediaType.REQUESTER, MediaType.XML, MediaType.VARIABLE_IO_DEVICE };
        /// <summary>
        /// Paper sizes offered while PDF output is off. The PDF list below holds these 11 plus A3,
        /// Folio and Ledger, 14 in all, and GetPaperSize picks between the two.
        /// </summary>
        private static readonly PaperSize[] paperSizePdfDisabled = new PaperSize[] { PaperSize.MetricLetter, PaperSize.Tabloide, PaperSize.Legal22x35, PaperSize.Legal34x43, PaperSize.A4, PaperSize.A5, PaperSize.B4, PaperSize.B5, PaperSize.EstatementAmerican, PaperSize.Executive, PaperSize.FormatoOficio };
        private static readonly PaperSize[] paperSizePdfEnabled = new PaperSize[] { PaperSize.MetricLetter, PaperSize.Tabloide, PaperSize.Legal22x35, PaperSize.Legal34x43, PaperSize.A3, PaperSize.A4, PaperSize.A5, PaperSize.B4, PaperSize.B5, PaperSize.Folio, PaperSize.Ledger, PaperSize.EstatementAmerican, PaperSize.Executive, PaperSize.FormatoOficio };

        /// <summary>
        /// Starts empty rather than null because the Description setter calls Equals on the current
        /// value.
        /// </summary>
        private string description = "";

        /// <summary>
        /// These reference objects are created once in the constructor and never replaced; only
        /// their ReferencedElementKey changes, and their PropertyChanged events are passed on as
        /// changes of the properties that expose them.
        /// </summary>
        private DataElementReference fileExpression;
        private DataElementReference copiesExpression;
        private DataElementReference ioNameToUseExpression;

        /// <summary>
        /// lastMediaType holds the media type seen by the previous OnMediaChanged call or by the
        /// last load. UNINITIALIZED means no media has been recorded yet, which suppresses the
        /// reset of dependent fields on the first assignment.
        /// </summary>
        private MediaType mediaType, lastMediaType = MediaType.UNINITIALIZED;
        private PdfSecurity pdfSecurity;
        private MediaAccess access;
        private MediaFormat format;
        public TaskElementReference pageHeaderForm;
        public TaskElementReference pageFooterForm;
        public string printer;
        private TrueFalseExpression printDialogYNExp;
        private TrueFalseExpression previewYNExp;
        public MgVar variable;
        private TrueFalseExpression pdfYNExp;
        private string comment;
        
        #region Properties

        [PropertyUsedInHashCode]
        public override int Isn { get; set; }

        /// <summary>
        /// Satisfies IItemName by exposing the description as the item name.
        /// </summary>
        public string Name => Description;

        [ColumnProperties(DisplayIndex = 1, HeaderResourceKey = "Name_s", IsVisible = true, MaxLength = 20)]
        [PropertyUsedInHashCode]
        public string Description
        {
            get { return description; }
            set
            {
                // Skips notification when the value is unchanged. A real change also raises
                // PropList, so bindings on that name are told as well.
                if (!description.Equals(value))
                {
                    description = value;
                    OnPropertyChanged("Description");
                    OnPropertyChanged("PropList"); 
                }
            }
        }

        [ColumnProperties(DisplayIndex = 2, HeaderResourceKey = "Media_s", ControlType = ControlTypes.ComboBox, IsVisible = true,
            ItemsSourceBindingPath = "Data.MediaTypeOptions")]
        [PropertyUsedInHashCode]
        public MediaType MediaType
        {
            get
            {
                return mediaType;
            }
            set
            {
                if (mediaType != value)
                {
                    mediaType = value;
                    // OnMediaChanged runs while lastMediaType still holds the previous media. It
                    // compares that with the new value to tell a real switch from the first
                    // assignment.
                    OnMediaChanged();
                    OnPropertyChanged("MediaType");
                    // Each Is...Visible flag is derived from MediaType and bound as a
                    // CellVisibilityProperty. Every one must be announced again here, or its grid
                    // cell keeps the old visibility.
                    OnPropertyChanged("IsPrinterVisible");
                    OnPropertyChanged("IsPrintDialogVisible");
                    OnPropertyChanged("IsPreviewVisible");
                    OnPropertyChanged("IsFileVisible");
                    OnPropertyChanged("IsAccessVisible");
                    OnPropertyChanged("IsFormatVisible");
                    OnPropertyChanged("IsVariableVisible");
                    // Drops the cached validation rules set so it is not reused for the new media
                    // type, then refreshes the properties panel.
                    validationRulesSet = null;
                    RefreshPropertiesPresenter();
                }
            }
        }

        public ObservableCollection<ChoiceOption> MediaTypeOptions
        {
            get
            {
                // Requester-flow tasks get the list without REQUESTER, and every other task flow
                // gets the full list. The collection is built anew on each read.
                MediaType[] mediaTypes = GetMediaTypeSubsetOptions(Task.TaskHeader.TaskType);
                return ChoiceFactory.GetChoiceOptions(typeof(MediaType), mediaTypes, false);
            }
        }

        [ColumnProperties(DisplayIndex = 3, IsVisible = true, CellVisibilityProperty = "Data.IsPrinterVisible", ControlType = ControlTypes.TextBlock, zoomType = ZoomType.SelectPrinter)]
        [PropertyUsedInHashCode]
        public string Printer
        {
            get
            {
                return printer;
            }
            set
            {
                if (printer != value)
                {
                    printer = value;
                    OnPropertyChanged("Printer");
                }
            }
        }

        public bool IsPrinterVisible
        {
            get
            {
                // The printer name cell shows only for the two printer media types.
                return MediaType == MediaType.GRAPHICAL_PRINTER ||
                       MediaType == MediaType.PRINTER;
            }
        }

        [ColumnProperties(DisplayIndex = 4, HeaderResourceKey = "PrintDialog_s", ControlType = ControlTypes.TrueFalseExpression, IsVisible = true,
            CellVisibilityProperty = "Data.IsPrintDialogVisible")]
        [PropertyUsedInHashCode]
        public TrueFalseExpression PrintDialogYNExp
        {
            get
            {
                return this.printDialogYNExp;
            }
            set
            {
                // Moves the change subscription from the old expression to the new one, so an edit
                // inside the expression object is reported as a change of PrintDialogYNExp. The
                // unsubscribe keeps a replaced expression from still raising changes on this row.
                if (this.printDialogYNExp != value)
                {
                    if (this.printDialogYNExp != null)
                    {
                        this.printDialogYNExp.PropertyChanged -= this.PrintDialogYNExp_PropertyChanged;
                    }

                    this.printDialogYNExp = value;

                    if (this.printDialogYNExp != null)
                    {
                        this.printDialogYNExp.PropertyChanged += this.PrintDialogYNExp_PropertyChanged;
                    }

                    this.OnPropertyChanged("PrintDialogYNExp");
                }
            }
        }

        /// <summary>
        /// Forwards any change inside the expression as a change of the whole property, so the
        /// bound cell re-reads it.
        /// </summary>
        private void PrintDialogYNExp_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("PrintDialogYNExp");
        }

        public bool IsPrintDialogVisible
        {
            get
            {
                return MediaType == MediaType.GRAPHICAL_PRINTER;
            }
        }

        [ColumnProperties(DisplayIndex = 5, HeaderResourceKey = "Preview_s", ControlType = ControlTypes.TrueFalseExpression, IsVisible = true,
            CellVisibilityProperty = "Data.IsPreviewVisible")]
        [PropertyUsedInHashCode]
        public TrueFalseExpression PreviewYNExp
        {
            get
            {
                return this.previewYNExp;
            }
            set
            {
                // Same subscription handover as PrintDialogYNExp, here for the preview expression.
                if (this.previewYNExp != value)
                {
                    if (this.previewYNExp != null)
                    {
                        this.previewYNExp.PropertyChanged -= this.PreviewYNExp_PropertyChanged;
                    }

                    this.previewYNExp = value;

                    if (this.previewYNExp != null)
                    {
                        this.previewYNExp.PropertyChanged += this.PreviewYNExp_PropertyChanged;
                    }
                    
                    this.OnPropertyChanged("PreviewYNExp");
                }
            }
        }

        private void PreviewYNExp_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("PreviewYNExp");
        }

        public bool IsPreviewVisible
        {
            get
            {
                return MediaType == MediaType.GRAPHICAL_PRINTER;
            }
        }
        
        [ColumnProperties(DisplayIndex = 6, HeaderResourceKey = "File_s", ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory), 
            zoomType = ZoomType.SelectExpression, IsVisible = true, CellVisibilityProperty = "Data.IsFileVisible")]
        [ZoomableColumnWithDescriptionFactory(DescriptionConverterType = typeof(RemoveNewLineCharactersConverter))]
        [PropertyUsedInHashCode]
        public DataElementReference FileExpression
        {
            // Exposes the reference created in the constructor. Callers change the file by setting
            // its ReferencedElementKey, which FilePropertyChanged turns into a FileExpression
            // notification.
            get { return fileExpression; }
        }

        public bool IsFileVisible
        {
            get
            {
                // The file cell appears for both printer types, FILE, REQUESTER and XML; CONSOLE
                // and VARIABLE_IO_DEVICE hide it.
                return MediaType == MediaType.GRAPHICAL_PRINTER ||
                       MediaType == MediaType.PRINTER ||
                       MediaType == MediaType.FILE ||
                       MediaType == MediaType.REQUESTER ||
                       MediaType == MediaType.XML;
            }
        }

        [ColumnProperties(DisplayIndex = 7, ControlType = ControlTypes.ComboBox, IsVisible = true, ItemsSourceBindingPath = "Data.AccessOptions",
            CellVisibilityProperty = "Data.IsAccessVisible")]
        [PropertyUsedInHashCode]
        public MediaAccess Access
        {
            get
            {
                return access;
            }
            set
            {
                if (access != value)
                {
                    access = value;
                    OnPropertyChanged("Access");
                }
            }
        }

        public bool IsAccessVisible
        {
            get
            {
                // Access is shown for FILE, XML and variable devices, and its choices come from
                // GetAccessSubsetOptions.
                return MediaType == MediaType.FILE ||
                       MediaType == MediaType.XML ||
                       MediaType == MediaType.VARIABLE_IO_DEVICE;
            }
        }

        public ObservableCollection<ChoiceOption> AccessOptions
        {
            get
            {
                // Built on each read from the current MediaType. For example, XML yields READ and
                // WRITE, while FILE yields READ, WRITE and APPEND.
                MediaAccess[] mediaAccessOptions = GetAccessSubsetOptions(MediaType);
                return ChoiceFactory.GetChoiceOptions(typeof(MediaAccess), mediaAccessOptions, false);
            }
        }

        [ColumnProperties(DisplayIndex = 8, ControlType = ControlTypes.ComboBox, IsVisible = true, ItemsSourceBindingPath = "Data.FormatOptions",
            CellVisibilityProperty = "Data.IsFormatVisible")]
        [PropertyUsedInHashCode]
        public MediaFormat Format
        {
            get
            {
                return format;
            }
            set
            {
                if (format != value)
                {
                    format = value;
                    OnPropertyChanged("Format");
                }
            }
        }

        public bool IsFormatVisible
        {
            get
            {
                // Format is visible for FILE, variable devices and PRINTER.
                return MediaType == MediaType.FILE ||
                       MediaType == MediaType.VARIABLE_IO_DEVICE ||
                       MediaType == MediaType.PRINTER;
            }
        }

        public ObservableCollection<ChoiceOption> FormatOptions
        {
            get
            {
                // FILE and VARIABLE_IO_DEVICE yield LINE and NONE. Any other media type, PRINTER
                // included, yields null, which is passed as is to ChoiceFactory.GetChoiceOptions.
                MediaFormat[] mediaFormatOptions = GetFormatSubsetOptions(MediaType);
                return ChoiceFactory.GetChoiceOptions(typeof(MediaFormat), mediaFormatOptions, false);
            }
        }

        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 9, HeaderResourceKey = "MediaVar_s", ColumnFactoryType = typeof(MgVarColumnFactory), IsVisible = true,
            CellVisibilityProperty = "Data.IsVariableVisible")]
        public MgVar Variable
        {
            get
            {
                return variable;
            }
        }

        public bool IsVariableVisible
        {
            get
            {
                // Matches ConvertFromDllElement, which reads the variable from the native struct
                // only for this media type.
                return MediaType == MediaType.VARIABLE_IO_DEVICE;
            }
        }
        
        [PropertyUsedInHashCode]
        public TrueFalseExpression VisualToLogicalTranslationYNExp { get; set; }

        [PropertyUsedInHashCode]
        public TrueFalseExpression FlipLinesYNExp { get; set; }

        [PropertyUsedInHashCode]
        public TrueFalseExpression PdfYNExp
        {
            get
            {
                return this.pdfYNExp;
            }
            set
            {
                // Hands the change subscription from the old PDF expression to the new one, as the
                // other expression setters do. GetPaperSize reads its TrueFalse value to pick the
                // paper list.
                if (this.pdfYNExp != value)
                {
                    if (this.pdfYNExp != null)
                    {
                        this.pdfYNExp.PropertyChanged -= this.pdfYNExp_PropertyChanged;
                    }

                    this.pdfYNExp = value;
                    this.pdfYNExp.PropertyChanged += this.pdfYNExp_PropertyChanged;
                    this.OnPropertyChanged("PdfYNExp");
                }
            }
        }

        private void pdfYNExp_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("PdfYNExp");
        }

        /// <summary>
        /// Loaded from the native struct only for graphical printers. OnMediaChanged sets it back
        /// to 1 on each media switch.
        /// </summary>
        [PropertyUsedInHashCode]
        public int Copies { get; set; }

        [PropertyUsedInHashCode]
        public DataElementReference CopiesExpression
        {
            get { return copiesExpression; }
        }

        [PropertyUsedInHashCode]
        public PdfSecurity PdfSecurity
        {
            get
            {
                return pdfSecurity;
            }
            // Plain setter with no notification. The constructor assigns a PdfSecurity for the
            // task, and loading and resetting then work on that object in place.
            set
            {
                pdfSecurity = value;
            }
        }

        /// <summary>
        /// Kept as long here but written to the native struct as int by ConvertToDllElement.
        /// </summary>
        [PropertyUsedInHashCode]
        public long Rows { get; set; }

        [PropertyUsedInHashCode]
        public CharacterSet CharacterSet { get; set; }

        [PropertyUsedInHashCode]
        public MediaOrientation Orientation { get; set; }

        [PropertyUsedInHashCode]
        public DataElementReference IONameToUseExpression
        {
            get { return ioNameToUseExpression; }
        }

        [PropertyUsedInHashCode]
        public PaperSize PaperSize { get; set; }

        [PropertyUsedInHashCode]
        public string PublicName { get; set; }

        [PropertyUsedInHashCode]
        public string Comment
        {
            get { return comment; }
            set
            {
                // The Equals call needs a non-null current value, which the constructor supplies
                // by setting comment to string.Empty.
                if (!comment.Equals(value))
                {
                    comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        [PropertyUsedInHashCode]
        public override int HeaderIsn { get; set; }

        [PropertyUsedInHashCode]
        public TaskElementReference PageHeaderForm
        {
            get { return pageHeaderForm; }
        }

        [PropertyUsedInHashCode]
        public TaskElementReference PageFooterForm
        {
            get { return pageFooterForm; }
        }
        #endregion Properties

        /// <summary>
        /// Creates every nested reference from the owning task and wires up change forwarding. The
        /// header and footer handlers pass on only DisplayIndex changes.
        /// </summary>
        public IODevice(Task task)
            : base(task)
        {
            this.PdfSecurity = new PdfSecurity(task);
            fileExpression = task.CreateExpressionReference();

            copiesExpression = task.CreateExpressionReference();
            ioNameToUseExpression = task.CreateExpressionReference();
            pageFooterForm = task.CreateIOFormReference();
            pageHeaderForm = task.CreateIOFormReference();
            variable = task.CreateVariableReference();
            fileExpression.PropertyChanged += FilePropertyChanged;
            copiesExpression.PropertyChanged += CopiesPropertyChanged;
            ioNameToUseExpression.PropertyChanged += IONameToUsePropertyChanged;
            pageHeaderForm.PropertyChanged += PageHeaderForm_PropertyChanged;
            pageFooterForm.PropertyChanged += PageFooterForm_PropertyChanged;

            // Ties each expression property to a validation property type, so validation results
            // of that PropType are linked to the property.
            AddValidationID(x => ((IODevice)x).PrintDialogYNExp, new PropertyValidationId() { PropType = PropType.PrintDialog });
            AddValidationID(x => ((IODevice)x).PreviewYNExp, new PropertyValidationId() { PropType = PropType.Preview });
            AddValidationID(x => ((IODevice)x).Variable.Literal, new PropertyValidationId() { PropType = PropType.Var });
            comment = string.Empty;
        }

        /// <summary>
        /// Supplies the rule set for this row. The MediaType setter sets validationRulesSet to null
        /// after each change.
        /// </summary>
        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new IODeviceValidationRulesSet(this);
        }

        protected override void ConvertFromDllElement(IO_DEVICE_ITEM dllElement)
        {
            Isn = dllElement.Isn;
            // The native description is read as ANSI and trailing whitespace is stripped, e.g.
            // "Report   " becomes "Report". The field is written directly, so no change
            // notification fires during load.
            String DescriptionTrimEnd = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Description);
            description = DescriptionTrimEnd.TrimEnd();
            Comment = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Comment);
            // mediaType and lastMediaType are set through the fields, not the MediaType setter.
            // That way OnMediaChanged does not run and wipe the copies, forms and flags loaded
            // below, and the next user change counts as a real switch.
            mediaType = (MediaType)dllElement.MediaType;
            lastMediaType = mediaType;
            Printer = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Printer);
            access = (MediaAccess)dllElement.Access;
            format = (MediaFormat)dllElement.Format;
            fileExpression.ReferencedElementKey = dllElement.FileExpression;
            // Depending on the media, only the variable or only the page forms are read from the
            // struct. The references that are not read keep the state they had after construction.
            if (MediaType == MediaType.VARIABLE_IO_DEVICE)
            {
                variable.ConvertFromDllElement(dllElement.Variable);
            }
            else
            {
                pageHeaderForm.ConvertFromDllElement(dllElement.pageHeaderForm);
                pageFooterForm.ConvertFromDllElement(dllElement.pageFooterForm);
            }
            // These go through the setters, so the change subscriptions are attached to the loaded
            // expressions.
            PrintDialogYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.PrintDialogYNExp, Task);
            PreviewYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.PreviewYNExp, Task);
            PdfYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.PdfYNExp, Task);

            // Copies and the copies expression are read only for graphical printers, and the
            // character set only for other media.
            if (MediaType == MediaType.GRAPHICAL_PRINTER)
            {
                Copies = dllElement.Copies;
                copiesExpression.ReferencedElementKey = dllElement.CopiesExpression;
            }
            else
            {
                CharacterSet = (CharacterSet)dllElement.CharacterSet;
            }
            Rows = dllElement.Rows;
            Orientation = (MediaOrientation)dllElement.Orientation;
            ioNameToUseExpression.ReferencedElementKey = dllElement.IONameToUseExpression;
            PaperSize = (PaperSize)dllElement.PaperSize;
            // PdfSecurity fills itself from its own part of the struct.
            pdfSecurity.ConvertFromDllElement(dllElement.PdfSecurity);

            VisualToLogicalTranslationYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.VisualToLogicalTranslationYNExp, Task);
            FlipLinesYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.FlipLinesYNExp, Task);
        }

        protected override void ConvertToDllElement(IO_DEVICE_ITEM dllElement)
        {
            // Unlike the load, this writes every field whatever the media type. Enum values are
            // stored as single char codes, and Rows and CharacterSet as int.
            dllElement.Isn = Isn;
            // StringToCoTaskMemAnsi and StringToCoTaskMemUni copy each string into newly allocated
            // COM task memory. That memory has to be released with Marshal.FreeCoTaskMem by
            // whoever consumes the struct.
            dllElement.Description = Marshal.StringToCoTaskMemAnsi(Description);
            dllElement.Comment = Marshal.StringToCoTaskMemUni(Comment);
            dllElement.MediaType = (char)MediaType;
            dllElement.Printer = Marshal.StringToCoTaskMemAnsi(Printer);
            dllElement.Access = (char)Access;
            dllElement.Format = (char)Format;
            dllElement.FileExpression = FileExpression.ReferencedElementKey;
            Variable.ConvertToDllElement(ref dllElement.Variable);
            dllElement.PrintDialogYNExp = TrueFalseExpression.ConvertToDllElement(PrintDialogYNExp);
            dllElement.PreviewYNExp = TrueFalseExpression.ConvertToDllElement(PreviewYNExp);
            dllElement.PdfYNExp = TrueFalseExpression.ConvertToDllElement(PdfYNExp);
            dllElement.Copies = Copies;
            dllElement.CopiesExpression = CopiesExpression.ReferencedElementKey;
            // The cast from long to int keeps only the low 32 bits unless the code is compiled as
            // checked.
            dllElement.Rows = (int)Rows;
            dllElement.CharacterSet = (int)CharacterSet;
            dllElement.Orientation = (char)Orientation;
            dllElement.IONameToUseExpression = IONameToUseExpression.ReferencedElementKey;
            dllElement.PaperSize = (char)PaperSize;
            this.PdfSecurity.ConvertToDllElement(ref dllElement.PdfSecurity);

            dllElement.VisualToLogicalTranslationYNExp = TrueFalseExpression.ConvertToDllElement(VisualToLogicalTranslationYNExp);
            dllElement.FlipLinesYNExp = TrueFalseExpression.ConvertToDllElement(FlipLinesYNExp);

            PageHeaderForm.ConvertToDllElement(ref dllElement.pageHeaderForm);
            PageFooterForm.ConvertToDllElement(ref dllElement.pageFooterForm);
        }

        /// <summary>
        /// Detaches the forwarding handlers from the file, I/O name and copies expressions, so
        /// those objects stop raising changes on this row.
        /// </summary>
        public void CleanUp()
        {
            FileExpression.PropertyChanged -= FilePropertyChanged;
            IONameToUseExpression.PropertyChanged -= IONameToUsePropertyChanged;
            copiesExpression.PropertyChanged -= CopiesPropertyChanged;
        }

        #region Zooming
        /// <summary>
        /// Returns the paper sizes for zooming: the 14-entry list when PdfYNExp is true, otherwise
        /// the 11-entry list. The shared static array is copied into a new list on each call, so
        /// the caller can change the result freely.
        /// </summary>
        public List<object> GetPaperSize()
        {
            PaperSize[] l;
            if (PdfYNExp.TrueFalse)
            {
                l = paperSizePdfEnabled;
            }
            else
            {
                l = paperSizePdfDisabled;
            }

            return l.Cast<object>().ToList();
        }
        #endregion

        #region Properties presentation
        /// <summary>
        /// Picks the property panel layout from the media type. A value with no case here, such as
        /// UNINITIALIZED, falls back to the base model.
        /// </summary>
        public override ModelType PropertyListModel
        {
            get
            {
                // The property list may depend on one of the values of the record, for example the variable for type graphical printer is different from the value of the other types
                switch (MediaType)
                {
                    case MediaType.GRAPHICAL_PRINTER: 
                        return ModelType.IoDevicesGraphicPrinter;
                    case MediaType.PRINTER: 
                        return ModelType.IoDevicesPrinter;
                    case MediaType.CONSOLE: 
                        return ModelType.IoDevicesConsole;
                    case MediaType.FILE: 
                        return ModelType.IoDevicesFile;
                    case MediaType.REQUESTER: 
                        return ModelType.IoDevicesRequester;
                    case MediaType.XML: 
                        return ModelType.IoDevicesXmlDirectAccess;
                    case MediaType.VARIABLE_IO_DEVICE: 
                        return ModelType.IoDevicesVariable;
                    default: 
                        return base.PropertyListModel;
                }
            }
        }

        public override string PropertyListTitle => this.Description;

        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                // Created on first read and cached in propertyFactory for later reads.
                if (propertyFactory == null)
                {
                    propertyFactory = new IODevicePropertyFactory(this);
                }

                return propertyFactory;
            }
        }
        
        public override PropertiesViewModel CreatePropertiesViewModel() => new IODevicePropertiesViewModel(this);
        #endregion

        public override string ToString()
        {
            return string.Format("(IODevice: {0}, {1})", Isn, Description);
        }

        private void FilePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("FileExpression");
        }

        private void IONameToUsePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IONameToUseExpression");
        }

        private void CopiesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("CopiesExpression");
        }

        private void PageHeaderForm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a DisplayIndex change of the header form reference is forwarded; other property
            // changes of that reference are ignored here.
            if (e.PropertyName == "DisplayIndex")
            {
                OnPropertyChanged("PageHeaderForm");
            }
        }

        private void PageFooterForm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same filter as the header handler, applied to the footer form reference.
            if (e.PropertyName == "DisplayIndex")
            {
                OnPropertyChanged("PageFooterForm");
            }
        }

        private MediaAccess[] GetAccessSubsetOptions(MediaType mediaType)
        {
            MediaAccess[] options = null;
            // Only XML narrows the access list, to READ and WRITE; every other media type gets
            // APPEND as well.
            if (mediaType == MediaType.XML)
            {
                options = accessOptionsReadWriteOnly;
            }
            else
            {
                options = accessOptionsReadWriteAppend;
            }

            return options;
        }

        private MediaFormat[] GetFormatSubsetOptions(MediaType mediaType)
        {
            MediaFormat[] options = null;
            if (mediaType == MediaType.FILE ||
                mediaType == MediaType.VARIABLE_IO_DEVICE)
            {
                options = formatOptionsLineNone;
            }

            return options;
        }

        /// <summary>
        /// Takes the task's flow rather than the task itself; only the REQUESTER flow shrinks the
        /// list.
        /// </summary>
        private MediaType[] GetMediaTypeSubsetOptions(TaskFlow task)
        {
            MediaType[] options = null;
            if (task == TaskFlow.REQUESTER)
            {
                options = mediaTypeOptionsWithoutRequester;
            }
            else
            {
                options = mediaTypeOptionsComplete;
            }
            return options;
        }

        /// <summary>
        /// Resets fields tied to the old media after a real switch. It acts only when a previous
        /// media is known and differs from the new one. In either case lastMediaType is updated at
        /// the end, so the first assignment only records the media.
        /// </summary>
        private void OnMediaChanged()
        {
            if (lastMediaType != MediaType.UNINITIALIZED && lastMediaType != mediaType)
            {
                // Graphical printers get default PDF security values. Other media clear preview,
                // PDF output and PDF security.
                if(mediaType == MediaType.GRAPHICAL_PRINTER)
                {
                    PdfSecurity.SetDefaultValuesForGraphicalPrinter();
                }
                else
                {
                    PreviewYNExp.Reset();
                    PdfYNExp.Reset();
                    this.PdfSecurity.Reset();
                }

                // Resets shared by every switch: no variable, one copy, no copies expression, and
                // no page header or footer form.
                Variable.ReferencedElementKey.reset();
                Copies = DEFAULT_NUMBER_OF_COPIES;
                CopiesExpression.ReferencedElementKey = 0;
                PageHeaderForm.ReferencedElementKey.reset();
                pageFooterForm.ReferencedElementKey.reset();
                switch (MediaType)
                {
                    case MediaType.GRAPHICAL_PRINTER:
                        PrintDialogYNExp.Reset();
                        PreviewYNExp.Reset();
                        break;
                    case MediaType.PRINTER:
                        // For example, a FILE row with Format NONE switched to PRINTER has
                        // FormatOptions announced again and Format set to PAGE, so NONE is not
                        // carried over to a printer.
                        if (Format == MediaFormat.NONE)
                        {
                            OnPropertyChanged("FormatOptions");
                            Format = MediaFormat.PAGE;
                        }
                        break;
                    case MediaType.CONSOLE:
                        break;
                    case MediaType.REQUESTER:
                        // A requester becomes a write-only LINE device with character set 0.
                        CharacterSet = 0;
                        Access = MediaAccess.WRITE;
                        Format = MediaFormat.LINE;
                        break;
                    case MediaType.FILE:
                        // A file starts as a LINE device with character set 0. Access keeps its
                        // previous value.
                        Format = MediaFormat.LINE;
                        CharacterSet = 0;
                        break;
                    case MediaType.XML:
                        // XML starts with READ access, which is also one of the two choices
                        // GetAccessSubsetOptions allows for it.
                        Access = MediaAccess.READ;
                        break;
                    case MediaType.VARIABLE_IO_DEVICE:
                        // A variable device clears the file, row count, character set and I/O name
                        // and resets the print dialog. It then starts as PORTRAIT with APPEND
                        // access and no format. For example, a PRINTER switched here ends with
                        // Rows 0 and FileExpression key 0.
                        FileExpression.ReferencedElementKey = 0;
                        Rows = DEFAULT_NUMBER_OF_ROWS;
                        CharacterSet = 0;
                        Orientation = MediaOrientation.PORTRAIT;
                        IONameToUseExpression.ReferencedElementKey = 0;
                        PrintDialogYNExp.Reset();
                        Access = MediaAccess.APPEND;
                        Format = MediaFormat.NONE;
                        break;
                    default:
                        break;
                }
            }

            // Recorded whether or not a reset ran, so the next change is compared with this media.
            lastMediaType = mediaType;
        }
    }
}
