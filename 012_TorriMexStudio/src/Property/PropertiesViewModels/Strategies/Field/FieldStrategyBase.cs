/*
 * Decides, for a field's property sheet, which field properties apply and which control styles a
 * field may take. It works from the container being edited and its storage attribute. The
 * constructor sorts the container into data view operation, logic operation or plain file, and
 * captures its property list. Derived strategies then read the flags below, which look up the
 * underlying Fld and its file manager info again on each access. Most flags short-circuit on
 * IsModel before touching Field, because Field is null for a model.
 */
using System.Collections.ObjectModel;
using com.torrimex;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	public abstract class FieldStrategyBase
	{
		/// <summary>
		/// Set once in the constructor to one of three values; FieldViewModelType exposes it, and
		/// ForceReadOnly and ForceDataViewOnly test it.
		/// </summary>
		private FieldViewModelType fieldViewModelType;
		protected IPropertyListContainer propertyListContainer;
		/// <summary>
		/// Property list of the container as passed to the constructor; every attribute test below
		/// reads this list rather than the Fld's own list.
		/// </summary>
		protected MagicPropListBase list;
		/// <summary>
		/// The container's type is tested once here; anything that is neither a data view nor a
		/// logic operation falls to NormalFile.
		/// </summary>
		public FieldStrategyBase(IPropertyListContainer propertyListContainer) {
			this.propertyListContainer = propertyListContainer;
			list = propertyListContainer.PropList;
			if (propertyListContainer is Program.DataView.Operation.DataViewVariableOperation) {
				fieldViewModelType = FieldViewModelType.DataViewTask;
			} else if (propertyListContainer is Program.Logic.Operation.LogicVariableOperation) {
				fieldViewModelType = FieldViewModelType.LogicTask;
			} else {
				fieldViewModelType = FieldViewModelType.NormalFile;
			}
		}
		/// <summary>
		/// Unwraps the Fld that a property sheet describes: operations hand over their variable's
		/// Fld, a non-model container is itself the Fld, and a model yields null. Callers that
		/// dereference the result must first rule out the model case, as IsVirtual and ComLock do.
		/// </summary>
		public Fld Field {
			get {
				if (propertyListContainer is Program.DataView.Operation.DataViewVariableOperation) {
					Program.DataView.Operation.DataViewVariableOperation dataViewVariableSet = (Program.DataView.Operation.DataViewVariableOperation)propertyListContainer;
					return dataViewVariableSet.Variable.Fld;
				} else if (propertyListContainer is Program.Logic.Operation.LogicVariableOperation) {
					Program.Logic.Operation.LogicVariableOperation logicVariableSet = (Program.Logic.Operation.LogicVariableOperation)propertyListContainer;
					return logicVariableSet.Variable.Fld;
				} else if (!propertyListContainer.PropertiesViewModel.IsModel) {
					return (Fld)propertyListContainer;
				}
				return null;
			}
		}
		/// <summary>
		/// Looks up the file manager info by using the field's driver DB enum value as an index
		/// into the project's collection, so it needs a non-null Field with a Dbh.
		/// </summary>
		private FMInfo Fm {
			get { return (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)Field.Dbh.Db]; }
		}
		public bool IsSQLTable {
			get { return Fm.IsSQLTable; }
		}
		public bool FMInfoAllowNull {
			get { return Fm.AllowNull; }
		}
		public bool IsModel {
			get { return propertyListContainer.PropertiesViewModel.IsModel; }
		}
		public bool IsVirtual {
			get { return (!IsModel && Field.IsVirtual); }
		}
		public bool ComLock {
			// True only for a non-model data view operation whose own ComLock is set; logic
			// operations and plain files always give false.
			get { return (!IsModel && (propertyListContainer is Program.DataView.Operation.DataViewVariableOperation) && ((Program.DataView.Operation.DataViewVariableOperation)propertyListContainer).ComLock); }
		}
		public bool IsAllowNullEnabled {
			// Evaluated left to right, so models and virtual fields return true before Fm is read.
			// Otherwise null is allowed by an SQL table, the file manager's AllowNull, ISAM null
			// support, or a language 'J' file on the UNIFIED driver.
			get { return IsModel || IsVirtual || (IsSQLTable || FMInfoAllowNull || (Fm.ISAMNullSupport || (Fm.Language == 'J' && Field.Dbh.Db == com.torrimex.util.DriverDB.UNIFIED)));}
		}
		public bool IsNullable {
			get
			{
				// A TIME field with a non-zero PartOfDatetime takes its nullability from
				// IsAllowNullEnabled alone and ignores the list's AllowNull. A BLOB is always
				// nullable, and any other field needs both flags.
				if (list.Attribute == StorageAttributeType.TIME && list.PartOfDatetime != 0)
					return IsAllowNullEnabled;
				if (list.Attribute == StorageAttributeType.BLOB)
					return true;
				return IsAllowNullEnabled && list.AllowNull;
			}
		}
		public bool IsSQLTask {
			get {
				// A property sheet with no task counts as not SQL.
				if (propertyListContainer.PropertiesViewModel.Task == null) return false;
				return propertyListContainer.PropertiesViewModel.Task.TaskIsSqlSelect;
			}
		}
		public bool IsKeyable {
			get {
				// Hands Fld the driver number plus the storage kind and length from the Fld's own
				// property list, not from list.
				return Field.DbFldKeyable((int)Field.Dbh.Db, (int)Field.PropList.Storage, Field.PropList.Length);
			}
		}
		public bool ShowStorage {
			get
			{
				// A non-virtual field always shows storage; a virtual one shows it inside an SQL
				// select task and, outside one, only when it is a BLOB.
				if (IsVirtual)
				{
					if (IsVirtual && IsSQLTask)
						return true;
					return list.Attribute == StorageAttributeType.BLOB; 
				}
				return true;
			}
		}
		public bool ShowSqlInformation {
			// && binds tighter than ||, so this reads (IsVirtual && IsSQLTask) || IsSQLTable.
			get{ return (IsVirtual && IsSQLTask || IsSQLTable); }
		}
		public bool MetaTreeNull {
			// True for a model, for a field with no Dbh, or for a Dbh whose MetaTreeSize is zero.
			// The Dbh null check runs before MetaTreeSize is read.
			get { return !(!IsModel && Field.Dbh != null && Field.Dbh.MetaTreeSize > 0); }
		}
		public bool HasXSD {
			// Equivalent to "not a model and the meta tree is non-empty".
			get { return !(IsModel || MetaTreeNull); }
		}
		public bool NotPureBlob {
			// True for a BLOB that IsFieldPureBlob rejects; false for every non-BLOB attribute.
			get { return (list.Attribute == StorageAttributeType.BLOB && !list.IsFieldPureBlob()); }
		}
		public com.torrimex.util.DriverDB Db {
			get { return Field.Dbh.Db; }
		}
		public char Language {
			get { return Fm.Language; }
		}
		public bool ForceReadOnly {
			get {
				// A real, non-model field seen through a data view operation is locked, while a
				// virtual field there stays editable.
				return (!IsModel && !IsVirtual && FieldViewModelType == FieldViewModelType.DataViewTask);
			}
		}
		public bool ForceDataViewOnly {
			get { return (FieldViewModelType == FieldViewModelType.DataViewTask); }
		}
		public FieldViewModelType FieldViewModelType {
			get { return fieldViewModelType; }
		}

		/// <summary>
		/// The contents a BLOB field may be given, offered by the content strategy.
		/// </summary>
		protected ObservableCollection<ChoiceOption> contentOptions {
			// ChoiceFactory is asked again on every read of this property.
			get { return ChoiceFactory.GetChoiceOptions(typeof(BlobContent)); }
		}

		/// <summary>
		/// Rebuilds the data properties of the new style list; both newValue and list are cast to
		/// MagicPropList, so both must be one. The new list is closed first, then recreated against
		/// the current list's handle, using the property type and the dirty delegate of the nearest
		/// ancestor holding that property. oldValue is not used.
		/// </summary>
		public void SetDataForFieldStyle(PropType propType, object oldValue, object newValue) {
			((MagicPropList)newValue).Close();
			((MagicPropList)newValue).CreateDataProperties(((MagicPropList)list).Handle, (int)propType, list.GetPropertyFromAncestor(propType).SetDirtyDelegate);
		}

		public ObservableCollection<ChoiceOption> FieldStylesList(PropType propType) {
			// Stays null when the attribute and property type pair has no entry below, for example
			// an ALPHA field with a property type not listed, or an attribute outside the switch.
			// That null is passed straight on to ChoiceFactory.
			ModelType[] modelList = null;
			// The outer switch picks the storage attribute and the inner one the property type.
			// For example, a NUMERIC field with ModelGuiIntTbl gets Edit, Radio, Combobox and
			// Slider.
			switch (list.Attribute) {
				case StorageAttributeType.ALPHA:
				case StorageAttributeType.UNICODE:
					switch (propType) {
						case PropType.ModelGuiInt:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0PushButton, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Tab, ModelType.CtrlGui0Listbox, ModelType.CtrlGui0Combobox, ModelType.CtrlGui0Image, ModelType.CtrlGui0Browser };
							break;
						case PropType.ModelGuiIntTbl:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0PushButton, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Combobox, ModelType.CtrlGui0Image };
							break;
						case PropType.ModelRichClientTbl:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientPushButton, ModelType.CtrlRichClientCombobox, ModelType.CtrlRichClientImage };
							break;
						case PropType.ModelRichClient:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientPushButton, ModelType.CtrlRichClientRadio, ModelType.CtrlRichClientTab, ModelType.CtrlRichClientListbox, ModelType.CtrlRichClientCombobox, ModelType.CtrlRichClientImage, ModelType.CtrlRichClientBrowser };
							break;
						case PropType.ModelGuiNi:
						case PropType.ModelGuiNiTbl:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0Image };
							break;
						case PropType.ModelBrowser:
						case PropType.ModelBrowserTbl:
							modelList = new ModelType[] { ModelType.CtrlBrowserEdit, ModelType.CtrlBrowserPushButton, ModelType.CtrlBrowserRadio, ModelType.CtrlBrowserListbox, ModelType.CtrlBrowserCombobox, ModelType.CtrlBrowserImage, ModelType.CtrlBrowserHyperText };
							break;
						case PropType.ModelTextbase:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit };
							break;
					}
					break;
				case StorageAttributeType.NUMERIC:
					switch (propType) {
						case PropType.ModelGuiInt:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Tab, ModelType.CtrlGui0Listbox, ModelType.CtrlGui0Combobox, ModelType.CtrlGui0Slider };
							break;
						case PropType.ModelGuiIntTbl:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Combobox, ModelType.CtrlGui0Slider };
							break;
						case PropType.ModelRichClient:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientRadio, ModelType.CtrlRichClientTab, ModelType.CtrlRichClientListbox, ModelType.CtrlRichClientCombobox };
							break;
						case PropType.ModelRichClientTbl:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientCombobox };
							break;
						case PropType.ModelGuiNi:
						case PropType.ModelGuiNiTbl:
						case PropType.ModelTextbase:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit };
							break;
						case PropType.ModelBrowser:
						case PropType.ModelBrowserTbl:
							modelList = new ModelType[] { ModelType.CtrlBrowserEdit, ModelType.CtrlBrowserRadio, ModelType.CtrlBrowserListbox, ModelType.CtrlBrowserCombobox, ModelType.CtrlBrowserHyperText };
							break;
					}
					break;
				// Checkbox controls appear only in these BOOLEAN lists, and not for ModelGuiNi,
				// ModelGuiNiTbl or ModelTextbase.
				case StorageAttributeType.BOOLEAN:
					switch (propType) {
						case PropType.ModelGuiInt:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0Checkbox, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Tab, ModelType.CtrlGui0Listbox, ModelType.CtrlGui0Combobox };
							break;
						case PropType.ModelGuiIntTbl:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0Checkbox, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Combobox };
							break;
						case PropType.ModelRichClient:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientCheckbox, ModelType.CtrlRichClientRadio, ModelType.CtrlRichClientTab, ModelType.CtrlRichClientListbox, ModelType.CtrlRichClientCombobox };
							break;
						case PropType.ModelRichClientTbl:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientCheckbox, ModelType.CtrlRichClientCombobox };
							break;
						case PropType.ModelGuiNi:
						case PropType.ModelGuiNiTbl:
						case PropType.ModelTextbase:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit };
							break;
						case PropType.ModelBrowser:
						case PropType.ModelBrowserTbl:
							modelList = new ModelType[] { ModelType.CtrlBrowserEdit, ModelType.CtrlBrowserCheckbox, ModelType.CtrlBrowserRadio, ModelType.CtrlBrowserListbox, ModelType.CtrlBrowserCombobox };
							break;
					}
					break;
				case StorageAttributeType.DATE:
				case StorageAttributeType.TIME:
					switch (propType) {
						case PropType.ModelGuiInt:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Tab, ModelType.CtrlGui0Listbox, ModelType.CtrlGui0Combobox };
							break;
						case PropType.ModelGuiIntTbl:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit, ModelType.CtrlGui0Radio, ModelType.CtrlGui0Combobox };
							break;
						case PropType.ModelRichClient:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientRadio, ModelType.CtrlRichClientTab, ModelType.CtrlRichClientListbox, ModelType.CtrlRichClientCombobox };
							break;
						case PropType.ModelRichClientTbl:
							modelList = new ModelType[] { ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientCombobox };
							break;
						case PropType.ModelGuiNi:
						case PropType.ModelGuiNiTbl:
						case PropType.ModelTextbase:
							modelList = new ModelType[] { ModelType.CtrlGui0Edit };
							break;
						case PropType.ModelBrowser:
						case PropType.ModelBrowserTbl:
							modelList = new ModelType[] { ModelType.CtrlBrowserEdit, ModelType.CtrlBrowserRadio, ModelType.CtrlBrowserListbox, ModelType.CtrlBrowserCombobox };
							break;
					}
					break;
				// Apart from the OLE case, each BLOB list starts with CtrlNone ahead of the real
				// controls.
				case StorageAttributeType.BLOB:
					switch (propType) {
						case PropType.ModelGuiInt:
							// An OLE BLOB is restricted to the single Ole2 control on the two GUI
							// property types; the rich client and other property types do not
							// check for OLE.
							if (list.IsFieldOle())
								modelList = new ModelType[] { ModelType.CtrlGui0Ole2 };
							else
								modelList = new ModelType[] { ModelType.CtrlNone, ModelType.CtrlGui0Edit, ModelType.CtrlGui0Image, ModelType.CtrlGui0Ole2, ModelType.CtrlGui0RichEdit, ModelType.CtrlGui0Browser };
							break;
						case PropType.ModelGuiIntTbl:
							if (list.IsFieldOle())
								modelList = new ModelType[] { ModelType.CtrlGui0Ole2 };
							else
								modelList = new ModelType[] { ModelType.CtrlNone, ModelType.CtrlGui0Edit, ModelType.CtrlGui0Image, ModelType.CtrlGui0Ole2, ModelType.CtrlGui0RichEdit };
							break;
						case PropType.ModelRichClientTbl:
							modelList = new ModelType[] { ModelType.CtrlNone, ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientImage, ModelType.CtrlRichClientRichEdit };
							break;
						case PropType.ModelRichClient:
							modelList = new ModelType[] { ModelType.CtrlNone, ModelType.CtrlRichClientEdit, ModelType.CtrlRichClientImage, ModelType.CtrlRichClientBrowser, ModelType.CtrlRichClientRichEdit };
							break;
						case PropType.ModelGuiNi:
						case PropType.ModelGuiNiTbl:
							modelList = new ModelType[] { ModelType.CtrlNone, ModelType.CtrlGui0Edit, ModelType.CtrlGui0Image, ModelType.CtrlGui0RichEdit };
							break;
						case PropType.ModelBrowser:
						case PropType.ModelBrowserTbl:
						case PropType.ModelTextbase:
							// For browser and text based property types only a pure BLOB gets a
							// list (CtrlNone and browser Edit); any other BLOB leaves modelList
							// null.
							if (list.IsFieldPureBlob())
							modelList = new ModelType[] { ModelType.CtrlNone, ModelType.CtrlBrowserEdit };
							break;
					}
					break;
			}
			return ChoiceFactory.GetChoiceOptions(typeof(ModelType), modelList, false);
		}
	}
}
