/*
 * Builds a new chain on each call: a HeaderFilter wrapping the criteria filter, which passes on to
 * a name-and-ID filter that ends the chain.
 */
using System;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Forms.Dialog.Filters;

namespace TorriMex.Studio.Program.Variables
{
    public class VariableFilterFactory : IFilterFactory
    {
        private Predicate<Object> applicablePredicate;

        public VariableFilterFactory(Predicate<Object> applicablePredicate)
        {
            this.applicablePredicate = applicablePredicate;
        }

        public FilterBase CreateFilter()
        {
            return new HeaderFilter(new VariableCriteriaFilter(applicablePredicate, new VariableNameAndIDFilter(null)));
        }
    }
}
