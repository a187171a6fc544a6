using System;


namespace GartaNia.Requester.Programs
{
	/// <summary>
	/// Thrown when a request can't reach the programs server or the server can't run the program.
	/// </summary>
	public class RequestException : Exception
	{
		public RequestException( String message )
			: base( message )
		{
		}

		public RequestException( String message, Exception innerException )
			: base( message, innerException )
		{
		}
	}
}
