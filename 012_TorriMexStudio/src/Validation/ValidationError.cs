/*
 * One validation failure: a message code, optional format arguments and the navigation path to the
 * failing item. ToString looks up the localized text for the code and fills it in with Params only
 * when Params is not null.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation
{
	public class ValidationError
	{
		public StudioDllWrapper.MESSAGE_CODE ErrorCode { get; set; }
		public Object[] Params { get; set; }
		public List<NavigationHintBase> NavigationHints { get; set; }

		public ValidationError(StudioDllWrapper.MESSAGE_CODE errorCode, params object[] parameters)
		{
			ErrorCode = errorCode;
			Params = parameters;
		}

		public override string ToString()
		{
			var result = Localization.GetLocalizedDescription(ErrorCode);
			if (Params != null)
			{
				result = string.Format(result, Params);
			}
			return result;
		}
	}

}
