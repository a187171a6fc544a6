/*
 * Keeps a task's data view: a fields table of runtime fields, a collection of DC value sets keyed
 * by id, and the vertical scroll state of the task's form. GetFieldsTab first makes the task load
 * itself if it is only partly loaded, so fields are read from a fully loaded task. SetDcValues
 * hands the raw strings to RteDcValuesBuilder, which parses them into a DcValues object that then
 * replaces any entry with the same id. The two scroll setters remember the last value they sent
 * and call the form only when the value changes.
 */
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.gui;
using com.torrimex.util;

namespace com.torrimex.rte.data
{
	internal sealed class DataView : DataViewBase
	{
		/// <summary>
		/// Last thumb position sent to the form; it starts at -1, so the first call with any other
		/// index reaches the form.
		/// </summary>
		private int _vScrollThumbPos;
		/// <summary>
		/// Last virtual item count sent to the form; it also starts at -1, so the first count other
		/// than -1 always reaches the form.
		/// </summary>
		private int _maxVScrollValue;

		// ---------------------------------------------------------------------
		// constructor
		// ---------------------------------------------------------------------
		internal DataView(tasks.Task task)
        {
            _task = task;
            _fieldsTab = new FieldsTable();
            _vScrollThumbPos = -1;
            _maxVScrollValue = -1;
		}
		// ---------------------------------------------------------------------
		// GetFieldsTab - DataViewBase.GetFieldsTab override
		// ---------------------------------------------------------------------

		public override com.torrimex.unipaas.management.data.FieldsTable GetFieldsTab()
		{
			((tasks.Task)_task).LoadIfPartiallyLoaded();
			return base.GetFieldsTab();
		}

		// ---------------------------------------------------------------------
		// fill dc's table
		// ---------------------------------------------------------------------
		internal void SetDcValues(int dcValId,  char attr, int isVector, string dispData, string linkData,
                                 string linkedFldNulls)
        {
            // The builder does all the parsing; this method only stores the result under dcValId.
            DcValues dcVal = new  RteDcValuesBuilder(dcValId,attr,isVector,dispData,linkData,linkedFldNulls).Build();
            // In inline Code, Cm 4, there is a situation where, in order to filter the DC 
            // each time after start of the task, it is filled again .
            // we need to remove it from collection , if exists. 
            if (_dcValsCollection.ContainsKey(dcValId))
            {
                _dcValsCollection.Remove(dcValId);
            }
            _dcValsCollection.Add(dcValId, dcVal);
        }
        // -------------------------------------------------------------------
        // Set Vertical scroll thumb location
        // ---------------------------------------------------------------------
        internal void SetVScrollThumbPos(int index)
        {
            // Repeated calls with the same index, such as SetVScrollThumbPos(5) twice, reach the
            // form only once.
            if (_vScrollThumbPos != index)
            {
                 _vScrollThumbPos = index;
                ((gui.MgForm) getTask().getForm()).SetVScrollThumbPos(index);
            }
		}
		// -------------------------------------------------------------------
		// Set Vertical scroll Range
		// ---------------------------------------------------------------------
		internal void SetMaxVScrollValue(int count)
		{
            // As with the thumb position, an unchanged count does not touch the form.
            if (_maxVScrollValue != count)
            {
                 _maxVScrollValue = count;
                ((gui.MgForm) getTask().getForm()).SetTableVirtualItemsCount(count);
            }
		}
		// ---------------------------------------------------------------------
		// get
		// ---------------------------------------------------------------------
		public tasks.Task getTask ()
		{
			return (tasks.Task) _task;
		}
	};

	internal class Field : com.torrimex.unipaas.management.data.Field
	{
        internal Field(int id, DataView dataview)
            : base(id)
        {
            _dataview = dataview;
			// The static FieldDef._default_date is set again each time a Field is built, converted
			// with this field's task component index; _dataview is assigned just before, ahead of
			// the getTask() calls here.
			FieldDef._default_date =                DisplayConvertor.Instance.disp2mg ("693961", null, new PIC("6", StorageAttribute.NUMERIC, getTask().getCompIdx()), getTask ().getCompIdx (), BlobType.CONTENT_TYPE_UNKNOWN);
		}

		public override string getName ()
		{
            RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), "getName: //TODO: re-implement this stub");

			return getVarName ();
		}
	};

	internal class FieldsTable : com.torrimex.unipaas.management.data.FieldsTable
	{
		protected override FieldDef initField(DataViewBase dataview)
		{
			// The new field's id is the current number of fields, so fields get ids 0, 1, 2 in the
			// order they are created.
			FieldDef fieldDef = new Field(_fields.Count,(DataView) dataview);
			// fillData runs before the field is returned, so the table only receives filled
			// fields.
			fieldDef.fillData();
			return fieldDef;
		}
	};

    internal class RteDcValuesBuilder :DcValuesBuilderBase 
    {
        private int dcValId;
        private char attr;
        private int isVector;
        private string dispData;
        private string linkData;
        private string linkedFldNulls;

        public RteDcValuesBuilder(int dcValId, char attr, int isVector, string dispData, string linkData, 
                                  string linkedFldNulls)
        {
            this.dcValId = dcValId;
            this.attr = attr;
            this.isVector = isVector;
            this.dispData = dispData;
            this.linkData = linkData;
            this.linkedFldNulls = linkedFldNulls;
        }

        public override DcValues Build()
        {
            // Any nonzero isVector selects the vector form of DcValues.
            DcValues dcVal = CreateDcValues(isVector != 0);
            
            SetId(dcVal, dcValId);
            // The attribute arrives as a char and is cast directly to StorageAttribute; link
            // values are parsed with this type.
            SetType(dcVal, (StorageAttribute)attr);
            string[] dispVals = null;
            if (!string.IsNullOrEmpty(dispData))
            {
                // Display values are always parsed as UNICODE, whatever the DC's own type.
                dispVals = ParseValues(dispData, StorageAttribute.UNICODE, true);
                SetDisplayValues(dcVal, dispVals);
            }
            // as per protocol , if link is empty then the DC will be unfiltered . 
            //for SQL DC , wcx skips filling linkData
            if (!string.IsNullOrEmpty(linkData))
            {
                SetLinkValues(dcVal, ParseValues(linkData, (StorageAttribute)attr, true));
            }
            else
            {
                // If both dispData and linkData are empty, dispVals is still null and null is
                // passed as the link values.
                SetLinkValues(dcVal, dispVals); // no link values for external tables, use same as display values
            }
            if (!string.IsNullOrEmpty(linkedFldNulls))
            {
                // Null flags are set only when the string is non-empty; otherwise they are left as
                // CreateDcValues made them.
                SetNullFlags(dcVal, linkedFldNulls);
            }
            return dcVal;

        }
    }
}
