/*
 * Holds the settings of one step: two string credential variables and two optional result outputs.
 * Each output is paired with a logical flag that says whether it is used. The step's view model
 * edits a Clone, compares it with the original through HasSameValues to detect edits, and hands
 * the edited objects back through CopyFrom when changes are committed.
 */
using System;
using MSS = TorriMex.Integration.UserComponents;
using AmazonS3SDK = Amazon;
using TorriMex.Integration.UserComponents.Interfaces;
using log4net;

namespace torrimex.amazons3.sdk
{
    public class StepData
    {
        [MSS.Id(1)]
        [MSS.PrimitiveDataTypes(TorriMex.Integration.UserComponents.DataType.String)]
        [MSS.DisplayPropertyName("AccessKeyId")]
        [MSS.Out]
        public MSS.Variable accesskeyid { get; set; }

        [MSS.Id(2)]
        [MSS.PrimitiveDataTypes(TorriMex.Integration.UserComponents.DataType.String)]
        [MSS.DisplayPropertyName("SecretAccessKey")]
        [MSS.Out]
        public MSS.Variable secretaccesskey { get; set; }


		/// <summary>
		/// The view model reads this flag as None when false and as Variable when true;
		/// operationSuccess below holds the variable name that goes with it.
		/// </summary>
		[MSS.Id(3)]
		[MSS.PrimitiveDataTypes(TorriMex.Integration.UserComponents.DataType.Boolean)]
		[MSS.DisplayPropertyName("Use Operation Success")]
		public MSS.Logical useOperationSuccess { get; set; }

		[MSS.Id(4)]
		[MSS.PrimitiveDataTypes(TorriMex.Integration.UserComponents.DataType.Alpha)]
		[MSS.DisplayPropertyName("Operation Success")]
		[MSS.AllowEmptyExpression()]
		[MSS.Out]
		public MSS.Variable operationSuccess { get; set; }
        [MSS.Id(5)]
        [MSS.PrimitiveDataTypes(TorriMex.Integration.UserComponents.DataType.Boolean)]
        [MSS.DisplayPropertyName("Use Operation Success AmazonS3 Logical ")]
        public MSS.Logical useOperationSuccessAmazonS3 { get; set; }

        /// <summary>
        /// Declared with the Boolean data type, unlike operationSuccess, which is Alpha; the view
        /// model's picklist for this output filters on the same type.
        /// </summary>
        [MSS.Id(6)]
        [MSS.PrimitiveDataTypes(TorriMex.Integration.UserComponents.DataType.Boolean)]
        [MSS.DisplayPropertyName("Operation Success AmazonS3 Logical")]
        [MSS.AllowEmptyExpression()]
        [MSS.Out]
        public MSS.Variable operationSuccessAmazonS3 { get; set; }

        /// <summary>
        /// Every member gets a fresh object, so no two instances share one until CopyFrom makes
        /// them. The two key fields start with fixed values, and the others hold whatever a new
        /// object holds.
        /// </summary>
        public StepData()
        {
            this.accesskeyid = new MSS.Variable();
            this.accesskeyid.SetValue("1234");
            this.secretaccesskey = new MSS.Variable();
            this.secretaccesskey.SetValue("9999");
            this.useOperationSuccess = new MSS.Logical();    
            this.operationSuccess = new MSS.Variable();
            this.useOperationSuccessAmazonS3 = new MSS.Logical();
            this.operationSuccessAmazonS3 = new MSS.Variable();
        }
        /// <summary>
        /// The copy gets Variable and Logical objects of its own holding the same values, so a change
        /// made through one does not show through the other.
        /// </summary>
        public StepData Clone()
        {
            // The new instance's constructor values are overwritten member by member, so none of
            // them survive in the copy.
            StepData copy = new StepData();
            copy.accesskeyid.SetValue(this.accesskeyid.GetValue());
            copy.secretaccesskey.SetValue(this.secretaccesskey.GetValue());
            copy.useOperationSuccess.SetLogical(this.useOperationSuccess.GetLogical());
            copy.operationSuccess.SetValue(this.operationSuccess.GetValue());
            copy.useOperationSuccessAmazonS3.SetLogical(this.useOperationSuccessAmazonS3.GetLogical());
            copy.operationSuccessAmazonS3.SetValue(this.operationSuccessAmazonS3.GetValue());
            return copy;
        }

        /// <summary>
        /// True when every member of other holds the same value as the one of this instance.
        /// </summary>
        public bool HasSameValues(StepData other)
        {
            // Stops at the first member that differs; a null other throws NullReferenceException
            // on the first access.
            return this.accesskeyid.GetValue() == other.accesskeyid.GetValue()
                && this.secretaccesskey.GetValue() == other.secretaccesskey.GetValue()
                && this.useOperationSuccess.GetLogical() == other.useOperationSuccess.GetLogical()
                && this.operationSuccess.GetValue() == other.operationSuccess.GetValue()
                && this.useOperationSuccessAmazonS3.GetLogical() == other.useOperationSuccessAmazonS3.GetLogical()
                && this.operationSuccessAmazonS3.GetValue() == other.operationSuccessAmazonS3.GetValue();
        }

        /// <summary>
        /// Assigns references, not values: afterwards this instance and WorkData hold the same six
        /// objects, so a later SetValue or SetLogical through either one shows in both.
        /// </summary>
        public virtual void CopyFrom(StepData WorkData)
        {
            this.accesskeyid = WorkData.accesskeyid;
            this.secretaccesskey = WorkData.secretaccesskey;
            this.useOperationSuccess = WorkData.useOperationSuccess;
            this.operationSuccess = WorkData.operationSuccess;
            this.useOperationSuccessAmazonS3 = WorkData.useOperationSuccessAmazonS3;
            this.operationSuccessAmazonS3 = WorkData.operationSuccessAmazonS3;
        }
    }
}
