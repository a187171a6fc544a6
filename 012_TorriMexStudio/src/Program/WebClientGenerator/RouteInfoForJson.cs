/*
 * Describes one route reached by a call operation: the route path with parameters, the destination
 * subform as outlet, and the load-on-demand module name. It also carries a list of child routes.
 * Equality and hashing use only those three strings.
 */
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class RouteInfoForJson
    {
        private const int PRIME_NUMBER = 37;
        private const int SEED = 23;
        public string RouteName;
        public string ModuleName;
        public string OutletName;
        public System.Collections.Generic.List<RouteInfoForJson> children;
        public RouteInfoForJson(LogicCallOperation callOperation)
        {
            this.RouteName = callOperation.GetRoutePathWithParameters();
            this.OutletName = callOperation.CallModeObject.DestinationSubForm;
            this.ModuleName = callOperation.GetModuleNameForLoadOnDemandRelatedToCurrentTask();
        }

        /// <summary>
        /// Starts at 23 and, for each field, multiplies by 37 and adds the field's hash, wrapping
        /// on overflow in the default unchecked context. A null field throws
        /// NullReferenceException.
        /// </summary>
        public override int GetHashCode()
        {
            int rv = SEED;
            rv = PRIME_NUMBER * rv + this.RouteName.GetHashCode();
            rv = PRIME_NUMBER * rv + this.ModuleName.GetHashCode();
            rv = PRIME_NUMBER * rv + this.OutletName.GetHashCode();
            return rv;
        }

        /// <summary>
        /// Two routes are equal when their combined hash codes match; children plays no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is RouteInfoForJson))
            {
                return false;
            }
            return this.GetHashCode() == obj.GetHashCode();
        }
    }
}
