/*
 * Static helpers that turn a task's variables (Vee entries, addressed by a one-based index into
 * veeCollection) into the data source header and field reference behind them, and into text for
 * display. They also build enum converters and clamp a collection index.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils.Converters;

namespace TorriMex.Studio.Program
{
	public static class TaskUtils
	{
		public const string DefaultTextWhenEmpty = "     ";

		public static EnumDisplayer CreateEnumDisplayer(Type type, List<Object> list)
		{
			var converter = new EnumDisplayer();
			if (list != null)
			{
				converter.InitValues = list.ToArray();
			}
			converter.Type = type;
			var displayNames = converter.DisplayNames; // operands are received in the dll  order (without the empty value which is inserted in the 0)

			return converter;
		}

		public static string GetVeeDesc(int len, Task task, int veeIdx, DBHBase dbh, DataElementReference fldReference, PropType propertyType)
		{
			Vee v;
			var veeDescrption = "";

			// Returns an empty string unless dbh is non-null and the field reference resolves. A
			// column with a real name uses that name; otherwise the field's ObjectType property or
			// its plain name is used, depending on propertyType.
			if (dbh != null && fldReference.HasReferencedElement)
			{
				// veeIdx is one-based: veeIdx 1 reads veeCollection[0].
				v = (Vee)task.veeCollection[veeIdx - 1];
				if (v.IsColumn && v.RealVeeName.Length != 0)
				{
					veeDescrption = v.RealVeeName;
				}
				else
				{
					var fld = (Fld)fldReference.ReferencedElement;
					if (propertyType == PropType.ObjectType)
					{
						veeDescrption = fld.PropList.GetBrokenProperty(propertyType).GetTypedValue<string>();
					}
					else
					{
						veeDescrption = fld.Name;
					}
				}
			}

			return veeDescrption;
		}

		public static string GetVeeDisplayName(Task task, int veeIdx, DataElementReference fldReference)
		{
			Vee v;
			var dn = string.Empty;

			if (fldReference != null && fldReference.HasReferencedElement)
			{
                v = (Vee)task.veeCollection[veeIdx - 1];
                // A non-empty variable display name takes precedence over the referenced field's
                // display name.
                if (v.VariableDisplayName.Length > 0)
                {
                    dn = v.VariableDisplayName;
                }
                else
                {
                    var fld = (Fld)fldReference.ReferencedElement;
                    dn = fld.PropList.DisplayName;
                }
			}

			return dn;
		}

		public static void FldFromTaskVee(ref DBHBase dbh, ref DataElementReference fldReference, Task tsk, int veeIndex)
		{
			var v = (Vee)tsk.veeCollection[veeIndex - 1];                                                                                   // since its a one based array
			TaskUtils.FldFromTaskVee(ref dbh, ref fldReference, tsk, v);
		}

		public static void FldFromTaskVee(ref DBHBase dbh, ref DataElementReference fldReference, Task tsk, Vee v)
		{
			// Virtual variables, and variables with Link 0 in SQL-select tasks, both use the
			// task's virtual header; the SQL-select case leaves DisplayIndex unset.
			if (v.IsVirtual)
			{
				dbh = tsk.VirtualDBH;
				fldReference = new DataElementReference(dbh.FldCollection);
				fldReference.DisplayIndex = v.Fld;
			}
			else
			{
				if (tsk.TaskIsSqlSelect && v.Link == 0)
				{
					dbh = tsk.VirtualDBH;
					fldReference = new DataElementReference(dbh.FldCollection);
				}
				else
				{
					// Link 0 means the task's main data source; any other value is a link Isn
					// whose data source definition supplies the header.
					if (v.Link == 0)
						dbh = tsk.MainDbh();
					else
					{
						var dbhRef = (Link)tsk.linkCollection.ByIsn(v.Link);
						dbh = (DataSourceDBH)((DataSourceDefinition)dbhRef.dbh.ReferencedElement).Dbh;
					}

					fldReference = new DataElementReference(dbh.FldCollection);
					fldReference.DisplayIndex = v.Fld;
				}
			}
		}

		public static int CheckValidCollectionIndex(DataElementCollection dataElementCollection, int checkIdx)
		{
			int idx = 0;

			// Count itself is accepted as valid: with 3 items, 3 stays 3, while 4 or -1 become 0.
			if (checkIdx < 0 || checkIdx > dataElementCollection.Items.Count)
			{
				idx = 0;
			}
			else
			{
				idx = checkIdx;
			}
			return idx;
		}
	}
}
