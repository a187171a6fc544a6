using System;
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Reference to a variable of the task or of one of its ancestors. The key's Parent counts
    /// the levels above the task that define the variable (or marks the main program), and the
    /// variable is shown by its literal: its display index in letters, 'A' for 1 and 'AA' for 27.
    /// </summary>
    [Serializable]
    public class MgVar : TaskElementReference
    {
        /// <summary>
        /// What is shown for a variable that has no name.
        /// </summary>
        public const string DEFAULT_STRING_DISPLAY = "";

        public MgVar(Task task)
            : base(t => t.veeCollection, task)
        {
        }

        /// <summary>
        /// The referenced variable, or null when the key is empty or no longer resolves.
        /// </summary>
        public Vee Vee
        {
            get { return ReferencedElement as Vee; }
        }

        public string Literal
        {
            get
            {
                Task definingTask = GetDefiningTask();
                if (definingTask == null)
                {
                    return String.Empty;
                }
                // The position in the defining task, plus the variables of the tasks above it.
                int position = definingTask.veeCollection.Isn2DisplayIdx(ReferencedElementKey.Isn);
                return Task.CalculateLiteralFromVee(position, ReferencedElementKey.Parent);
            }
            set { ReferencedElementKey = Literal2ReferencedKey(Task, value); }
        }

        /// <summary>
        /// The storage attribute of the column that defines the variable, NONE while there is none.
        /// </summary>
        public StorageAttributeType Attr
        {
            get
            {
                Fld fld = DefiningFld();
                return fld != null ? fld.Attr : StorageAttributeType.NONE;
            }
        }

        /// <summary>
        /// The blob type (content) of the column that defines the variable, the GUI blob while
        /// there is none.
        /// </summary>
        public BlobContent BlobType
        {
            get
            {
                Fld fld = DefiningFld();
                return fld != null ? fld.PropList.Content : BlobContent.BLOB_TYPE_GUI;
            }
        }

        public string Description
        {
            get { return VariableDescription(Vee); }
        }

        /// <summary>
        /// The column (real or virtual) that defines the variable.
        /// </summary>
        public Fld DefiningFld()
        {
            Vee vee = Vee;
            return vee != null ? vee.VeeFld : null;
        }

        public bool IsDefinedInCurrentTask()
        {
            Task task = Task;
            return !IsKeyEmpty && task != null && GetDefiningTask() == task;
        }

        public override System.ComponentModel.TypeConverter GetConverter(IValidationId validationId)
        {
            return new MgVarDisplayConverter(Task);
        }

        /// <summary>
        /// The key of the variable that a literal names from the task; the empty key when it names
        /// none.
        /// </summary>
        public static ReferencedKey Literal2ReferencedKey(Task task, string literal)
        {
            if (String.IsNullOrWhiteSpace(literal))
            {
                return new ReferencedKey();
            }
            return task.GenerateMgVarFromLiteral(literal.Trim()).ReferencedElementKey;
        }

        public static string ReferencedKey2Literal(Task task, ReferencedKey key)
        {
            return task.CreateVariableReference(key).Literal;
        }

        public static string ReferencedKey2Description(Task task, ReferencedKey key)
        {
            return VariableDescription(task.CreateVariableReference(key).Vee);
        }

        /// <summary>
        /// The name given to the variable for display, empty when it has none.
        /// </summary>
        public static string ReferencedKey2DisplayName(Task task, ReferencedKey key)
        {
            Vee vee = task.CreateVariableReference(key).Vee;
            return vee != null ? vee.VariableDisplayName : String.Empty;
        }

        /// <summary>
        /// A variable is described by its own name, else by the name of its column.
        /// </summary>
        private static string VariableDescription(Vee vee)
        {
            if (vee == null)
            {
                return DEFAULT_STRING_DISPLAY;
            }
            if (!vee.IsVirtual && !String.IsNullOrEmpty(vee.RealVeeName))
            {
                return vee.RealVeeName;
            }
            Fld fld = vee.VeeFld;
            return fld != null ? fld.Name : DEFAULT_STRING_DISPLAY;
        }

        private Task GetDefiningTask()
        {
            Task task = Task;
            if (IsKeyEmpty || task == null)
            {
                return null;
            }
            int parent = ReferencedElementKey.Parent;
            if (parent != Task.PARENT_IS_MAIN_PRG)
            {
                // A key that climbs above the top task names no task any more.
                Task ancestor = task;
                for (int level = 0; level < parent && ancestor != null; level++)
                {
                    ancestor = ancestor.Parent;
                }
                return ancestor;
            }
            return task.GetAncestorTask(parent);
        }
    }
}
