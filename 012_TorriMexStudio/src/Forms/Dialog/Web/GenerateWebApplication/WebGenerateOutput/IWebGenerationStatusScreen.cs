/*
 * Status window for web generation that receives output text, phase state updates, exceptions and
 * completion calls; the phase argument is nullable, so output or an exception can be reported with
 * no current phase.
 */
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication.WebGenerateOutput
{
    interface IWebGenerationStatusScreen
    {
        void ShowWindow();
        void OnProcessComplete();
        void HandleException(WebCommonUtil.GenerationPhase? currentGenerationPhase);
        void SetOutput(string text, WebCommonUtil.GenerationPhase? generationPhase);
        void OnSuccessfulGeneration();
        void StatusUpdate(WebCommonUtil.GenerationPhase? generationPhase, WebCommonUtil.GenerationPhaseState generationPhaseState);
    }
}
