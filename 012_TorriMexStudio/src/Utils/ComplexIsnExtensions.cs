using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Tables;


namespace TorriMex.Studio.Utils
{
    public static class ComplexIsnExtensions
    {
        /// <summary>
        /// This extension returns the result of the IsXmlSource from DataSourceDefintion
        /// </summary>
        /// <param name="complexIsn"></param>
        /// <returns></returns>
        public static bool IsXmlSource(this ComplexIsn complexIsn)
        {
            // Returns false when no data source with this Isn exists.
            bool isXmlSource = false;
            // Looks only in the main component's data repository and uses the Isn alone, ignoring
            // the key's component and parent.
            var dataSourceDefinition = ProjectManager.Instance.MainComponent.DataRepository.GetByIsn(complexIsn.Isn);
            if(dataSourceDefinition != null)
            {
                isXmlSource = dataSourceDefinition.IsXmlSource;
            }

            return isXmlSource;
        }

        /// <summary>
        /// This extension returns the result of the IsIsamSource from DataSourceDefintion
        /// </summary>
        /// <param name="complexIsn"></param>
        /// <returns></returns>
        public static bool IsIsamSource(this ComplexIsn complexIsn)
        {
            bool isIsamSource = false;
            // Uses the same lookup rule as IsXmlSource.
            var dataSourceDefinition = ProjectManager.Instance.MainComponent.DataRepository.GetByIsn(complexIsn.Isn);
            if (dataSourceDefinition != null)
            {
                isIsamSource = dataSourceDefinition.IsIsamSource;
            }

            return isIsamSource;
        }
    }
}
