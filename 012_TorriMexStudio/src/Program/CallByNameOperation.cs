/*
 * Describes a call operation that names its target through two expression references, one for the
 * cabinet and one for the public name. Both keys are copied to and from the native call record
 * before the base class converts the shared fields. The static property set adds CabinetFilename
 * and PublicProgName to the common call properties. CabinetNameIsDefault reports whether a cabinet
 * expression has been chosen at all.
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
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Expressions;

namespace TorriMex.Studio.Program
{
    public class CallByNameOperation : CallOperationModeObject
    {
		private DataElementReference cabinetNameExpression;
        private DataElementReference publicNameExpression;
        public CallByNameOperation(Task task, BrkLevel breakLevel)
            : base(task, breakLevel)
        {
			// Both references are created through the owning task, like the other expression
			// references held by these call operations.
			cabinetNameExpression = task.CreateExpressionReference();
            publicNameExpression = task.CreateExpressionReference();
        }

        public override CallOperationMode CallOperationMode
        {
            get { return CallOperationMode.CallByName; }
        }

		[PropertyUsedInHashCode]
        public DataElementReference CabinetNameExpression
        {
            get { return cabinetNameExpression; }
        }

        [PropertyUsedInHashCode]
        public DataElementReference PublicNameExpression
        {
            get { return publicNameExpression; }
        }

        public override HashSet<Property.PropType> CallOperationProperties
        {
            get { return properties; }
            
        }

		/// <summary>
		/// Reads HasReferencedElement on the cabinet expression reference. True means no cabinet
		/// expression has been chosen, so the cabinet name is treated as default.
		/// </summary>
		public bool CabinetNameIsDefault
        {
            get { return (!CabinetNameExpression.HasReferencedElement); }
        }

		
		/// <summary>
		/// Re-raises a change of the cabinet expression under the CabinetNameExpression property
		/// name.
		/// </summary>
		private void CabinetNamePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("CabinetNameExpression");
        }
		
		/// <summary>
		/// Re-raises a change of the public-name expression under the PublicNameExpression property
		/// name.
		/// </summary>
		private void PublicNamePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("PublicNameExpression");
        }

        /// <summary>
        /// The derived keys are loaded first and the shared fields after them. ConvertToDllElement
        /// keeps the same order when writing.
        /// </summary>
        public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            publicNameExpression.ReferencedElementKey = dllElement.publicNameExpression;
            cabinetNameExpression.ReferencedElementKey = dllElement.cabinetNameExpression;
		
            base.ConvertFromDllElement(dllElement);
        }

        public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            // Only the keys of the two references are written, not the expressions themselves.
            dllElement.publicNameExpression = PublicNameExpression.ReferencedElementKey;
            dllElement.cabinetNameExpression = CabinetNameExpression.ReferencedElementKey;            
            
			
			base.ConvertToDllElement(dllElement);
        }

        /// <summary>
        /// This set is static and shared by every instance. The base class unions it with the
        /// common properties to build the full property list for the by-name mode.
        /// </summary>
        static HashSet<Property.PropType> properties = new HashSet<Property.PropType>()
        {
            Property.PropType.ReturnValue,
            Property.PropType.Form,
            Property.PropType.SyncData,
            Property.PropType.DestinationFrame,
            Property.PropType.ReturnedRefName,
			Property.PropType.CabinetFilename,
            Property.PropType.PublicProgName

        };

    }
}
