/*
 * Declares BrowserFormItem, a type with no state or behavior; BrowserFormData uses it only as the
 * generic argument of its property-list container base.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms.BrowserForm;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Validation.CheckerResults;

namespace TorriMex.Studio.Program.Forms.BrowserForm
{
    public class BrowserFormItem
    {
        public BrowserFormItem()
        {
        }
    }
}
