/*
 * WPF control state for one expression of a task, picked by its display index. The index, the
 * owning task and the visibility of a description are exposed as dependency properties. The
 * description text is not stored: it is looked up in the task's expression collection each time it
 * is read. Because the description has no dependency property, a change of the index raises change
 * notifications for both the index and the description, so bindings to either refresh together.
 */
using System.Windows;
using TorriMex.Common;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using Expression = TorriMex.Studio.Program.Expressions.Expression;

namespace TorriMex.Studio.Controls
{
    public class ExpressionControl : CustomBaseControl
    {
        public static readonly DependencyProperty DisplayIndexProperty;            
        public static readonly DependencyProperty TaskProperty;
        public static readonly DependencyProperty DescriptionVisibilityProperty;                    

        static ExpressionControl()
        {
            DisplayIndexProperty =
                DependencyProperty.Register("DisplayIndex", typeof(int), typeof(ExpressionControl),
                    new UIPropertyMetadata(0, OnDisplayIndexChanged));

            TaskProperty = 
                DependencyProperty.Register("Task", typeof(Task), typeof(ExpressionControl),
                    new UIPropertyMetadata(null));

            DescriptionVisibilityProperty =
                DependencyProperty.Register("DescriptionVisibility", typeof(Visibility), typeof(ExpressionControl),
                    new UIPropertyMetadata(Visibility.Visible));

            // Makes default-style lookup use this type as its key, so the control gets its own
            // theme style instead of the base control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpressionControl), new FrameworkPropertyMetadata(typeof(ExpressionControl)));
        }

        public string Description
        {
            get 
            {
                // The lookup runs on every read. An index with no matching expression yields an
                // empty string rather than null.
                var expr = (Expression) Task.ExpressionsCollection.ByDisplayIndex(DisplayIndex);
                return expr == null ? "" : expr.Description;
            }    
        }

        public int DisplayIndex
        {
            get { return (int)GetValue(DisplayIndexProperty); }
            set { SetValue(DisplayIndexProperty, value); }
        }

        public Task Task
        {
            get { return (Task)GetValue(TaskProperty); }
            set { SetValue(TaskProperty, value); }
        }

        public Visibility DescriptionVisibility
        {
            get { return (Visibility)GetValue(DescriptionVisibilityProperty); }
            set { SetValue(DescriptionVisibilityProperty, value); }
        }
        
        private static void OnDisplayIndexChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var control = obj as ExpressionControl;
            if (control != null)
            {
                // Description has no dependency property of its own, so its notification is raised
                // here whenever DisplayIndex changes.
                control.OnPropertyChanged("DisplayIndex");
                control.OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Returns the main property in the control. The property will be the one that the user will mark as editable.
        /// This method must be implemented by the inheriting control.
        /// </summary>
        /// <returns></returns>
        public override DependencyProperty GetEditableProperty()
        {
            return DisplayIndexProperty;
        }
    }
}
