/*
 * Runs queued notifications one at a time, driven by a per-frame call to ProcessNotifications.
 * AddNotification appends to the queue, but drops a notification whose exact type is already
 * queued when that notification disallows multiple instances. When processing is enabled and
 * nothing is running, ProcessNotifications waits out any pending delay and then executes the head
 * without removing it. The head stays queued until OnNotificationFinished dequeues it, clears the
 * running flag and starts a two-second gap, so no further notification runs before that call.
 */
using System.Collections.Generic;

namespace VellaVo
{
	static class NotificationManager
	{
		#region Constants
		
		const float DELAY_BETWEEN_NOTIFICATIONS	= 2.0f;
		
		#endregion Constants
		
		#region Member Variables
		
		static Queue<INotification>	s_clNotificationsQueue;
		static bool					s_bProcessNotifications;
		static bool					s_bNotificationInProgress;		// an already started notification (for this frame) has not finished jet
		/// <summary>
		/// Seconds left to wait before the next execution, counted down by elapsed frame time.
		/// </summary>
		static float				s_fOneTimeProcessingDelay;
		
		#endregion Member Variables
		
		
		
		#region Static Constructors
		
		static NotificationManager()
		{
			s_clNotificationsQueue = new Queue<INotification>();
			s_bProcessNotifications = false;
			s_bNotificationInProgress = false;
			s_fOneTimeProcessingDelay = 0.0f;
		}
		
		#endregion Static Constructors
		
		
		
		#region Interface
		
		public static void EnableNotificationProcessing( float fOneTimeDelay = 0.0f )
		{
			s_bProcessNotifications = true;
			// Replaces any pending delay, including the gap set after a finished notification.
			s_fOneTimeProcessingDelay = fOneTimeDelay;
		}
		
		public static void DisableNotificationProcessing()
		{
			s_bProcessNotifications = false;
		}
		
		public static void ProcessNotifications( float fElapsed )
		{
			if( !s_bProcessNotifications || s_bNotificationInProgress ) return;
			
			if( s_fOneTimeProcessingDelay > 0.0f )
			{
				// With a delay of 2.0 and 0.5 elapsed per call, the fourth call reaches 0 and
				// falls through to execute.
				s_fOneTimeProcessingDelay -= fElapsed;
				
				if( s_fOneTimeProcessingDelay > 0.0f ) return;
			}
			
			if( s_clNotificationsQueue.Count > 0 )
			{
				// Peek rather than Dequeue, so the running notification still blocks duplicates of
				// its type until it finishes.
				INotification clNotification = s_clNotificationsQueue.Peek();
				
				clNotification.Execute();
				
				s_bNotificationInProgress = true;
			}
		}
		
		public static void AddNotification( INotification clNotification )
		{
			if( !clNotification.MultipleInstancesAllowed() )
			{
				foreach( INotification clQueueContent in s_clNotificationsQueue )
				{
					if( clQueueContent.GetType() == clNotification.GetType() ) return;
				}
			}
			
			s_clNotificationsQueue.Enqueue( clNotification );
		}
		
		public static void OnNotificationFinished()
		{
			s_clNotificationsQueue.Dequeue();
			
			s_bNotificationInProgress = false;
			s_fOneTimeProcessingDelay = DELAY_BETWEEN_NOTIFICATIONS;
		}
		
		#endregion Interface
	}
}
