/*
 * Strategy that finds the validation id for a selected grid row.
 */
using System.Windows.Controls;
using TorriMex.Studio.Validation;
namespace TorriMex.Studio.Navigation
{
	public interface IValidationIDLookupStrategy
	{
		IValidationId GetValidationID(DataGridRow selectedRow);
	}
}
