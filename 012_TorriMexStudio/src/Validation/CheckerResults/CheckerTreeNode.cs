/*
 * Branch of the checker result tree: it holds a fixed caption and a child list that starts empty
 * and is filled by callers through the Children property.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Validation;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorriMex.Studio.Validation.CheckerResults
{
	public class CheckerTreeNode : ICheckerResultNode
	{
		public List<ICheckerResultNode> Children { get; private set; }

		private string text;

		public CheckerTreeNode(string text)
		{
			this.text = text;
			Children = new List<ICheckerResultNode>();
		}

		public string Text
		{
			get { return text; }
		}
	}
}
