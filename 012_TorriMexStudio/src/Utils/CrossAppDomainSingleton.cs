using System;
using System.Runtime.InteropServices;

namespace TorriMex.Studio.Utils
{
	//Description: Since show studio client supports single instance only, singelton object should be shared 
	//by all appDomains. This class stores singelton objects by appDomain 
	//. In addition it provides means by which singelton can be shared across domains
	public class CrossAppDomainSingleton<T> : MarshalByRefObject where T : class,new()
	{
		private static T _instance = null;

		//Description: a way to find correct app domain
		private static AppDomain GetAppDomain(string friendlyName)
		{
			IntPtr enumHandle = IntPtr.Zero;
            mscoree.CorRuntimeHost host = (mscoree.CorRuntimeHost)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("CB2F6723-AB3A-11D2-9C40-00C04FA30A3E")));
			            
			try
			{
				host.EnumDomains(out enumHandle);
				Object domain = null;
				// NextDomain hands back null once every domain has been visited, which is the only
				// way out of this loop other than a match.
				while (true)
				{
					host.NextDomain(enumHandle, out domain);
					if (domain == null) break;
				    AppDomain CurrentDomain = (AppDomain)domain;
                    var cdomainName = CurrentDomain.FriendlyName;
				    // The match is exact and case-sensitive, and the first domain with that
				    // friendly name wins.
				    if (CurrentDomain.FriendlyName.Equals(friendlyName))
						return CurrentDomain;
				}
			}
			finally
			{
				// This also runs on the early return inside the loop, so the enumeration handle is
				// always closed and the COM host released.
				host.CloseEnum(enumHandle);
				Marshal.ReleaseComObject(host);
				host = null;
			}
			return null;
		}

        //Description: other app domain may call this api in which case we need to drill down 
        //to this app domain and get the required variable
		protected static T GetSharedInstance(string primaryAppDomainName)
		{
			// _instance is static per app domain, so each domain runs this lookup once and then
			// returns its cached reference. If the primary domain is not found, null is returned
			// and nothing is cached, so the next call searches again.
			if (_instance == null)
			{
				AppDomain primaryDomain = GetAppDomain(primaryAppDomainName);
				if (primaryDomain == null)
					return null;
				Type singeltonType = typeof(T);
				// Look for configuration instance in the new AppDomain.
				T configurationInstance = (T)primaryDomain.GetData(singeltonType.FullName);

				// The slot is keyed by the type's full name in the primary domain. The first
				// caller from any domain creates the instance there and stores it, so later
				// callers from other domains find that same object instead of making a new one.
				if (configurationInstance == null)
				{
					 // Create a Singleton service instance in the new AppDomain. 
					 configurationInstance = (T)primaryDomain.CreateInstanceAndUnwrap(singeltonType.Assembly.FullName,singeltonType.FullName);
					// Store in the new AppDomain in GlobalObjectStore.
					 primaryDomain.SetData(singeltonType.FullName, configurationInstance);
				}

				// Cached only after it was found or created, so a failed lookup is never
				// remembered.
				_instance = configurationInstance;
             }

            return _instance;
		}

        //Description: MarshalByRef object in distributes system indicate that 
        //object is good for remote access and returns a proxy to the object instead of serialized object
        //Since this is an infinite loop (Ways to escape the lifeTime service http://msdn.microsoft.com/en-us/library/ms973847.aspx)
        //methodology used here is to return null
		public override object InitializeLifetimeService()
		{
			// A null lifetime lease keeps the remote object alive until its domain unloads, so
			// proxies held by other domains do not expire when idle.
			return null;
		}
	}
}
