/*
 * Describes a call operation whose target is given by an expression. It keeps one expression
 * reference for the called item and re-raises that reference's change events as a change of
 * CalledItemExpression. When converting to or from the native call record, it copies the reference
 * key first and then lets the base class handle the shared fields. Its own property types are
 * merged with the common ones by the base class's VirtualPropertiesPartialCollection.
 */
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Arguments;
using com.torrimex.util;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program
{
    public class CallByExpressionOperation : CallOperationModeObject
    {
        private DataElementReference calledItemExpression;

        public CallByExpressionOperation(Task task, BrkLevel breakLevel)
            : base(task, breakLevel)
        {
            calledItemExpression = task.CreateExpressionReference();  
            // Subscribing here makes any change inside the expression reference reach listeners of
            // this object under the name CalledItemExpression.
            calledItemExpression.PropertyChanged += CalledItemPropertyChanged;
            
        }

        [PropertyUsedInHashCode]
        public DataElementReference CalledItemExpression
        {
            get { return calledItemExpression; }
        }

        public override CallOperationMode CallOperationMode
        {
            get { return CallOperationMode.CallByExpression; }
        }

        public override HashSet<Property.PropType> CallOperationProperties
        {
            get { return properties; }
            
        }

        private void CalledItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("CalledItemExpression");
        }

        public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            // The key is read from calledItemComplexIsn, the same native slot CallSubTaskOperation
            // uses for its subtask number. The key is set first, and the base loads the shared
            // fields afterwards.
            calledItemExpression.ReferencedElementKey = dllElement.calledItemComplexIsn.ObjectIsn_;
            base.ConvertFromDllElement(dllElement);
        }

        public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            dllElement.calledItemComplexIsn.ObjectIsn_ = CalledItemExpression.ReferencedElementKey;
            base.ConvertToDllElement(dllElement);
        }

        /// <summary>
        /// This set is static and shared by every instance. CallOperationProperties returns it as
        /// is, so changing it would change every by-expression operation at once.
        /// </summary>
        static HashSet<Property.PropType> properties = new HashSet<Property.PropType>()
        {
            Property.PropType.PrgtskNum,
            Property.PropType.ReturnValue,
            Property.PropType.Form,
            Property.PropType.SyncData,
            Property.PropType.DestinationFrame,
            Property.PropType.ReturnedRefName
        };

    }
}
