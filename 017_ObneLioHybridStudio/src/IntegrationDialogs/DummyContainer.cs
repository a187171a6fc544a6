/*
 * Gives code that needs a property-list container a way to reach a task when no property grid
 * exists. The task passed to the constructor is the only real content. Every other property
 * returns null, setting the filter does nothing, and both methods do nothing or return null.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Program;
using TorriMex.Studio.DataElement;

namespace ObneLio.HybridStudio.IntegrationDialogs
{
    public class DummyContainer : IPropertyListContainer
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards.
        /// </summary>
        private Task task;

        public DummyContainer(Task task)
        {
            this.task = task;
        }

        public GetPropertyGridFilter GetPropertyGridFilterString { get => null; set { } }
        public object Properties => null;
        public PropertiesViewModel PropertiesViewModel => null;
        public string PropertyListTitle => null;
        public MagicPropList PropList => null;

        public Task Task => task;

        public void ClearProperties(bool raiseOnPropertyChanged)
        {
        }

        public PropertyValidationId FindPropertyFactoryBoundValidationID(string propertyName)
        {
            return null;
        }
    }
}
