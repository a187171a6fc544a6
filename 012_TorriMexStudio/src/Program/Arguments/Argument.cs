/*
 * Represents one argument row of a task call: either a variable reference or an expression
 * reference, plus a name and a skip flag. Both references are created from the owning task, and
 * their change events are routed into this object's PropertyChanged so bound grid cells refresh.
 * The object converts to and from the native ARG_ITEM record one item at a time, while
 * ArgumentList walks the native array. Equality and hashing are keyed on Isn.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Arguments
{
    public class Argument : TableDataElementBase<object>
    {
        private string name;
        private bool skip;
        private string variable = MgVar.DEFAULT_STRING_DISPLAY;

        /// <summary>
        /// The references must be created before RegisterEvents runs, because it subscribes to
        /// events on exactly these instances.
        /// </summary>
        public Argument(Task task)
        {
            Task = task;
            Expression = task.CreateExpressionReference();
            name = string.Empty;
            Variable = task.CreateVariableReference();
            RegisterEvents();
        }

        private void RegisterEvents()
        {
            Variable.ValueChangedEvent += FieldValueChanged;
            Expression.ValueChangedEvent += FieldValueChanged;
            Expression.PropertyChanged += Expression_PropertyChanged;
        }

        /// <summary>
        /// Raises a Description change when the referenced expression's own Description changes
        /// (arriving as a forwarded event) or when the reference points to a different element, so
        /// the read-only Description column stays current.
        /// </summary>
        private void Expression_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ForwardedPropertyChangedEventArgs fpcArgs = e as ForwardedPropertyChangedEventArgs;
            if ((fpcArgs != null && "Description".Equals(fpcArgs.ForwardedEventArgs.PropertyName)) ||
                "ReferencedElement".Equals(e.PropertyName))
            {
                OnPropertyChanged("Description");
            }
        }

        [PropertyUsedInHashCode]
        [ColumnProperties(zoomType = ZoomType.SelectVariable, MaxLength = 5)]
        public MgVar Variable { get; private set; }

        [PropertyUsedInHashCode]
        [ColumnProperties(zoomType = ZoomType.SelectExpression, MaxLength = 5, ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory)),
         ZoomableColumnWithDescriptionFactory(ShowDescription = false)]
        public DataElementReference Expression { get; private set; }

        /// <summary>
        /// Represents the DataElement's description
        /// (Expression is prioritized)
        /// </summary>
        [ColumnProperties(ControlType = ControlTypes.TextBlock, LayoutWeight = 2.0, ValueConverterType = typeof(Studio.Utils.Converters.RemoveNewLineCharactersConverter))]
        public string Description
        {
            get
            {
                // A non-zero DisplayIndex means an expression is referenced, and its description
                // wins even if a variable is also set. Otherwise the variable's description is
                // used when its key is set, else an empty string.
                if (Expression.DisplayIndex != 0)
                {
                    return ((Expressions.Expression)Expression.ReferencedElement).Description;
                }
                if (!Variable.IsKeyEmpty)
                {
                    return Variable.Description;
                }

                return string.Empty;
            }
        }

        [PropertyUsedInHashCode]
        [ColumnProperties(MaxLength = 30)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Notifies only on a real change, so assigning the same name raises no event.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        [PropertyUsedInHashCode]
        [ColumnProperties(ControlType = ControlTypes.CheckBox)]
        public bool Skip
        {
            get
            {
                return skip;
            }
            set
            {
                // Notifies only on a real change, as Name does.
                if (skip != value)
                {
                    skip = value;
                    OnPropertyChanged("Skip");
                }
            }
        }

        public Task Task { get; set; }

        /// <summary>
        /// This override is needed since all specializations provide different meanings of Isn's
        /// </summary>
        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        /// <summary>
        /// Reads the single ARG_ITEM at the pointer and does not move it;
        /// ArgumentList.ConvertFromDllElement steps the pointer by the item size between calls.
        /// Name and skip are written to the fields, so loading raises no Name or Skip change
        /// notifications.
        /// </summary>
        public void ConvertFromDllElement(ref IntPtr arguments)
        {
            StudioDllWrapper.ARG_ITEM argItem =
                (StudioDllWrapper.ARG_ITEM)Marshal.PtrToStructure(arguments, typeof(StudioDllWrapper.ARG_ITEM));
            Isn = argItem.isn;
            Variable.ConvertFromDllElement(argItem.var);
            name = Utils.MarshalObject.UnmarshalAndFreeAnsi(argItem.name);
            Expression.ReferencedElementKey = argItem.exp;
            skip = argItem.skip;
        }

        public void ConvertToDllElement(StudioDllWrapper.ARG_ITEM argItem)
        {
            argItem.isn = Isn;
            Variable.ConvertToDllElement(ref argItem.var);
            // StringToCoTaskMemAnsi allocates unmanaged memory, which stays allocated until it is
            // released with Marshal.FreeCoTaskMem.
            argItem.name = Marshal.StringToCoTaskMemAnsi(name);
            argItem.exp = Expression.ReferencedElementKey;
            argItem.skip = skip;
        }

        /// <summary>
        /// The untyped base conversions throw NotSupportedException; callers must use the typed
        /// overloads taking ARG_ITEM.
        /// </summary>
        protected override void ConvertToDllElement(object dllElement)
        {
            throw new NotSupportedException();
        }

        protected override void ConvertFromDllElement(object dllElement)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clone an argument
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone would leave the copy sharing this argument's Expression and Variable
            // objects and their subscriptions. New references are therefore created from the same
            // Task, the key and the literal are copied into them, and handlers are registered on
            // the new instances.
            Argument other = (Argument)MemberwiseClone();
            other.Expression = Task.CreateExpressionReference();
            other.Expression.ReferencedElementKey = Expression.ReferencedElementKey;
            other.Variable = Task.CreateVariableReference();
            other.Variable.Literal = Variable.Literal;
            other.RegisterEvents();
            return other;
        }

        /// <summary>
        /// An empty property name tells WPF bindings that every property may have changed, which
        /// covers Description as well.
        /// </summary>
        private void FieldValueChanged(object oldValue, object newValue)
        {
            OnPropertyChanged("");
        }

        public override Validation.ValidationRulesSet CreateValidationRulesSet()
        {
            return new ArgumentValidationRulesSet(this);
        }

        /// <summary>
        /// Only Isn is used.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Two arguments with the same Isn get the same hash, whatever their other values.
            return Isn;
        }

        /// <summary>
        /// For use in ArgumentList.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Argument;
            if (other == null)
                return false;

            // Equal only when Isn, skip, the expression key and the variable key all match; Name
            // is not compared.
            return (GetHashCode() == other.GetHashCode() &&
                skip == other.skip &&
                Expression.ReferencedElementKey.Equals(other.Expression.ReferencedElementKey) &&
                Variable.ReferencedElementKey.Equals(other.Variable.ReferencedElementKey));
        }
    }
}
