using System;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.UIRefresh
{
    public class RefreshEventArgs : EventArgs
    {
        public string ProjectGuid { get; set; } // to know which project we should refresh the UI relevant to this project only
        
        public string BPID { get; set; }// to know which BP we should refresh the UI relevant to this BP only
        
        public string FlowID { get; set; }// to know which BP's flow we should refresh the UI relevant to this flow only
        
        public string EditorIdentifier { get; set; }
        public string StepID { get; set; }

        public string SchemaID { get; set; }

        public RefreshAction Action { get; set; }
        public NotifierSource Source { get; private set; }
        public RepositoryType Repository { get; private set; }
        public string FieldName { get; set; }
        public string Identifier { get; private set; }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }

        // strategy for specifying which subscribers should be refreshed, default refresh 
        public IUIRefreshStrategy ShouldRefreshStrategy = new DefaultRefreshStrategy();
        
        /// <summary>
        /// Repository defaults to None when not given; Source, Identifier and OldValue cannot
        /// change after construction.
        /// </summary>
        public RefreshEventArgs(RefreshAction action, string identefier, string fieldName, object oldVal, object newVal, NotifierSource source, RepositoryType repoType = RepositoryType.None)
        {
            Action = action;
            Identifier = identefier;
            FieldName = fieldName;
            OldValue = oldVal;
            NewValue = newVal;
            Source = source;
            Repository = repoType;
        }

        /// <summary>
        /// Turns the change around, as for undo: values swap, Add becomes Delete and Delete becomes
        /// Add, other actions stay.
        /// </summary>
        public void SwitchValues()
        {
            object swap = OldValue;
            OldValue = NewValue;
            NewValue = swap;
            if (Action == RefreshAction.Add)
            {
                Action = RefreshAction.Delete;
            }
            else if (Action == RefreshAction.Delete)
            {
                Action = RefreshAction.Add;
            }
        }

        private class DefaultRefreshStrategy : IUIRefreshStrategy
        {
            public bool ShouldRefresh(IUIsubscriber subscriber)
            {
                return true;
            }
        }
    }
}
