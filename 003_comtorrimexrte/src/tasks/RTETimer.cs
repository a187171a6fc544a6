using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.tasks;

namespace com.torrimex.rte.tasks
{
	class RTETimer : MgTimer
	{
		internal int TimerHandle { get; private set; }
		internal long ContextID { get; private set; }

		/// <summary>
		/// The base timer is built before the lock is taken. Add throws ArgumentException if the
		/// context id and handle pair is already registered, so StopTimer must remove the old entry
		/// before a handle is reused.
		/// </summary>
		internal RTETimer(long contextID, int timerHandle, int milliseconds)
			: base(milliseconds)
		{
			lock (TimerObjectCollection.TimerObjectCollectionLock)
			{
				//adding the timer into the collection based on ContextID and TimerHandle as the key and hold the forward reference in rtetimer.
				TimerObjectCollectionKey timerKey = new TimerObjectCollectionKey(contextID, timerHandle);
				ContextID = contextID;
				TimerHandle = timerHandle;
				TimerObjectCollection.TimerHdlToMgtimer.Add(timerKey, this);
			}
		}

		/// <summary>
		/// Stop the timer using the context id and timer handle and remove the entry from the timer collection that is being kept 
		/// as the timer in native can be used for different handle appx 32000 times and quick ref in tasks manager is required.
		/// </summary>
		/// <param name="contextID"></param>
		/// <param name="timerHandle"></param>
		internal static void StopTimer(long contextID, int timerHandle)
		{
			lock (TimerObjectCollection.TimerObjectCollectionLock)
			{
				TimerObjectCollectionKey timerKey = new TimerObjectCollectionKey(contextID, timerHandle);
				RTETimer timerGuiObj;
				// If no timer is registered for the key, timerGuiObj stays null and the call does
				// nothing.
				TimerObjectCollection.TimerHdlToMgtimer.TryGetValue(timerKey, out timerGuiObj);
				//For toolbar timers, rhere are two clock usages, on timer TimerOff/STOP_TIMER mismatch which causes an exception to be thrown.
				if (timerGuiObj != null)
				{
					// The stop is queued and flushed first, and the entry is removed afterwards,
					// all while the lock is still held.
					Commands.addAsync(CommandType.STOP_TIMER, timerGuiObj);
					Commands.beginInvoke();
					TimerObjectCollection.TimerHdlToMgtimer.Remove(timerKey);
				}
			}
		}
	}
}
