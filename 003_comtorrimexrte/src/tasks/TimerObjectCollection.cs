using System.Collections.Generic;

namespace com.torrimex.rte.tasks
{
	/// <summary>
	/// key used for TimerHdlToMgtimer.
	/// </summary>
	internal struct TimerObjectCollectionKey
	{
		/// <summary>
		/// The default struct equality compares both fields, so the same context id and handle
		/// always find the same entry.
		/// </summary>
		double _ctxId;
		int _timerHandle;
		internal TimerObjectCollectionKey(double ctxId, int timerHandle)
		{
			_ctxId = ctxId;
			_timerHandle = timerHandle;
		}
	}

	/// <summary>
	/// Every read or write of TimerHdlToMgtimer must hold TimerObjectCollectionLock.
	/// </summary>
	class TimerObjectCollection
	{
		//data structure used to map MgTimers in native (handle) contex to .net timer objects
		internal static Dictionary<TimerObjectCollectionKey, RTETimer> TimerHdlToMgtimer = new Dictionary<TimerObjectCollectionKey, RTETimer>();

		//lock used to protect the TimerHdlToMgtimer from concurrent access.
		internal static object TimerObjectCollectionLock = new object();
	}
}
