/*
 * Models one field (column) of a data source in the studio and keeps it in step with the native
 * FLD_ITEM record and its MagicPropList of properties. Name, Model, Attr and Picture are
 * grid-bound fronts over values held in PropList. Changes to Model and Attr are first confirmed by
 * the PropertiesViewModel, and a confirmed change can also break the field's date/time link
 * through PartOfDatetime. Property changes raised by the prop list are passed on as grid
 * notifications. The storage helpers use the database's FMInfo order table and key-length rules,
 * plus the native DbhColumnsStorageCheck, to offer and pick a storage type and length.
 * CreatePropList must run before any Model-based member, because modelReference is assigned only
 * there.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Common.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Repositories.Tables.DB.Columns;
using TorriMex.Studio.Repositories.Tables.XmlViews;
using com.torrimex.util;
using MgContentType = com.torrimex.util.BlobContent;

namespace TorriMex.Studio.DataSource
{
    /// <summary>
    /// A table row element built over the native FLD_ITEM structure, exposing a comment and an item
    /// name alongside its grid columns.
    /// </summary>
    public class Fld : TableDataElementBase<FLD_ITEM>, IComment, IItemName
    {
        #region fields

        /// <summary>
        /// Logger for the declaring type; only the Attr getter and StorageAttributeOptions write
        /// debug output to it.
        /// </summary>
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Model reference taken from PropList.Model; it stays null until CreatePropList runs, its
        /// DisplayIndex backs the Model property, and Dispose unsubscribes from it.
        /// </summary>
        private ComponentElementReference modelReference;
        private string name;
        /// <summary>
        /// Cache that every ModelDescription read overwrites, so a value set from outside lasts
        /// only until the next read.
        /// </summary>
        private string modelDescription;

        /// <summary>
        /// Attributes offered in the attribute combo box when the field is linked to a model,
        /// meaning PropList.Model.Model.Isn is above zero.
        /// </summary>
        private static readonly StorageAttributeType[] storageAttributesForModels = {
                StorageAttributeType.ALPHA, StorageAttributeType.BLOB_VECTOR, StorageAttributeType.MEMO, StorageAttributeType.UNICODE};

        /// <summary>
        /// Every StorageAttributeType value except MODEL, computed once when the type is first
        /// used; offered when the field has no model.
        /// </summary>
        private static readonly StorageAttributeType[] basicStorageAttributes =
            Array.FindAll((StorageAttributeType[])Enum.GetValues(typeof(StorageAttributeType)), attribute => attribute != StorageAttributeType.MODEL);

        #endregion fields

        #region properties

        /// <summary>
        /// Identifier of the field, copied to and from the native element's isn_.
        /// </summary>
        public override int Isn { get; set; }

        /// <summary>
        /// Changes are raised only when the text really differs; UpdateDbName derives the database
        /// name from this value.
        /// </summary>
        [ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Declares the models grid column; the cell itself is built by ModelColumnFactory as named
        /// in the attribute.
        /// </summary>
        [ColumnProperties(DisplayIndex = 2, HeaderResourceKey = "Model_s",
                          ColumnFactoryType = typeof(ModelColumnFactory))]
        public string ModelsColumn { get; set; }

        /// <summary>
        /// Exposes the referenced model by its DisplayIndex; the get and set both require
        /// modelReference to have been created by CreatePropList.
        /// </summary>
        [PropertyUsedInHashCode]
        public int Model
        {
            get
            {
                return modelReference.DisplayIndex;
            }
            set
            {
                if (modelReference.DisplayIndex != value)
                {
                    // The old index is kept so it can be restored if the change is refused; the
                    // new index is set before ReferencedElementKey is read below.
                    var oldDisplayIndex = modelReference.DisplayIndex;
                    modelReference.DisplayIndex = value;
                    // A deep copy is changed instead of the live model, so the current
                    // PropList.Model stays untouched until the view model confirms and can still
                    // serve as the old value in ShouldResetPartOfDateTime.
                    var newModel = PropList.Model.DeepCopy();
                    newModel.Model = modelReference.ReferencedElementKey;
                    // The copy carries the new model key, and the view model may refuse the
                    // change; when it does, neither the property list nor the date/time link is
                    // touched and the DisplayIndex is put back to its old value.
                    ShouldChangeValue = PropertiesViewModel.ConfirmSetValue(PropType.Model, newModel);
                    if (ShouldChangeValue)
                    {
                        var magicPropList = propList as MagicPropList;
                        // Called with two MgModel values, this compares the old model's DefObj
                        // against the kind of the model the reference now points at; it is true
                        // only if the field was a linked date or time field and the kind changes.
                        if (ShouldResetPartOfDateTime(magicPropList.Model, newModel))
                        {
                            //Get the PartOfDateTime Field (its Datetime field) and reset it.
                            var datetimeDataSourceField =
                                Dbh.FldCollection.Items[(int)magicPropList.PartOfDatetime - 1] as Fld;
                            // PartOfDatetime is a 1-based position in FldCollection.Items, hence
                            // the -1 above; for example a value of 3 finds Items[2]. Both sides
                            // are cleared so neither field still points at the other.
                            datetimeDataSourceField.PropList.PartOfDatetime = 0;
                            magicPropList.PartOfDatetime = 0; //reset the current field.
                        }
                        // Assigning the confirmed copy is what commits the new model to the prop
                        // list.
                        magicPropList.Model = newModel;
                    }
                    else
                    {
                        // On refusal only the reference index is restored, because the prop list
                        // was never changed.
                        modelReference.DisplayIndex = oldDisplayIndex;
                    }
                }
            }
        }

        /// <summary>
        /// The model can be edited only when CanBeModified allows it and the data source is not XML
        /// based.
        /// </summary>
        public bool IsModelReadOnly
        {
            get
            {
                bool rc = true;

                if (CanBeModified() && !((DataSourceDBH)Dbh).IsXMLSource)
                {
                    rc = false;
                }

                return rc;
            }
        }

        /// <summary>
        /// The getter always rebuilds the value from the referenced model's Name, or an empty
        /// string when no Model is referenced, so the stored field is only a cache.
        /// </summary>
        [ColumnProperties(DisplayIndex = 5, HeaderResourceKey = "ModelName_s", IsVisible = false)]
        public string ModelDescription
        {
            get
            {
                var model = modelReference.ReferencedElement as Model;
                if (model != null)
                {
                    modelDescription = model.Name;
                }
                else
                {
                    modelDescription = string.Empty;
                }
                return modelDescription;
            }
            set
            {
                if (modelDescription != value)
                {
                    modelDescription = value;
                    OnPropertyChanged("ModelDescription");
                }
            }
        }

        /// <summary>
        /// The value lives in PropList.Picture; the grid shows the cell only when IsPictureVisible
        /// is true.
        /// </summary>
        [ColumnProperties(DisplayIndex = 4, IsVisible = true, zoomType = ZoomType.ModifyPicture, CellVisibilityProperty = "Data.IsPictureVisible")]
        [PropertyUsedInHashCode]
        public string Picture
        {
            get
            {
                return PropList.Picture;
            }
            set
            {
                // Comparing through the getter means an unchanged value never writes to the prop
                // list.
                if (!Picture.Equals(value))
                {
                    PropList.Picture = value;
                }
            }
        }

        /// <summary>
        /// Only a BLOB attribute hides the picture; every other attribute shows it.
        /// </summary>
        public bool IsPictureVisible
        {
            get
            {
                bool rc = false;

                if (PropList.Attribute != StorageAttributeType.BLOB)
                {
                    rc = true;
                }

                return rc;
            }
        }

        /// <summary>
        /// A field that references a model has its picture locked, and so does a BLOB field whose
        /// picture is hidden.
        /// </summary>
        public bool IsPictureReadOnly
        {
            get
            {
                bool rc = true;

                if (!modelReference.HasReferencedElement && this.IsPictureVisible)
                {
                    rc = false;
                }

                return rc;
            }
        }

        /// <summary>
        /// The getter returns PropList.GetDisplayAttribute, while the setter's date/time check and
        /// StorageFldBlobOrMemo work on PropList.Attribute directly.
        /// </summary>
        [ColumnProperties(DisplayIndex = 3, IsVisible = true, ControlType = ControlTypes.ComboBox,
                          ItemsSourceBindingPath = "Data.StorageAttributeOptions")]
        [PropertyUsedInHashCode]
        public StorageAttributeType Attr
        {
            get
            {
                StorageAttributeType attr = PropList.GetDisplayAttribute();
                log.DebugFormat("Retrieving field attribute: {0}", attr);
                return attr;
            }
            set
            {
                if (Attr != value)
                {
                    // The view model may refuse the new attribute; in that case nothing is changed
                    // and no notification is raised.
                    ShouldChangeValue = PropertiesViewModel.ConfirmSetValue(PropType.Attribute, value);
                    if (ShouldChangeValue)
                    {
                        // With two StorageAttributeType values this is true only when a linked
                        // DATE or TIME field moves to a different kind, for example DATE to ALPHA
                        // with PartOfDatetime set to 2.
                        if (ShouldResetPartOfDateTime(PropList.Attribute, value))
                        {
                            //Get the PartOfDateTime Field (its Datetime field) and reset it.
                            var datetimeDataSourceField =
                                Dbh.FldCollection.Items[(int)PropList.PartOfDatetime - 1] as Fld;
                            //We need to reset the other Field's PartOfDateTime as a Ternary call, because this is what MgDrw does when it replaces the attribute.
                            datetimeDataSourceField.PropertiesViewModel.SetPropertyValue(
                                PropType.PartOfDatetime, 0L, false);
                            // The current field's link is cleared as well, and both are cleared
                            // before the new attribute is written.
                            PropertiesViewModel.SetPropertyValue(PropType.PartOfDatetime, 0L, false);
                        }
                        PropList.Attribute = value;
                        // The picture states depend on the attribute, since IsPictureVisible
                        // checks for BLOB, so the grid is told to read them again.
                        OnPropertyChanged("IsPictureReadOnly");
                        OnPropertyChanged("IsPictureVisible");
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as IsModelReadOnly, with one more: a field that references a model has its
        /// attribute locked as well.
        /// </summary>
        public bool IsAttributeReadOnly
        {
            get
            {
                bool rc = true;

                if (CanBeModified() && !((DataSourceDBH)Dbh).IsXMLSource && !modelReference.HasReferencedElement)
                {
                    rc = false;
                }

                return rc;
            }
        }

        /// <summary>
        /// Rebuilt on every read: linked fields get the four model-compatible attributes and others
        /// get every attribute except MODEL; each option is logged when debug logging is on.
        /// </summary>
        public ObservableCollection<ChoiceOption> StorageAttributeOptions
        {
            get
            {
                StorageAttributeType[] attributes = null;
                if (PropList.Model.Model.Isn > 0)
                {
                    attributes = storageAttributesForModels;
                }
                else
                {
                    attributes = basicStorageAttributes;
                }
                var options = ChoiceFactory.GetChoiceOptions(typeof(StorageAttributeType), attributes, false);
                if (log.IsDebugEnabled)
                {
                    log.Debug("Retrieved choice options:");
                    foreach (var option in options)
                    {
                        log.DebugFormat("--> {0} = {1}", option.Val, option.Description);
                    }
                }
                return options;
            }
        }

        public override int HeaderIsn { get; set; }

        /// <summary>
        /// Owning table handler; set only by the constructor that takes it, and the casts to
        /// DataSourceDBH and VirtualDBH elsewhere assume its concrete type.
        /// </summary>
        public DBHBase Dbh { get; private set; }

        public bool StorageFldBlobOrMemo
        {
            get
            {
                // Because && binds tighter than ||, this reads as BLOB attribute, or ALPHA with
                // BLOB_CONTENT storage, or any attribute stored as BLOB; for example NUMERIC with
                // BLOB storage also returns true.
                if (PropList.Attribute == StorageAttributeType.BLOB ||
                    ((PropList.Attribute == StorageAttributeType.ALPHA) &&
                     PropList.Storage == Storage.BLOB_CONTENT || PropList.Storage == Storage.BLOB))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool StorageFldTimeAndPartOfDateTime
        {
            get
            {
                // True for a TIME field that is linked to a partner date field through
                // PartOfDatetime.
                if (Attr == StorageAttributeType.TIME && PropList.PartOfDatetime != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool StorageFldDateAndPartOfDateTime
        {
            get
            {
                // True for a DATE field that is linked to a partner time field through
                // PartOfDatetime.
                if (Attr == StorageAttributeType.DATE && PropList.PartOfDatetime != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsVirtual
        {
            get
            {
                // A field owned by a VirtualDBH makes both PropListFactory overloads build a
                // TaskElementPropList for its task.
                return this.Dbh is VirtualDBH;
            }
        }

        /// <summary>
        /// Filled from the native element's Comment when converting from it; ConvertToDllElement
        /// writes only Isn and Name.
        /// </summary>
        public string Comment { get; set; }

        #endregion properties

        #region ctor

        /// <summary>
        /// Creates a new instance of Field.
        /// </summary>
        /// <param name="dBh"></param>
        public Fld(DBHBase dBh)
            : this()
        {
            // Chaining to the parameterless constructor registers the validation IDs before Dbh is
            // set.
            this.Dbh = dBh;
        }

        /// <summary>
        /// Creates a new instance of Field.
        /// </summary>
        public Fld()
        {
            // Pairs the Model and Picture property expressions with their PropType validation IDs.
            AddValidationID(((x) => ((Fld)x).Model), new PropertyValidationId() { PropType = PropType.Model });
            AddValidationID(((x) => ((Fld)x).Picture), new PropertyValidationId() { PropType = PropType.Picture });
        }

        #endregion ctor

        public override MagicPropList PropListFactory()
        {
            // Non-virtual fields use the base prop list; virtual fields get one bound to the task
            // of their VirtualDBH.
            if (!IsVirtual)
            {
                return base.PropListFactory();
            }

            return new TaskElementPropList(((VirtualDBH)Dbh).Task);
        }

        public override MagicPropList PropListFactory(ModelType ModelType)
        {
            // Same choice as the overload above, passing the model type on in both branches.
            if (!IsVirtual)
            {
                return base.PropListFactory(ModelType);
            }

            return new TaskElementPropList(((VirtualDBH)Dbh).Task, ModelType);
        }

        /// <summary>
        /// Convert from Studio.Dll specific object to Magic object.
        /// </summary>
        /// <param name="dllElement">Dll object</param>
        protected override void ConvertFromDllElement(FLD_ITEM dllElement)
        {
            Isn = dllElement.isn_;
            Name = dllElement.Name_;
            // The native comment arrives as an unmanaged string and is converted through
            // MarshalObject.UnmarshalAndFreeUnicode.
            Comment = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Comment);
        }

        /// <summary>
        /// Convert from Magic object to Studio.Dll specific object.
        /// </summary>
        /// <param name="dllElement">DllFld object</param>
        protected override void ConvertToDllElement(FLD_ITEM dllElement)
        {
            // Only the identifier and name go back to the native element.
            dllElement.isn_ = Isn;
            dllElement.Name_ = Name;
        }

        /// <summary>
        /// Take the handle of the parent properties list i.e. the handle of the FLD.
        /// Later on when need to reference one of the properties this referene will be used.
        /// </summary>
        /// <returns>properties parent handle</returns>
        public override Nullable<int> PropertiesParentHandle
        {
            get
            {
                // Properties are addressed through the owning handler's field collection handle; a
                // field built without a Dbh has no parent handle.
                if (Dbh != null)
                {
                    return Dbh.FldCollection.Handle;
                }
                return null;
            }
        }

        #region PropertyChanged handler
        /// <summary>
        /// Passes prop list changes on as this element's own notifications; event args that are not
        /// PropertyValueChangedEventArgs, and prop types not listed, are ignored.
        /// </summary>
        public override void propListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is PropertyValueChangedEventArgs)
            {
                switch (((PropertyValueChangedEventArgs)e).PropType)
                {
                    case PropType.Model:
                    case PropType.Picture:
                        OnPropertyChanged(e);
                        break;
                    case PropType.Attribute:
                        OnPropertyChanged(e);
                        // The attribute decides picture visibility and editability, so both
                        // derived states are raised with it.
                        OnPropertyChanged("IsPictureReadOnly");
                        OnPropertyChanged("IsPictureVisible");
                        break;
                    case PropType.Storage:
                        // Storage is raised under the name "Storage" together with its new value,
                        // since this class has no Storage property of its own.
                        OnPropertyChanged("Storage", ((PropertyValueChangedEventArgs)e).NewValue);
                        break;
                    case PropType.ComClass:
                        // Only the two read-only flags are refreshed here, and both depend on
                        // CanBeModified.
                        OnPropertyChanged("IsAttributeReadOnly");
                        OnPropertyChanged("IsModelReadOnly");
                        break;
                }
            }
        }
        #endregion PropertyChanged handler

        public Model GetCellModel()
        {
            // Returns the Model element referenced by the cell model, or null when the cell model
            // or its Model is unset.
            if (PropList.CellModel != null && PropList.CellModel.Model != null)
            {
                return (Model)PropList.CellModel.GetModelReference().ReferencedElement;
            }
            return null;
        }

        #region HelperMethodsAndOverrides
        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new FieldPropertiesViewModel(this, false);
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new DataSourceFieldValidationRulesSet(this);
        }

        /// <summary>
        /// Update DbName, demarcate the name as needed.
        /// </summary>
        public void UpdateDbName()
        {
            // The database name is filled only when names are allowed, a database driver is set
            // and DbName is still empty, so an existing DbName is never overwritten.
            if (AllowDbName() && Dbh.Db != DriverDB.DB_NONE)
            {
                bool bUpdateDbName = false;
                if (PropList.DbName.Length == 0)
                    bUpdateDbName = true;

                if (bUpdateDbName)
                    PropList.DbName = ((DataSourceDBH)Dbh).ConvertNameToDataSourceName(Name, Name.Length);
            }
        }

        /// <summary>
        /// Check property of FLD, if it can be changed.
        /// </summary>
        /// <returns>can be chanaged</returns>
        public bool CanBeModified()
        {
            // An ActiveX or OLE field whose ClsIdEx is set cannot be modified; every other field
            // can.
            if (PropList.IsFieldActiveX() || PropList.IsFieldOle())
            {
                if (!PropList.ClsIdExIsEmpty())
                {
                    return false;
                }
            }
            return true;
        }

        private bool AllowDbName()
        {
            FMInfo fmInfo = ((DataSourceDBH)Dbh).FmInfo;
            // Names are allowed unless the file is QUASI_STATIC without the DBNC ISAM flag; for
            // example QUASI_STATIC set and DBNC clear gives false.
            return ((fmInfo.FileInfoFlags & (int)FMInfo.HeaderAttribute.QUASI_STATIC) == 0 ||
                (fmInfo.ISAMFlags & (int)FMInfo.ISAMAttribute.DBNC) != 0);
        }

        public void FldNullFldReset()
        {
            // Null value and null display go back to their inherited values, and DefaultNull is
            // cleared when nulls are not allowed so the two flags cannot disagree.
            PropList.ReInherit(PropType.NullValue);
            PropList.ReInherit(PropType.NullDisplay);
            if (PropList.AllowNull == false)
            {
                PropList.DefaultNull = false;
            }
        }

        public bool DbFldKeyable(int db, int fldstorage, long fldLength)
        {
            // Looks up the database's FMInfo and decides whether a storage type and length can be
            // part of a key; the length is cut to int before any test.
            FMInfo fmInfo = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[db];
            var fldLengthInt = (int)fldLength;

            // Without a storage table for the database nothing is keyable.
            if (fmInfo.FMStorage == null)
                return false;

            FMStorage stor = fmInfo.FMStorage[fldstorage];
            long length = stor.KeyLenMax;
            bool keyable;
            // A KeyLenMax of zero means keyable lengths come from KeyLenMask, where bit n-1 allows
            // length n for lengths 1 to 8.
            if (length == 0)
            {
                if (fldLengthInt >= 1 && fldLengthInt <= 8)
                {
                    // Subtraction binds tighter than the shift, so length 4 tests 1 << 3, the
                    // value 8.
                    keyable = ((stor.KeyLenMask & (1 << fldLengthInt - 1)) != 0);
                }
                else
                {
                    keyable = false;
                }
            }
            else
            {
                // Otherwise any length up to KeyLenMax is keyable.
                keyable = fldLengthInt <= length;
            }

            if (fmInfo.Language == 'J')
            {
                //	in Java we have	special	treatment	for	Int64
                if (fldstorage == (int)Storage.INT64 && fldLengthInt != 8)
                    keyable = false;
            }

            return keyable;
        }

        public bool DbFldStorage(int db)
        {
            // Picks a storage type and length for this field on the given database, writing
            // Storage, Length and DatabaseDefinition to PropList and returning true on success.
            FMInfo fmInfo = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[db];
            long toStore, keyLen;
            int orderTblLen = fmInfo.OrderTbl.Length;
            Storage newStorageType = this.PropList.Storage;
            long fldLength = this.PropList.Length;
            Storage actualStorageType = this.PropList.Storage;

            if (PropList.Attribute == (StorageAttributeType.DATE))
            {
                // A DATE field with no storage yet, or already Int64 of length 8, is set straight
                // to Int64 length 8 as a key, with no native check.
                if (PropList.Storage == 0 || (PropList.Storage == Storage.INT64 && PropList.Length == 8))
                {
                    PropList.Length = 8;
                    PropList.Storage = Storage.INT64;
                    PropList.DatabaseDefinition = DatabaseDefinitionType.KEY;
                    return true;
                }
            }
            string orderTbl = fmInfo.OrderTbl;
            Storage currStoragType = PropList.Storage;
            // Marked as a key up front; a successful pick below writes the final definition again.
            PropList.DatabaseDefinition = DatabaseDefinitionType.KEY;

            // Pass 1 accepts only a keyable combination; pass 2 accepts the first combination the
            // native check allows and records whether it is a key or a regular field.
            for (toStore = 1; toStore <= 2; toStore++)
            {
                for (int inx = 0; inx < orderTblLen; inx++)
                {
                    if (currStoragType == 0) //0 == NONE
                    {
                        // With no storage chosen, each order-table character's code is used as a
                        // Storage candidate; a zero code ends the candidates for this pass.
                        newStorageType = (Storage)Char.Parse(orderTbl.Substring(inx, 1)); //this is an hack to support g_cJavaIdxVsStor
                        if (newStorageType == 0)
                            break; //some of the options in the Order.tbl are unsupported
                    }
                    else
                    {
                        // A field that already has a storage tries only that storage.
                        newStorageType = currStoragType;
                    }
                    if (ProjectManager.Instance.
                        StorageTypeTable[(int)newStorageType].Attribute == (int)PropList.Attribute)
                    {
                        // Only candidates whose storage type table entry has the field's attribute
                        // are tried, and the last such candidate is remembered for the failure
                        // path.
                        actualStorageType = newStorageType;
                        // Non-text fields try lengths 1 to 40, and the first length that passes is
                        // used.
                        for (keyLen = 1; keyLen <= 40; keyLen++)
                        {
                            bool found = false;
                            //alpha and unicode fields are checked with their own length
                            if (GetMgStorageAttribute(PropList.Attribute) == StorageAttributeType.ALPHA
                                || GetMgStorageAttribute(PropList.Attribute) == StorageAttributeType.UNICODE)
                            {
                                // Setting keyLen to 40 makes this the last pass, so ALPHA and
                                // UNICODE fields are checked once with their own length, which
                                // also stays unchanged when written back.
                                keyLen = 40;
                                found = true;
                            }
                            else
                            {
                                fldLength = keyLen;
                            }
                            IntPtr errorData;
                            long length = found ? PropList.Length : fldLength;
                            // The native check returns an error structure through errorData, which
                            // is read and then freed in the try/finally below.
                            StudioDllWrapper.Instance.DbhColumnsStorageCheck(Dbh.FldCollection.Handle, Isn, (int)actualStorageType, (int)(length), out errorData);
                            try
                            {
                                MESSAGE_INFO LastErrorMessage = (MESSAGE_INFO)Marshal.PtrToStructure(errorData, typeof(MESSAGE_INFO));
                                if (LastErrorMessage.Code == MESSAGE_CODE.CODE_SUCCESS)
                                {
                                    // In pass 1 only keyable results are kept; in pass 2 the
                                    // toStore test lets any passing result through, and keyability
                                    // decides KEY or REGULAR.
                                    if (DbFldKeyable(db, (int)actualStorageType, (found) ? PropList.Length : fldLength) || toStore == 2)
                                    {
                                        PropList.DatabaseDefinition = (DbFldKeyable(db, (int)actualStorageType, (found) ? PropList.Length : fldLength)) ? DatabaseDefinitionType.KEY : DatabaseDefinitionType.REGULAR;
                                        PropList.Storage = actualStorageType;
                                        PropList.Length = fldLength;
                                        return true;
                                    }
                                }
                            }
                            finally
                            {
                                Marshal.FreeHGlobal(errorData);
                            }
                        }
                    }
                    // For a fixed storage there is only one candidate, so the order table is not
                    // walked further.
                    if (currStoragType != 0)
                        break; //no need to iterate over all the order file
                }
            }
            // When nothing passes, the last matching candidate is kept as storage and Length is
            // set to 0.
            PropList.Storage = actualStorageType;
            PropList.Length = 0;
            return false;
        }
        //For converting vector attr into blob attr. We do not see this as backward or forward compatible, so not adding in ValueTranslator.
        private StorageAttributeType GetMgStorageAttribute(StorageAttributeType storageAttribute)
        {
            // Maps DATE and TIME to NUMERIC and BLOB_VECTOR to BLOB; other attributes are returned
            // as they are.
            if (StorageAttributeType.DATE == storageAttribute) return StorageAttributeType.NUMERIC;
            if (StorageAttributeType.TIME == storageAttribute) return StorageAttributeType.NUMERIC;
            if (StorageAttributeType.BLOB_VECTOR == storageAttribute) return StorageAttributeType.BLOB;
            return storageAttribute;
        }

        public ObservableCollection<ChoiceOption> FieldStorageOptions()
        {
            // Builds the storage choices for the field's own database from its order table, in
            // order-table order.
            FMInfo fmi = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)Dbh.Db];

            var storageList = new System.Collections.Generic.List<Storage>();
            int storageID = 0;
            string orderTbl = fmi.OrderTbl;
            int l = orderTbl.Length;
            for (int j = 0; j < l; j++)
            {
                // Each character's code is taken as a storage ID, and a zero ends the list.
                storageID = orderTbl[j];
                if (storageID == 0)
                    break;
                // A storage is offered only if its storage type table entry has the field's
                // attribute and the field's content type allows it.
                if (ProjectManager.Instance.StorageTypeTable[storageID].Attribute == (int)PropList.Attribute)
                    if (IsEntryValidToDisplay(storageID))
                        storageList.Add((Storage)storageID);
            }
            // When no storage matches, an empty collection is returned rather than null.
            if (storageList.Count > 0)
            {
                return ChoiceFactory.GetChoiceOptions(typeof(Storage), storageList.ToArray(), false);
            }
            else
                return new ObservableCollection<ChoiceOption>();
        }

        private bool IsEntryValidToDisplay(int storage)
        {
            bool validity = true;
            // TEXT content excludes BLOB_CONTENT, BITMAP excludes MEMO, MULTIMEDIA excludes both,
            // and any other content allows every storage.
            switch (PropList.Content)
            {
                case MgContentType.TEXT:
                    if (Storage.BLOB_CONTENT == (Storage)storage)
                        validity = false;
                    break;
                case MgContentType.BITMAP:
                    if (Storage.MEMO == (Storage)storage)
                        validity = false;
                    break;
                case MgContentType.MULTIMEDIA:
                    if (Storage.MEMO == (Storage)storage || Storage.BLOB_CONTENT == (Storage)storage)
                        validity = false;
                    break;
            }
            return validity;
        }

        public bool IsAttributeMatch(Fld referenceField)
        {
            // Pictures are compared by length only, so two different pictures of equal length
            // still match.
            return (((Attr == referenceField.Attr) && (Picture.Length == referenceField.Picture.Length)));
        }

        //DateTime properties must have dual link, but Date field can exist without Time fields an vice versa.
        public bool IsDateTimePairMatch(Fld referenceField)
        {
            // For DATE or TIME fields both sides must be linked or both unlinked; fields of any
            // other attribute always match.
            if (Attr == StorageAttributeType.DATE || Attr == StorageAttributeType.TIME)
            {
                if (PropList.PartOfDatetime == 0 && referenceField.PropList.PartOfDatetime != 0 ||
                    PropList.PartOfDatetime != 0 && referenceField.PropList.PartOfDatetime == 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// In case either Model or Attribute are changed, we need to unlink DateTime fields.
        /// </summary>
        /// <param name="oldValue">Old Model or Attribute value</param>
        /// <param name="newValue">New Model or Attribute value</param>
        /// <returns>True if PartOfDateTime Should be reset before changing the value, False otherwise</returns>
        public bool ShouldResetPartOfDateTime(object oldValue, object newValue)
        {
            // Both kinds start as None, so a pair of values that are neither two attributes nor
            // two models never needs a reset.
            DefObj defObjOld = DefObj.None, defObjNew = DefObj.None;

            if ((oldValue is StorageAttributeType) && (newValue is StorageAttributeType))
            {
                var valueToCheck = (StorageAttributeType)newValue;
                var oldAttribute = (StorageAttributeType)oldValue;
                defObjNew = GetFieldDefObjFromAttribute(valueToCheck);
                defObjOld = GetFieldDefObjFromAttribute(oldAttribute);
            }
            else if ((oldValue is MgModel) && (newValue is MgModel))
            {
                var oldModel = (MgModel)oldValue;
                // For models, only the type of newValue is checked; the new kind comes from the
                // model the reference now points at, or from the field's own Attr when no model is
                // referenced.
                var actualModel = (Model)modelReference.ReferencedElement;
                defObjOld = oldModel.DefObj;

                if (actualModel != null)
                {
                    defObjNew = GetFieldDefObjFromAttribute(actualModel.PropList.Attribute);
                }
                else
                {
                    defObjNew = GetFieldDefObjFromAttribute(Attr);
                }
            }
            // A reset is needed only when the kind changes away from FieldDate or FieldTime while
            // a link exists; ALPHA to DATE, for example, gives false.
            if (defObjOld != defObjNew)
            {
                if (defObjOld == DefObj.FieldDate || (defObjOld == DefObj.FieldTime))
                {
                    return (PropList.PartOfDatetime != 0);
                }
            }
            return false;
        }

        private DefObj GetFieldDefObjFromAttribute(StorageAttributeType attribute)
        {
            // Blob-like attributes all map to FieldBlob; any attribute not listed, such as MODEL,
            // maps to None.
            DefObj defObj = DefObj.None;
            switch (attribute)
            {
                case StorageAttributeType.ALPHA:
                    defObj = DefObj.FieldAlpha;
                    break;
                case StorageAttributeType.UNICODE:
                    defObj = DefObj.FieldUnicode;
                    break;
                case StorageAttributeType.NUMERIC:
                    defObj = DefObj.FieldNumeric;
                    break;
                case StorageAttributeType.LOGICAL:
                    defObj = DefObj.FieldLogical;
                    break;
                case StorageAttributeType.DATE:
                    defObj = DefObj.FieldDate;
                    break;
                case StorageAttributeType.TIME:
                    defObj = DefObj.FieldTime;
                    break;
                case StorageAttributeType.BLOB:
                case StorageAttributeType.MEMO:
                case StorageAttributeType.BLOB_VECTOR:
                case StorageAttributeType.UNICODE_BLOB:
                case StorageAttributeType.OLE:
                    defObj = DefObj.FieldBlob;
                    break;
            }
            return defObj;
        }

        /// <summary>
        /// This method is used by the DataSourceMissingCompsConverter to check if the XMLKey belonged to the same view as the fld.
        /// </summary>
        /// <returns></returns>
        public bool IsXMLKeySegmentUnderView()
        {
            // Without a parent locate index the answer is true; with one it becomes true only if a
            // segment of that key refers to this field.
            bool isSegmentUnderView = true;
            DataSourceDBH dbh = ((DataSourceDBH)Dbh);

            if (dbh.Element.XML_ParentLocateIndex_Isn > 0)
            {
                var xmlKey = (Key)dbh.KeyCollection.GetObjectByIsn(dbh.Element.XML_ParentLocateIndex_Isn);
                var fieldIndex = dbh.FldCollection.Isn2Idx(Isn);
                isSegmentUnderView = false;

                foreach (IndexSegColumns segment in dbh.IndexSegCollection)
                {
                    if (segment.HeaderIsn == xmlKey.Isn)
                    {
                        var segField = (Fld)Dbh.FldCollection.GetObjectByIsn(segment.FldReference.ReferencedElementKey);
                        var segFieldIndex = dbh.FldCollection.Isn2Idx(segment.FldReference.ReferencedElementKey);
                        // Matching is done by position in the field collection, and the node-id
                        // and parent-node-id positions never count as a match.
                        if (segField != null && segFieldIndex == fieldIndex && segFieldIndex != MetaTreeManager.NodeIdFieldIdx && segFieldIndex != MetaTreeManager.ParentNodeIdFieldIdx)
                        {
                            isSegmentUnderView = true;
                        }
                    }
                }
            }
            return isSegmentUnderView;
        }

        #endregion HelperMethodsAndOverrides

        public MgAttr GetMgAttr()
        {
            // Pairs the displayed attribute with the prop list's RealObjectType.
            return new MgAttr
            {
                attr = Attr,
                DnType = PropList.RealObjectType
            };
        }

        public override PropListBase CreatePropList()
        {
            // The handler is opened before the base builds the prop list, and the model reference
            // is hooked to the new list afterwards.
            Dbh.Open();
            var magicPorpList = base.CreatePropList() as MagicPropList;
            CreateModelReference(magicPorpList);

            return magicPorpList;
        }

        protected override void SetIgnoreProperties(MagicPropList propList)
        {
            // Replaces the ignore set on every call with these nine prop types.
            propList.IgnoreProperties = new System.Collections.Generic.HashSet<PropType>() 
            { 
                PropType.FldNum, 
                PropType.FldDesc, 
                PropType.LocateFrom, 
                PropType.LocateTo, 
                PropType.RangeFrom, 
                PropType.RangeTo, 
                PropType.Init, 
                PropType.UpdateStyle, 
                PropType.FlowMode 
            };
        }

        private void CreateModelReference(MagicPropList propList)
        {
            // The reference is created only once; a later prop list does not replace an existing
            // reference.
            if (modelReference == null && propList != null)
            {
                modelReference = propList.Model.GetModelReference();
                modelReference.PropertyChanged += new PropertyChangedEventHandler(modelReference_PropertyChanged);
            }
        }

        private void modelReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public override void Dispose()
        {
            // Unsubscribes from the model reference, when one exists, before the base cleanup
            // runs.
            if (modelReference != null)
            {
                modelReference.PropertyChanged -= modelReference_PropertyChanged;
            }
            base.Dispose();
        }
    }
}
