using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.ExpressionDependenciesSeekers
{
 
    /// <summary>
    /// holds the needed references extracted from the pattern we defined in the DependenciesSeekers ctor
    /// together with a method that checks the validation of the result and if it has a parent GUID or not
    /// </summary>
    public class DependendiesSeekerResult
    {
        #region Public Properties

        public RepositoryType RepositoryType { get; private set; }
        public int BPId { get; private set; }
        public int FlowId { get; private set; }
        public string GUID { get; private set; }
        public int StepId { get; private set; }
        public bool IsTrigger { get; private set;}

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DependendiesSeekerResult"/> class.
        /// </summary>
        /// <param name="RepositoryType">Type of the repository.</param>
        /// <param name="GUID">The GUID.</param>
        public DependendiesSeekerResult(RepositoryType RepositoryType, string GUID)
        {
            this.RepositoryType = RepositoryType;
            this.GUID = GUID;
            // The validity result is discarded, so invalid results are still built.
            IsResultValid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DependendiesSeekerResult"/> class.
        /// </summary>
        /// <param name="RepositoryType">Type of the repository.</param>
        /// <param name="GUID">The GUID.</param>
        /// <param name="bpId">The bp id.</param>
        public DependendiesSeekerResult(RepositoryType RepositoryType, string GUID, int bpId)
        {
            this.RepositoryType = RepositoryType;
            this.GUID = GUID;
            BPId = bpId;
            IsResultValid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DependendiesSeekerResult"/> class.
        /// </summary>
        /// <param name="RepositoryType">Type of the repository.</param>
        /// <param name="GUID">The GUID.</param>
        /// <param name="bpId">The bp id.</param>
        /// <param name="flowId">The flow id.</param>
        public DependendiesSeekerResult(RepositoryType RepositoryType, string GUID, int bpId, int flowId)
        {
            this.RepositoryType = RepositoryType;
            this.GUID = GUID;
            this.BPId = bpId;
            this.FlowId = flowId;
            IsResultValid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DependendiesSeekerResult"/> class.
        /// This ctor is only for step
        /// </summary>
        /// <param name="bpId">The bp id.</param>
        /// <param name="flowId">The flow id.</param>
        /// <param name="stepId">The step id.</param>
        /// <param name="isTrigger">True if the will invoke other flows by pressing bottuns.</param>
        public DependendiesSeekerResult(int bpId, int flowId, int stepId, bool isTrigger)
        {
            // Step results carry no kind and an empty guid; IsResultValid treats them as valid
            // only when the step, bp and flow are all positive.
            RepositoryType = RepositoryType.None;
            GUID = string.Empty;
            BPId = bpId;
            FlowId = flowId;
            StepId = stepId;
            IsTrigger = isTrigger;
            IsResultValid();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether this instance is result valid.
        /// </summary>
        /// <returns></returns>
        public bool IsResultValid()
        {
            // if stepId is not defined in this dependency
            if (StepId == 0)
            {
                // repository, guid, bpid and flowid must be valid
                if ((RepositoryType == RepositoryType.None || 
                     string.IsNullOrEmpty(GUID) ||
                     BPId < 0 || 
                     FlowId < 0))
                {
                    return false;
                }
            }

            // if step is defined => repository, guid and bpid become irrelevant
            if (StepId < 0 ||
                (StepId > 0 && (RepositoryType != RepositoryType.None || BPId <= 0 || FlowId <= 0)))
            {
                return false;
            }
            
            return true;
        }

        #endregion
    }
}
