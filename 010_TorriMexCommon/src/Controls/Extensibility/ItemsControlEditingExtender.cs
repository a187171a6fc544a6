using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// The ItemsControlEditingExtender is a framework which can be used to implement a edit mechanism for 
    /// ItemsControl controls. The key issue here is the fact that these controls do not expose commands for this type of
    /// operations.
    /// This extension defines a framework in which it is possible to attach any kind of triggers to edit
    /// events, thus encapsulating the code behind logic in a reusable extender object.
    /// The extender itself provides three events which respresent the various edit scenarios a control
    /// may encouter: BeginEdit, CommitEdit and CancelEdit and it is possible to define
    /// the specific commands to execute when each event occurs.
    /// </summary>
    public class ItemsControlEditingExtender : ElementExtenderBase<ItemsControl>
    {
        #region Properties

        /// <summary>
        /// Gets/sets the command to execute on BeginEdit
        /// </summary>
        public RoutedCommand BeginEditCommand { get; set; }

        /// <summary>
        /// Gets/sets the command to execute on CommitEdit
        /// </summary>
        public RoutedCommand CommitEditCommand { get; set; }

        /// <summary>
        /// Gets/sets the command to execute on CancelEdit
        /// </summary>
        public RoutedCommand CancelEditCommand { get; set; }

        /// <summary>
        /// The triggers handler which is responsibe for the actual 
        /// mechanism of invoking the begin/commit/cancel edit handlers.
        /// </summary>
        public TriggersSinkBase TriggersSink { get; set; }
        #endregion

        #region TriggersSinkBase

        /// <summary>
        /// Base for trigger strategies. Subclasses subscribe to control events and call the three
        /// delegates, which the extender assigns before AttachTo.
        /// </summary>
        public abstract class TriggersSinkBase
        {
            #region Protected Properties

            protected ItemsControl TargetElement { get; private set; }

            protected abstract void RegisterEvents();

            protected abstract void UnregisterEvents();

            #endregion

            #region Public Methods

            /// <summary>
            /// TargetElement is set first because RegisterEvents in subclasses subscribes to its
            /// events.
            /// </summary>
            public void AttachTo(ItemsControl element)
            {
                TargetElement = element;

                RegisterEvents();
            }

            /// <summary>
            /// Events are unregistered while TargetElement is still set, so subclasses can reach
            /// the element.
            /// </summary>
            public void Detach()
            {
                UnregisterEvents();

                TargetElement = null;
            }

            #endregion

            #region Public Properties
            [Browsable(false)]
            public Action<object> BeginEditDelegate { get; set; }

            [Browsable(false)]
            public Action<object> CommitEditDelegate { get; set; }
            
            [Browsable(false)]
            public Action<object> CancelEditDelegate { get; set; }
            #endregion
        }
        #endregion

        #region Overriden methods

        /// <summary>
        /// Initializes the extender and sets the appropriate handlers to the various events.
        /// </summary>
        protected override void Setup()
        {
            // The delegate argument is ignored; each command runs with a null parameter and the
            // target element as command target. A command left null throws when its trigger fires.
            TriggersSink.BeginEditDelegate = delegate(object p) { BeginEditCommand.Execute(null, TargetElement); };
            TriggersSink.CommitEditDelegate = delegate(object p) { CommitEditCommand.Execute(null, TargetElement); };
            TriggersSink.CancelEditDelegate = delegate(object p) { CancelEditCommand.Execute(null, TargetElement); };

            // Attaching comes after the delegates are assigned, so no trigger can fire with an
            // unset delegate.
            TriggersSink.AttachTo(this.TargetElement);
        }

        protected override void Cleanup()
        {
            TriggersSink.Detach();
        }
        #endregion
    }
}
