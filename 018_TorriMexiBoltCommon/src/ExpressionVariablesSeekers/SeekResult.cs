namespace Torrimex.iBolt.Common.ExpressionVariablesSeekers
{
    #region Using Directives


    #endregion

    /// <summary>
    /// Either a variable reference (bp, flow, guid) or a mapper node path, never both; the other
    /// fields stay at their defaults.
    /// </summary>
    public class SeekResult
    {
        #region Public Properties

        /// <summary>
        /// Gets the step identifier.
        /// </summary>
        /// <value>
        /// The step identifier.
        /// </value>
        public int StepID { get; private set; }
        /// <summary>
        /// Gets the flow identifier.
        /// </summary>
        /// <value>
        /// The flow identifier.
        /// </value>
        public int FlowID { get; private set; }
        /// <summary>
        /// Gets the bp identifier.
        /// </summary>
        /// <value>
        /// The bp identifier.
        /// </value>
        public int BpID { get; private set; }
        /// <summary>
        /// Gets the variable GUID.
        /// </summary>
        /// <value>
        /// The variable GUID.
        /// </value>
        public string VariableGUID { get; private set; }
        /// <summary>
        /// Gets the node path.
        /// </summary>
        /// <value>
        /// The node path.
        /// </value>
        public string NodePath { get; private set; }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeekResult"/> class.
        /// </summary>
        /// <param name="bpID">The bp identifier.</param>
        /// <param name="flowID">The flow identifier.</param>
        /// <param name="variableGUID">The variable GUID.</param>
        public SeekResult(int bpID, int flowID, string variableGUID)
        {
            this.FlowID   = flowID;
            this.BpID     = bpID;
            this.VariableGUID = variableGUID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeekResult"/> class.
        /// </summary>
        /// <param name="nodePath">The node path.</param>
        public SeekResult(string nodePath)
        {
            this.NodePath = nodePath;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the specified bp identifier.
        /// </summary>
        /// <param name="bpID">The bp identifier.</param>
        /// <param name="flowID">The flow identifier.</param>
        /// <param name="stepID">The step identifier.</param>
        public void Update(int bpID, int flowID, int stepID)
        {
            // Ids already taken from the tag win; 0 means unknown and is filled from the caller.
            // For example, a result with bp 0 and flow 7 updated with (3, 9, 5) becomes bp 3, flow
            // 7, step 5.
            if (this.BpID == 0)
            {
                this.BpID = bpID; 
            }

            if (this.FlowID == 0)
            {
                this.FlowID = flowID; 
            }

            // The step is always overwritten.
            this.StepID = stepID; 
        }

        #endregion
    }
}
