/*
 * Leaf of the checker result tree that wraps one ValidationError; its Text is the error's
 * localized message, and a null Children list marks it as having no sub-nodes.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation;
using System.Collections.Generic;

namespace TorriMex.Studio.Validation.CheckerResults
{
	public class CheckerErrorNode : ICheckerResultNode
	{
		public ValidationError Error { get; private set; }

		public List<ICheckerResultNode> Children
		{
			get { return null; }
		}

		public string Text
		{
			get { return Error.ToString(); }
		}

		public CheckerErrorNode(ValidationError error)
		{
			Error = error;
		}
	}
}
