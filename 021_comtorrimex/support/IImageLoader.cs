using System;

namespace com.torrimex.support
{
    /// <summary>
    /// What the program that shows images hands the image helpers: its resources by name, and a
    /// place to report an image that could not be loaded.
    /// </summary>
    public interface IImageLoader
    {
        object GetResourceObject(string resourceName);

        void HandleException(string urlString, Exception e);
    }
}
