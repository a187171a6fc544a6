/*
 * Console check of a requester library that runs a BATCH program with two arguments, then a
 * "byref" program whose seven arguments come back changed and are checked with Trace.Assert. Both
 * requests come from one factory held by the tester, and Dispose releases that factory from Main's
 * finally block.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using GartaNia.Requester.Programs;

namespace NorbeNorTester
{
	internal class MgReqTester : IDisposable
	{
		private readonly RequestsFactory _requestsFactory = RequestsFactory.GetInstance();

		private static void Main(string[] args)
		{
			MgReqTester requesterTester = null;
			// Only RequestException is caught and shown, so if the first test throws one, the
			// second never runs.
			try
			{
				requesterTester = new MgReqTester();
				requesterTester.TestSimpleBatch();
				requesterTester.TestByRef();
			}
			catch (RequestException ex)
			{
				Console.WriteLine(ex);
				MessageBox.Show(ex.Message);
			}
			finally
			{
				if (requesterTester != null)
				{
					requesterTester.Dispose();
				}
			}
		}

		/// <summary>
		/// Releases resources the object holds.
		/// </summary>
		public void Dispose()
		{
			_requestsFactory.Dispose();
		}

		private void TestSimpleBatch()
		{
			Console.WriteLine("Testing program 'BATCH' in application 'GSTest' :");
			SyncRequest sRequest = _requestsFactory.GetSyncMGRequest("GSTEST", "BATCH");
			sRequest.AddArgument(0);
			sRequest.AddArgument(true);
			sRequest.Execute();
			Console.WriteLine(sRequest.GetOutput());
			Console.WriteLine();
			sRequest.Dispose();
		}

		private void TestByRef()
		{
			Console.WriteLine("Testing program 'byref' in application 'GSTest' :");

			SyncRequest sRequest = _requestsFactory.GetSyncMGRequest("GSTEST", "byref");
			string sAlphaStr = "String1";
			// Bytes of the default encoding are decoded as UTF-8; for these ASCII characters the
			// text stays "UniString".
			string sUniStr = Encoding.UTF8.GetString(Encoding.Default.GetBytes("UniString"));
			long lArg = Convert.ToInt64(1234);
			double dArg = Convert.ToDouble(12.3);
			bool bArg = true;
			DateTime dArgDateTime = DateTime.Now;
			DateTime dArgDateTime2 = DateTime.Now;

			// The checks below read the results back by index 0 to 6, in this same order of
			// adding.
			sRequest.AddArgument(sAlphaStr, EArgType.ALPHA);
			sRequest.AddArgument(lArg);
			sRequest.AddArgument(sUniStr, EArgType.UNICODE);
			sRequest.AddArgument(dArg);
			sRequest.AddArgument(bArg);
			sRequest.AddArgument(dArgDateTime, EArgType.DATE);
			sRequest.AddArgument(dArgDateTime2, EArgType.TIME);

			// Execute
			sRequest.Execute();

			Console.WriteLine("Sent:\n-----" +
			"\nalpha\t: " + sAlphaStr + "" +
			"\nint  \t: " + lArg + "" +
			"\nunicode\t: " + sUniStr + "" +
			"\ndouble\t: " + dArg + "" +
			"\nbool\t: " + bArg + "" +
			"\ndate\t: " + dArgDateTime + "" +
			"\ntime\t: " + dArgDateTime2 + "");

			string sRetAlphaStr = (string)sRequest.GetReturnedArgument(0);
			// The cast unboxes, so it succeeds only if the result is a boxed int, not a long.
			int iRetLong = (int)sRequest.GetReturnedArgument(1);
			string sRetUniStr = (string)sRequest.GetReturnedArgument(2);
			double iRetDouble = (double)sRequest.GetReturnedArgument(3);
			bool bRet = (bool)sRequest.GetReturnedArgument(4);
			DateTime sRetDate = (DateTime)sRequest.GetReturnedArgument(5);
			DateTime sRetTime = (DateTime)sRequest.GetReturnedArgument(6);

			Console.WriteLine();
			Console.WriteLine("Returned:\n---------" +
				"\nalpha\t: " + sRetAlphaStr +
				"\nint  \t: " + iRetLong +
				"\nunicode\t: " + sRetUniStr +
				"\ndouble\t: " + iRetDouble +
				"\nbool\t: " + bRet +
				"\ndate\t: " + sRetDate + " " +
				"\ntime\t: " + sRetTime.ToLongTimeString()
				);

			// check...
			Trace.Assert(sRetAlphaStr.TrimEnd(null) == "alpha:" + sAlphaStr);
			// With lArg 1234 this expects 1235; a failed Trace.Assert is reported through trace
			// listeners rather than thrown.
			Trace.Assert(iRetLong == lArg + 1);
			// TrimEnd(null) drops trailing white space, so a padded result like "unicode:UniString
			// " still matches.
			Trace.Assert(sRetUniStr.TrimEnd(null) == "unicode:" + sUniStr);
			// This is an exact double comparison: 12.3 doubled must equal the returned value bit
			// for bit.
			Trace.Assert(iRetDouble == dArg * 2);
			Trace.Assert(bRet == !bArg);

			sRequest.Dispose();
			Console.WriteLine();
		}
	}
}
