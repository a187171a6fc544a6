/*
 * Lists what a component exposes. Models and programs are built lazily from the exposed items in
 * this component's header, which comes from the main component's repository. Each list is cached
 * in its own field, so later calls return the same collection. Exposed items that are not
 * available become placeholders with dummy Isns. Other object types come from the matching
 * repository's collection. GetControlsModels filters the exposed models by model class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Project
{
	public class Component : ComponentBase
	{
		private readonly static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	
		public override bool IsComponent
		{
			get { return true; }
		}

        #region Exposed Items Collections
		/// <summary>
		/// Both caches are null until the first request for their type and are then reused.
		/// </summary>
		private DataElementCollection exposedModelsCollection;
		private DataElementCollection exposedProgramsCollection;

		public delegate void AddIfIsExposedModelDelegate(DataElementCollection dataElementCollection, ComponentObject compObject);

		/// <summary>
		/// The ref parameter lets this method fill the caller's cache field, and the header is
		/// scanned only while that field is still null.
		/// </summary>
		internal DataElementCollection GetExposedItemCollectionForMagicObject(MagicObjects magicObject, ref DataElementCollection dataElementCollection, CreateNewDelegate<IDataElement> createNew, AddIfIsExposedModelDelegate addIfIsExposedModelDelegate)
		{
			if (dataElementCollection == null)
			{
				dataElementCollection = new DataElementCollection(createNew, LogManager.GetLogger(this.GetType().Name), null);
				foreach (ComponentObject componentObject in ProjectManager.Instance.MainComponent.ComponentsRepository.GetComponentHeader(this.ComponentGlobalIsn).ExposedItemCollection)
				{
					// Only exposed items of the requested type reach the add delegate.
					if (componentObject.ItemType == magicObject)
						addIfIsExposedModelDelegate(dataElementCollection, componentObject);
				}
			}

			return dataElementCollection;
		}

		private void AddIfIsExposedModel(DataElementCollection dataElementCollection, ComponentObject compObject)
		{
			Model model = null;

			if (compObject.ItemNotAvailable)
			{
				model = new Model();
				// Post-decrement assigns the current dummy value and then lowers the shared
				// counter, so each placeholder gets a distinct Isn.
				model.Isn = ComplexIsn.DummyIsnForItemNotAvailable--;
				model.ComponentGlobalIsn = this.ComponentGlobalIsn;
			}
			else
			{
				model = ModelsRepository.GetByIsn(compObject.ObjectIsn);
			}
			dataElementCollection.Items.Add(model);
		}

		private void AddIfIsExposedProgram(DataElementCollection dataElementCollection, ComponentObject compObject)
		{
			if (compObject.ItemNotAvailable)
			{
				TaskHeader temp = new TaskHeader();
				temp.Isn = ComplexIsn.DummyIsnForItemNotAvailable--;
				// The placeholder program's TaskId is built from its dummy Isn and this
				// component's global Isn.
				temp.TaskId = new TaskId(temp.Isn, 0, this.ComponentGlobalIsn);
				dataElementCollection.Items.Add(temp);
			}
			else
			{
				// An available program whose ObjectIsn is 1 is not added.
				if (compObject.ObjectIsn != 1)
				{
					dataElementCollection.Items.Add(ProgramsRepository.GetByIsn(compObject.ObjectIsn));
				}
			}
		}

		internal DataElementCollection GetExposedItemsCollection(MagicObjects magicType)
		{
			CreateNewDelegate<IDataElement> newExposeModelItem;
			DataElementCollection dataElementCollection;
			switch (magicType)
			{
				case MagicObjects.Model:
					// The factory handed to the collection creates an empty element of the
					// matching type and ignores both arguments.
					newExposeModelItem = (dataElement_, parentKeyInfo_) => new Model();
					dataElementCollection = this.GetExposedItemCollectionForMagicObject(magicType, ref this.exposedModelsCollection, newExposeModelItem, AddIfIsExposedModel);
					break;
				case MagicObjects.Program:
					newExposeModelItem = (dataElement_, parentKeyInfo_) => new TaskHeader();
					dataElementCollection = GetExposedItemCollectionForMagicObject(magicType, ref this.exposedProgramsCollection, newExposeModelItem, AddIfIsExposedProgram);
					break;
				default:
					// Types other than Model and Program are not cached here; they come straight
					// from the repository's own collection.
					dataElementCollection = GetRepositoryByMagicObject(magicType, true).DataElementCollection;
					break;
			}
			return dataElementCollection;
		}

		public override List<Model> GetControlsModels()
		{
			List<Model> models = new List<Model>();

		    foreach (Model model in GetExposedItemsCollection(MagicObjects.Model).Items)
		    {
                // Only models whose class appears in modelClasses are returned, and each one kept
                // is logged.
                if (modelClasses.Contains(model.Class))
                {
                    log.DebugFormat("Got model: Isn {0}, public name {1}", model.Isn, model.PublicName);
                    models.Add(model);
                }
		    }

            return models;
		}

        public override List<Model> GetControlsModels(ModelClass modelClass)
        {
            List<Model> modelsWithSpecificModelClass = new List<Model>();
            // Placeholder models for unavailable items are Model instances too, so they are
            // included when their class matches.
            modelsWithSpecificModelClass = GetExposedItemsCollection(MagicObjects.Model).Items.Where(item => ((Model)item).Class == modelClass).Select(item => (Model)item).ToList();
            return modelsWithSpecificModelClass;
        }
		#endregion
	}
}
