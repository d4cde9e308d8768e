// Stands in for Android's main (UI) thread message queue (the main Looper). Work posted here runs when the host
// drains the queue on the game thread between frames (Android.App.Activity.RunPendingUiActions).
using System;
using System.Collections.Concurrent;

namespace Android.OS
{
	static class MainThread
	{
		static readonly ConcurrentQueue<Action> s_queue = new ConcurrentQueue<Action>();

		public static void Post(Action action) => s_queue.Enqueue(action);

		// Runs the actions queued so far; actions they queue wait for the next round, as with a Looper.
		public static int RunPending()
		{
			int count = s_queue.Count;
			for (int i = 0; i < count && s_queue.TryDequeue(out Action action); i++)
				action();
			return count;
		}
	}
}
