using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;


namespace GartaNia.Requester.Programs
{
	/// <summary>
	/// Runs one program of an application on the programs server and waits for its end. Each argument
	/// travels as an Argument, its fields written in layout order (the pointer fields stay behind);
	/// the server answers with the program's output and the arguments as the program left them.
	/// </summary>
	public class SyncRequest : IDisposable
	{
		private readonly IPEndPoint serverEndPoint;
		private readonly String application;
		private readonly String program;
		private readonly List<Argument> arguments = new List<Argument>();
		private List<Argument> returnedArguments;
		private String output;

		internal SyncRequest( IPEndPoint serverEndPoint, String application, String program )
		{
			this.serverEndPoint = serverEndPoint;
			this.application = application;
			this.program = program;
		}

		#region Arguments

		public void AddArgument( Int32 value )
		{
			arguments.Add( new Argument { valueType = EArgType.tInt32, int32Value = value } );
		}

		public void AddArgument( Int64 value )
		{
			arguments.Add( new Argument { valueType = EArgType.tInt64, int64Value = value } );
		}

		public void AddArgument( double value )
		{
			arguments.Add( new Argument { valueType = EArgType.tDouble, doubleValue = value } );
		}

		public void AddArgument( bool value )
		{
			arguments.Add( new Argument { valueType = EArgType.tBoolean, booleanValue = value ? 1 : 0 } );
		}

		/// <param name="type">ALPHA or UNICODE</param>
		public void AddArgument( String value, EArgType type )
		{
			Argument argument = new Argument { valueType = type, nLength = value.Length };
			switch ( type )
			{
				case EArgType.tAlpha:
					argument.alphaValue = value;
					break;
				case EArgType.tUnicode:
					argument.unicodeValue = value;
					break;
				default:
					throw new ArgumentOutOfRangeException( "type" );
			}
			arguments.Add( argument );
		}

		/// <param name="type">DATE (the day is sent) or TIME (the seconds since midnight are sent)</param>
		public void AddArgument( DateTime value, EArgType type )
		{
			Argument argument = new Argument { valueType = type };
			switch ( type )
			{
				case EArgType.tDate:
					argument.dateValue = value.Date.Ticks / TimeSpan.TicksPerDay;
					break;
				case EArgType.tTime:
					argument.timeValue = (Int32)( value.TimeOfDay.Ticks / TimeSpan.TicksPerSecond );
					break;
				default:
					throw new ArgumentOutOfRangeException( "type" );
			}
			arguments.Add( argument );
		}

		#endregion

		/// <summary>
		/// Runs the program with the arguments added so far.
		/// </summary>
		/// <exception cref="RequestException">the server can't be reached or can't run the program</exception>
		public void Execute()
		{
			try
			{
				using ( TcpClient client = new TcpClient() )
				{
					client.Connect( serverEndPoint );
					NetworkStream stream = client.GetStream();
					BinaryWriter writer = new BinaryWriter( stream, Encoding.UTF8 );
					writer.Write( application );
					writer.Write( program );
					writer.Write( arguments.Count );
					foreach ( Argument argument in arguments )
					{
						WriteArgument( writer, argument );
					}
					writer.Flush();

					BinaryReader reader = new BinaryReader( stream, Encoding.UTF8 );
					if ( !reader.ReadBoolean() )
					{
						throw new RequestException( reader.ReadString() );
					}
					output = reader.ReadString();
					Int32 count = reader.ReadInt32();
					returnedArguments = new List<Argument>( count );
					for ( Int32 i = 0; i < count; i++ )
					{
						returnedArguments.Add( ReadArgument( reader ) );
					}
				}
			}
			catch ( SocketException ex )
			{
				throw new RequestException( "The programs server at " + serverEndPoint + " can't be reached: " + ex.Message, ex );
			}
			catch ( IOException ex )
			{
				throw new RequestException( "The programs server at " + serverEndPoint + " broke off the request: " + ex.Message, ex );
			}
		}

		/// <summary>
		/// The program's output, after Execute.
		/// </summary>
		public String GetOutput()
		{
			return output;
		}

		/// <summary>
		/// The value of the argument at the index as the program left it, boxed in the type that the
		/// server gives it, after Execute.
		/// </summary>
		public Object GetReturnedArgument( Int32 index )
		{
			Argument argument = returnedArguments[ index ];
			switch ( argument.valueType )
			{
				case EArgType.tAlpha:
					return argument.alphaValue;
				case EArgType.tUnicode:
					return argument.unicodeValue;
				case EArgType.tInt64:
					return argument.int64Value;
				case EArgType.tInt32:
					return argument.int32Value;
				case EArgType.tDouble:
					return argument.doubleValue;
				case EArgType.tBoolean:
					return argument.booleanValue != 0;
				case EArgType.tDate:
					return new DateTime( argument.dateValue * TimeSpan.TicksPerDay );
				case EArgType.tTime:
					return new DateTime( argument.timeValue * TimeSpan.TicksPerSecond );
				default:
					return null;
			}
		}

		public void Dispose()
		{
			arguments.Clear();
			returnedArguments = null;
			output = null;
		}

		private static void WriteArgument( BinaryWriter writer, Argument argument )
		{
			writer.Write( argument.nLength );
			writer.Write( (Int32)argument.valueType );
			writer.Write( argument.alphaValue ?? String.Empty );
			writer.Write( argument.unicodeValue ?? String.Empty );
			writer.Write( argument.int64Value );
			writer.Write( argument.int32Value );
			writer.Write( argument.doubleValue );
			writer.Write( argument.booleanValue );
			writer.Write( argument.dateValue );
			writer.Write( argument.timeValue );
		}

		private static Argument ReadArgument( BinaryReader reader )
		{
			return new Argument
			{
				nLength = reader.ReadInt32(),
				valueType = (EArgType)reader.ReadInt32(),
				alphaValue = reader.ReadString(),
				unicodeValue = reader.ReadString(),
				int64Value = reader.ReadInt64(),
				int32Value = reader.ReadInt32(),
				doubleValue = reader.ReadDouble(),
				booleanValue = reader.ReadInt32(),
				dateValue = reader.ReadInt64(),
				timeValue = reader.ReadInt32()
			};
		}
	}
}
