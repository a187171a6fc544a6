/*
 * Object exposing its properties as a plain Object.
 */
using System;
namespace TorriMex.Studio.Forms
{
	public interface ISelectableObject
	{
		Object Properties { get; }
	}
}
