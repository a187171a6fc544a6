/*
 * Lets a class name a provider that replaces it with a different model object when presented in a
 * given group. Each attribute creates its provider at construction through TypedInstanceFactory.
 * GetPresentationModel takes the first attribute that applies to the group and asks its provider
 * for the model; otherwise it returns the object itself.
 */
using System;
using System.Linq;


namespace Torrimex.iBolt.Common.Presentation
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true, Inherited=false)]
	public class PresentationModelProviderAttribute : PresentationAttributeBase
	{
		readonly IPresentationModelProvider modelProvider;

		public IPresentationModelProvider ModelProvider { get { return modelProvider; } }

		public PresentationModelProviderAttribute(string presentationGroup, Type presentationViewProviderType) : base(presentationGroup)
		{
			var factory = new TypedInstanceFactory<IPresentationModelProvider>();
			// A failed creation leaves the provider null instead of throwing. If such an attribute
			// is the first match for a group, GetPresentationModel returns the object unchanged
			// without trying further attributes.
			factory.TryCreateInstance(presentationViewProviderType, out modelProvider);
		}

		public static object GetPresentationModel(string presentationGroup, object presentedObject, PresentationContext context)
		{
			if (presentedObject == null)
				return null;

			// Because the usage sets Inherited=false, the inherit flag here does not bring in
			// base-class attributes.
			var modelProviders = presentedObject.GetType().GetCustomAttributes(typeof(PresentationModelProviderAttribute), true);

			if (modelProviders.Any())
			{
				PresentationModelProviderAttribute modelProvider = (PresentationModelProviderAttribute)modelProviders.FirstOrDefault(a => ((PresentationModelProviderAttribute)a).AppliesToGroup(presentationGroup));
				if ((modelProvider != null) && (modelProvider.ModelProvider != null))
				{
					return modelProvider.ModelProvider.GetPresentationModel(presentedObject, context);
				}
			}

			return presentedObject;
		}
	}

	class TypedInstanceFactory<TInterface> where TInterface : class
	{
		/// <summary>
		/// Returns false with a null instance when the type does not implement TInterface, is null,
		/// or its construction throws.
		/// </summary>
		public bool TryCreateInstance(Type type, out TInterface instance)
		{
			try
			{
				if (typeof(TInterface).IsAssignableFrom(type))
				{
					instance = (TInterface)Activator.CreateInstance(type);
					return true;
				}
			}
			catch { }
			instance = null;
			return false;
		}

	}
}
