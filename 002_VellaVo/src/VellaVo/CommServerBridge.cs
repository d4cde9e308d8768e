using System.Collections.Generic;
using System.Threading;

using Newtonsoft.Json;

using ServerCall.CommServerEventInterface;
using ServerCall.VillageTreeInterface;

namespace VellaVo
{
	// Passes the changes the player made (garden, village tree) to the community server as send_event calls,
	// collected for SEND_INTERVAL seconds and sent on a worker thread. Events that cannot reach the server are kept for the next sending.
	static class CommServerBridge
	{
		#region Constants
		
		const float SEND_INTERVAL = 2.0f;
		
		#endregion Constants
		
		#region Member Variables
		
		static List<string>	s_clPendingEvents = new List<string>();
		static object		s_clSyncRoot = new object();
		static bool			s_bSending = false;
		static float		s_fTimeSinceLastSending = 0.0f;
		
		#endregion Member Variables
		
		
		
		#region Interface
		
		public static void RequestGardenUpdate( int iYardID, bool bForceUpdate )
		{
			AddEvent( JsonConvert.SerializeObject( new { type = "garden_update", yard_id = iYardID, force_update = bForceUpdate } ) );
		}
		
		public static void RequestTreeUpdate( water_tree.SInhabitant[] arInhabitants, int iTreeLevel )
		{
			AddEvent( JsonConvert.SerializeObject( new { type = "tree_update", tree_level = iTreeLevel, inhabitants = arInhabitants } ) );
		}
		
		public static void Update( float fElapsedSeconds )
		{
			s_fTimeSinceLastSending += fElapsedSeconds;
			if( s_fTimeSinceLastSending < SEND_INTERVAL ) return;
			
			string[] arEvents;
			lock( s_clSyncRoot )
			{
				if( s_bSending || s_clPendingEvents.Count == 0 ) return;
				
				arEvents = s_clPendingEvents.ToArray();
				s_clPendingEvents.Clear();
				s_bSending = true;
			}
			
			s_fTimeSinceLastSending = 0.0f;
			ThreadPool.QueueUserWorkItem( o => SendEvents( arEvents ) );
		}
		
		#endregion Interface
		
		
		
		#region Private Methods
		
		static void AddEvent( string strEvent )
		{
			lock( s_clSyncRoot )
			{
				if( !s_clPendingEvents.Contains( strEvent ) )
				{
					s_clPendingEvents.Add( strEvent );
				}
			}
		}
		
		static void SendEvents( string[] arEvents )
		{
			for( int i = 0; i < arEvents.Length; ++i )
			{
				send_event clSendEvent = new send_event( arEvents[i] );
				
				if( clSendEvent.ConnectionTimeOut )
				{
					// server not reachable: keep this and the remaining events, in their order, for the next sending
					lock( s_clSyncRoot )
					{
						s_clPendingEvents.InsertRange( 0, new List<string>( arEvents ).GetRange( i, arEvents.Length - i ) );
					}
					break;
				}
			}
			
			lock( s_clSyncRoot )
			{
				s_bSending = false;
			}
		}
		
		#endregion Private Methods
	}
}
