/*
 * Base for a chain of presentation contexts, each with a group, a context item and a service
 * lookup. A context built through the protected constructor with a null parent gets a
 * DefaultContext as parent. That DefaultContext has a null item, returns default for every
 * service, and ends the chain.
 */
namespace Torrimex.iBolt.Common.Presentation
{
	public abstract class PresentationContext
	{
		public string PresentationGroup { get; private set; }
		protected PresentationContext ParentContext { get; private set; }
		public abstract object ContextItem { get; }

		protected PresentationContext(string presentationGroup, PresentationContext parentContext)
		{
			this.PresentationGroup = presentationGroup;
			this.ParentContext = parentContext == null ? new DefaultContext() : parentContext;
		}

		/// <summary>
		/// Private, so only the nested DefaultContext can be created without a parent.
		/// </summary>
		PresentationContext() { }

		public abstract TService GetService<TService>();

		sealed class DefaultContext : PresentationContext
		{
			public override object ContextItem
			{
				get { return null; }
			}

			public override TService GetService<TService>()
			{
				return default(TService);
			}

		}

	}

}
