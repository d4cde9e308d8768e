/*
 * Static wrapper around one Renvario TransferQueue. Init creates the queue and must run before
 * every other method, StartSession and StopSession start and stop its sending, and each event is
 * turned into a query-style string and enqueued.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Com.Renvario.Queue;

namespace VellaVo
{
	// Usage analytics: every event becomes a message ("<type>/?<params>") on the Renvario SDK's transfer queue,
	// which sends the queued messages while the session is running.
	public static class RenvarioManager
	{
		const string RENVARIO_API_KEY = "YOUR_RENVARIO_API_KEY";
		
		private static TransferQueue s_clTransferQueue;
		
		public static void Init( GameActivity clActivity, bool bFirstAppStart )
		{
			s_clTransferQueue = new TransferQueue( clActivity, RENVARIO_API_KEY );
			
			if( bFirstAppStart )
			{
				// application added (install)
				EnqueueMessage( "apa", new Dictionary<string, string>() );
			}
		}
		
		public static void StartSession()
		{
			s_clTransferQueue.Start();
		}
		
		public static void StopSession()
		{
			s_clTransferQueue.Stop();
		}
		
		public static void CustomEvent( string strEventName, string strSubtype1, string strSubtype2, string strSubtype3, string strValue )
		{
			Dictionary<string, string> dicParams = new Dictionary<string, string>();
			dicParams.Add( "n", strEventName );
			// Null or empty subtypes and values are left out, while the event name is always
			// added.
			AddParam( dicParams, "st1", strSubtype1 );
			AddParam( dicParams, "st2", strSubtype2 );
			AddParam( dicParams, "st3", strSubtype3 );
			AddParam( dicParams, "v", strValue );
			
			EnqueueMessage( "evt", dicParams );
		}
		
		private static void AddParam( Dictionary<string, string> dicParams, string strName, string strValue )
		{
			if( !String.IsNullOrEmpty( strValue ) )
			{
				dicParams.Add( strName, strValue );
			}
		}
		
		private static void EnqueueMessage( string strMessageType, Dictionary<string, string> dicParams )
		{
			StringBuilder clMessage = new StringBuilder( strMessageType + "/?" );
			foreach( KeyValuePair<string, string> clParam in dicParams )
			{
				// Values are percent-escaped, keys are not, and each pair ends with '&'. For
				// example, name "buy", subtype 1 "seed" and value "5" give the pairs n=buy&,
				// st1=seed& and v=5& after "evt/?".
				clMessage.AppendFormat( "{0}={1}&", clParam.Key, Uri.EscapeDataString( clParam.Value ) );
			}
			
			s_clTransferQueue.Enqueue( new Message( clMessage.ToString() ) );
		}
	}
}
