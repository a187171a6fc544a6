namespace TorriMex.Integration.Sdk.Step
{
    /// <summary>
    /// A runtime step: the integration runtime finds it through MEF and calls invoke with the
    /// step's parameters.
    /// </summary>
    public interface IStep
    {
        void invoke(StepGeneralParams StepParams);
    }
}
