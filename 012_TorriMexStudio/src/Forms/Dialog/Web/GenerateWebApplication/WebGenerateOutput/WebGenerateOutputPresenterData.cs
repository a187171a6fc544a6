/*
 * Carries four generation flags to the output presenter as one value. The properties are get-only
 * and are fixed by the constructor.
 */
namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication.WebGenerateOutput
{
    public struct WebGenerateOutputPresenterData
    {
        public bool IsCreateRouteMap { get; }

        public bool IsCopyImages { get; }

        public bool IsGenerateComponent { get; }

        public bool IsGenerateModule { get; }

        public WebGenerateOutputPresenterData(bool isCreateRouteMap, bool isCopyImages, bool isGenerateComponent,
            bool isGenerateModule)
        {
            IsCreateRouteMap = isCreateRouteMap;
            IsCopyImages = isCopyImages;
            IsGenerateComponent = isGenerateComponent;
            IsGenerateModule = isGenerateModule;
        }
    }
}
