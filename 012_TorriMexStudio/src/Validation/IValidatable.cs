/*
 * Contract for objects that validate a value at a path, expose their rule set and type converters,
 * and run a checker. ExecuteChecker receives the result node to work under and a list of
 * navigation hints.
 */
using System.ComponentModel;
using System.Collections.Generic;
using TorriMex.Studio.Validation.CheckerResults;

namespace TorriMex.Studio.Validation
{
    public interface IValidatable
    {
        ValidationResult Validate(string path, object value, bool isForPicklist);
        
        ValidationRulesSet ValidationRulesSet { get; }

        TypeConverter GetTypeConverter(IValidationId validationId);

		void ExecuteChecker(ICheckerResultNode currentResultsNode, List<Navigation.NavigationHintBase> navigationHints);
	} 
}
