/*
 * A tree of checker results, where each node holds its text and a list of child nodes.
 */
using System.Collections.Generic;
using System.Windows;

namespace TorriMex.Studio.Validation.CheckerResults
{
    public interface ICheckerResultNode
    {
        List<ICheckerResultNode> Children { get; }
		string Text { get;}
	   
    }
}
