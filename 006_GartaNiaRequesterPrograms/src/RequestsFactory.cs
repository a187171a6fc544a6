using System;
using System.Net;


namespace GartaNia.Requester.Programs
{
	/// <summary>
	/// Hands out requests to the programs server, which listens on this machine at the port that the
	/// environment variable GARTANIA_REQUESTER_PORT gives.
	/// </summary>
	public class RequestsFactory : IDisposable
	{
		private const String PortVariable = "GARTANIA_REQUESTER_PORT";

		private static readonly Object instanceLock = new Object();
		private static RequestsFactory instance;

		private readonly IPEndPoint serverEndPoint;

		private RequestsFactory()
		{
			Int32 port;
			if ( !Int32.TryParse( Environment.GetEnvironmentVariable( PortVariable ), out port ) )
			{
				throw new RequestException( "The environment variable " + PortVariable + " does not give the server's port." );
			}
			serverEndPoint = new IPEndPoint( IPAddress.Loopback, port );
		}

		public static RequestsFactory GetInstance()
		{
			lock ( instanceLock )
			{
				if ( instance == null )
				{
					instance = new RequestsFactory();
				}
				return instance;
			}
		}

		/// <summary>
		/// Returns a request that runs the program of the application and waits for its end.
		/// </summary>
		public SyncRequest GetSyncMGRequest( String application, String program )
		{
			return new SyncRequest( serverEndPoint, application, program );
		}

		/// <summary>
		/// Releases the instance; the next GetInstance reads the setting again.
		/// </summary>
		public void Dispose()
		{
			lock ( instanceLock )
			{
				if ( instance == this )
				{
					instance = null;
				}
			}
		}
	}
}
