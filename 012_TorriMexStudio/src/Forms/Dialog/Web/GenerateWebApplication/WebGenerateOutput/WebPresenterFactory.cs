/*
 * Returns a WebGenerateOutputPresenter when IWebGenerationStatusScreen is requested, unboxing data
 * to WebGenerateOutputPresenterData, so null data throws. Any other type throws
 * NotImplementedException.
 */
using System;

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication.WebGenerateOutput
{
    internal class WebPresenterFactory
    {
        public static T CreatePresenterInstance<T>(object data = null)
        {
            if (typeof(T) == typeof(IWebGenerationStatusScreen))
            {
                return (T)(object)new WebGenerateOutputPresenter((WebGenerateOutputPresenterData)data);
            }
            throw new NotImplementedException($"Creation of {typeof(T)} interface is not supported yet.");
        }
    }
}
