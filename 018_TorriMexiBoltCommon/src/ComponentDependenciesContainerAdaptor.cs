/*
 * Connects a flow component to dependency seeking. Each method unpacks the component's settings
 * through GetComponentSettings, walks the expressions from GetDependencyExpressions, and passes
 * each expression's text to the supplied container. FindDependencies only reads the expressions.
 * ReplaceDepedneciesGUID writes the container's result back into each expression and repacks the
 * settings into the caller's dataObject. Any exception in either method is logged as a warning and
 * returned as DependenciesFailed instead of being thrown.
 */
namespace Torrimex.iBolt.Common
{
    public class ComponentDependenciesContainerAdaptor : Torrimex.iBolt.Common.Interfaces.IComponentDependenciesContainer
    {
        private readonly FlowComponentBase component;

        public ComponentDependenciesContainerAdaptor(Torrimex.iBolt.Common.FlowComponentBase component)
        {
            this.component = component;
        }

        public Torrimex.iBolt.Common.iBoltConfigRC FindDependencies(Torrimex.iBolt.Common.ExpressionDependenciesSeekers.IFindDependenciesContainer depedndciesContainer, Torrimex.iBolt.Common.ComponentConfigUtils componentUtils, object dataObject)
        {
            try
            {
                var settings = component.GetComponentSettings(componentUtils, dataObject);
                foreach (var expression in settings.GetDependencyExpressions())
                {
                    depedndciesContainer.FindDependencies(expression.ExpressionVal);
                }
                return Torrimex.iBolt.Common.iBoltConfigRC.OK;
            }
            catch (System.Exception ex)
            {
                Torrimex.iBolt.Common.Logger.iBLog.AddToLogger(Torrimex.iBolt.Common.Logger.LogLevels.Warning, "ComponentDependenciesContainerAdaptor, FindDependencies (Execpetion while seeking in the component settings) - Import process with warning.", ex);
                return Torrimex.iBolt.Common.iBoltConfigRC.DependenciesFailed;
            }
        }

        public Torrimex.iBolt.Common.iBoltConfigRC ReplaceDepedneciesGUID(Torrimex.iBolt.Common.ExpressionDependenciesSeekers.IReplaceDependenciesContainer depedndciesContainer, Torrimex.iBolt.Common.ComponentConfigUtils componentUtils, ref object dataObject)
        {
            try
            {
                var isDocument = dataObject is System.Xml.XmlDocument;
                var settings = component.GetComponentSettings(componentUtils, dataObject);
                foreach (var expression in settings.GetDependencyExpressions())
                {
                    var replaced = depedndciesContainer.ReplaceDepedneciesGUID(expression.ExpressionVal);
                    // Assigning back into the expression object changes the settings instance
                    // itself, which is what the repacking step below serializes.
                    expression.ExpressionVal = replaced;
                }

                if (isDocument)
                    dataObject = settings.ToDocument();
                else
                    dataObject = settings.ToBlob();

                return Torrimex.iBolt.Common.iBoltConfigRC.OK;
            }
            catch (System.Exception ex)
            {
                Torrimex.iBolt.Common.Logger.iBLog.AddToLogger(Torrimex.iBolt.Common.Logger.LogLevels.Warning, "ComponentDependenciesContainerAdaptor, ReplaceDepedneciesGUID (Execpetion while replacing references in the component settings) - Import process with warning.", ex);
                return Torrimex.iBolt.Common.iBoltConfigRC.DependenciesFailed;
            }
        }
    }
}
