// Stand-in for the programs server (the host that runs the applications' programs), which can't be
// had here. It listens on 127.0.0.1 at the port that GARTANIA_REQUESTER_PORT gives (the setting that
// the requester reads), reads requests in the requester's format and runs the two programs of
// application GSTEST that 013's tester calls:
//   BATCH  answers a text made of its arguments and leaves them as they are;
//   BYREF  changes each argument: alpha and unicode get the prefixes "alpha:" and "unicode:",
//          numbers grow by one, doubles double, booleans flip, dates move a day on, times an hour.
// Names match without regard to case; numbers come back as Int32 when they fit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GartaNia.Requester.Programs;

namespace RequesterServer
{
	public class ProgramsServer
	{
		private readonly TcpListener listener;
		private readonly Dictionary<String, Dictionary<String, Func<List<ProgramArgument>, String>>> applications;

		public ProgramsServer( Int32 port )
		{
			listener = new TcpListener( IPAddress.Loopback, port );
			var gstest = new Dictionary<String, Func<List<ProgramArgument>, String>>( StringComparer.OrdinalIgnoreCase );
			gstest[ "BATCH" ] = Batch;
			gstest[ "BYREF" ] = ByRef;
			applications = new Dictionary<String, Dictionary<String, Func<List<ProgramArgument>, String>>>( StringComparer.OrdinalIgnoreCase );
			applications[ "GSTEST" ] = gstest;
		}

		/// <summary>
		/// The port listened at (the one chosen when 0 was given), after Start.
		/// </summary>
		public Int32 Port
		{
			get { return ( (IPEndPoint)listener.LocalEndpoint ).Port; }
		}

		private static void Main()
		{
			var server = new ProgramsServer( Int32.Parse( Environment.GetEnvironmentVariable( "GARTANIA_REQUESTER_PORT" ) ) );
			server.listener.Start();
			Console.WriteLine( "Programs server stand-in listening on 127.0.0.1:" + server.Port );
			server.Serve();
		}

		/// <summary>
		/// Starts listening and serves requests on a background thread.
		/// </summary>
		public void Start()
		{
			listener.Start();
			new Thread( Serve ) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Stop();
		}

		private void Serve()
		{
			while ( true )
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch ( Exception )
				{
					return; // stopped
				}
				using ( client )
				{
					try
					{
						Answer( client.GetStream() );
					}
					catch ( IOException ex )
					{
						Console.Error.WriteLine( "Request broken off: " + ex.Message );
					}
				}
			}
		}

		private void Answer( Stream stream )
		{
			var reader = new BinaryReader( stream, Encoding.UTF8 );
			var writer = new BinaryWriter( stream, Encoding.UTF8 );
			String application = reader.ReadString();
			String program = reader.ReadString();
			var arguments = new List<ProgramArgument>();
			for ( Int32 count = reader.ReadInt32(); count > 0; count-- )
			{
				arguments.Add( ProgramArgument.Read( reader ) );
			}

			Dictionary<String, Func<List<ProgramArgument>, String>> programs;
			Func<List<ProgramArgument>, String> run;
			if ( !applications.TryGetValue( application, out programs ) || !programs.TryGetValue( program, out run ) )
			{
				writer.Write( false );
				writer.Write( "Program '" + program + "' of application '" + application + "' is not found." );
			}
			else
			{
				String output = run( arguments );
				writer.Write( true );
				writer.Write( output );
				writer.Write( arguments.Count );
				foreach ( ProgramArgument argument in arguments )
				{
					argument.Write( writer );
				}
			}
			writer.Flush();
		}

		private static String Batch( List<ProgramArgument> arguments )
		{
			return "BATCH ran with " + arguments.Count + " argument(s): " + String.Join( ", ", arguments.Select( a => a.Text() ) );
		}

		private static String ByRef( List<ProgramArgument> arguments )
		{
			foreach ( ProgramArgument argument in arguments )
			{
				switch ( argument.ValueType )
				{
					case EArgType.tAlpha:
						argument.AlphaValue = "alpha:" + argument.AlphaValue;
						argument.Length = argument.AlphaValue.Length;
						break;
					case EArgType.tUnicode:
						argument.UnicodeValue = "unicode:" + argument.UnicodeValue;
						argument.Length = argument.UnicodeValue.Length;
						break;
					case EArgType.tInt32:
						argument.SetNumber( argument.Int32Value + 1L );
						break;
					case EArgType.tInt64:
						argument.SetNumber( argument.Int64Value + 1 );
						break;
					case EArgType.tDouble:
						argument.DoubleValue *= 2;
						break;
					case EArgType.tBoolean:
						argument.BooleanValue = argument.BooleanValue != 0 ? 0 : 1;
						break;
					case EArgType.tDate:
						argument.DateValue += 1;
						break;
					case EArgType.tTime:
						argument.TimeValue = ( argument.TimeValue + 3600 ) % 86400;
						break;
				}
			}
			return "BYREF changed " + arguments.Count + " argument(s)";
		}
	}

	/// <summary>
	/// One argument as it travels: the requester's Argument fields in their order, pointers left out.
	/// </summary>
	public class ProgramArgument
	{
		public Int32 Length;
		public EArgType ValueType;
		public String AlphaValue;
		public String UnicodeValue;
		public Int64 Int64Value;
		public Int32 Int32Value;
		public Double DoubleValue;
		public Int32 BooleanValue;
		public Int64 DateValue;
		public Int32 TimeValue;

		public static ProgramArgument Read( BinaryReader reader )
		{
			return new ProgramArgument
			{
				Length = reader.ReadInt32(),
				ValueType = (EArgType)reader.ReadInt32(),
				AlphaValue = reader.ReadString(),
				UnicodeValue = reader.ReadString(),
				Int64Value = reader.ReadInt64(),
				Int32Value = reader.ReadInt32(),
				DoubleValue = reader.ReadDouble(),
				BooleanValue = reader.ReadInt32(),
				DateValue = reader.ReadInt64(),
				TimeValue = reader.ReadInt32()
			};
		}

		public void Write( BinaryWriter writer )
		{
			writer.Write( Length );
			writer.Write( (Int32)ValueType );
			writer.Write( AlphaValue );
			writer.Write( UnicodeValue );
			writer.Write( Int64Value );
			writer.Write( Int32Value );
			writer.Write( DoubleValue );
			writer.Write( BooleanValue );
			writer.Write( DateValue );
			writer.Write( TimeValue );
		}

		/// <summary>
		/// Numbers are one type in the programs; they go back as Int32 when they fit.
		/// </summary>
		public void SetNumber( Int64 value )
		{
			if ( value >= Int32.MinValue && value <= Int32.MaxValue )
			{
				ValueType = EArgType.tInt32;
				Int32Value = (Int32)value;
			}
			else
			{
				ValueType = EArgType.tInt64;
				Int64Value = value;
			}
		}

		public String Text()
		{
			switch ( ValueType )
			{
				case EArgType.tAlpha: return AlphaValue;
				case EArgType.tUnicode: return UnicodeValue;
				case EArgType.tInt64: return Int64Value.ToString();
				case EArgType.tInt32: return Int32Value.ToString();
				case EArgType.tDouble: return DoubleValue.ToString( System.Globalization.CultureInfo.InvariantCulture );
				case EArgType.tBoolean: return BooleanValue != 0 ? "True" : "False";
				case EArgType.tDate: return new DateTime( DateValue * TimeSpan.TicksPerDay ).ToString( "yyyy-MM-dd" );
				case EArgType.tTime: return TimeSpan.FromSeconds( TimeValue ).ToString();
				default: return ValueType.ToString();
			}
		}
	}
}
