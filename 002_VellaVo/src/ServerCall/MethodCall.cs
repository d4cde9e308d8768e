/*
 * Runs one server call through RPC and records whether it succeeded. The constructor calls
 * synchronously: a null response counts as a timeout, and any other response is handed to
 * RPC.Populate together with this object. If that leaves the call marked failed, the error code
 * and description are read from the response XML. There is also an async path: StartCalling sets a
 * static busy flag and queues DoCalling on the thread pool. When DoCalling finishes, the flag is
 * cleared and a static event is raised with the call's type name.
 */
using Android.Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;

namespace ServerCall
{
	public class MethodCall
	{
		public bool m_bConnectionTimeOut = false;
		protected bool m_bCallFailed = false;
		private int m_iErrorCode = 0;
		/// <summary>
		/// Shared by every instance. It is overwritten whenever a failed response's result element
		/// is parsed, even with 0.
		/// </summary>
		private static int m_iLastErrorCode = 0;
		private string m_strErrorDescription = "";
		
		protected string m_strResponse = null;

		public bool ConnectionTimeOut
		{
			get
			{
				return m_bConnectionTimeOut;
			}
		}

		public bool CallFailed
		{
			get
			{
				return m_bCallFailed;
			}

			set
			{
				m_bCallFailed = value;
			}
		}

		public int ErrorCode
		{
			get
			{
				return m_iErrorCode;
			}
		}

		public static int LastErrorCode
		{
			get
			{
				return m_iLastErrorCode;
			}
		}

		public string ErrorDescription
		{
			get
			{
				return m_strErrorDescription;
			}
		}

		public MethodCall()
		{

		}

		public MethodCall(string strInterface, string strMethod, params string[] parameters)
		{
			m_iErrorCode = 0;
			m_strErrorDescription = "";

			m_strResponse = RPC.CallInterface(strInterface, strMethod, parameters);

			m_bConnectionTimeOut = m_strResponse == null;
			if(m_bConnectionTimeOut == false)
			{
				RPC.Populate(m_strResponse, this);

				// m_bCallFailed starts false, so only the Populate step above can have set it
				// here.
				if (m_bCallFailed == true)
				{
					ParseXMLErrorFromResponse(m_strResponse);
				}
			}
			else /* call failed on android due to time out/no connection */
			{
				m_bCallFailed = true;
			}
		}

		/// <summary>
		/// One flag for all calls, so it does not show which call is running.
		/// </summary>
		public static bool m_bAsyncCallInProgress = false;

		public delegate void OnAsynCallFinishedEvent(string strType);
		private static OnAsynCallFinishedEvent m_clOnAsyncCallFinished;
		
		public void StartCalling()
		{
			// Set before queuing, so it is already true when StartCalling returns.
			m_bAsyncCallInProgress = true;

			ThreadPool.QueueUserWorkItem(new WaitCallback(DoCallingProxy));
		}

		private void DoCallingProxy(Object stateInfo)
		{
			DoCalling(stateInfo);
			// Cleared before the event fires, so handlers see no call in progress.
			m_bAsyncCallInProgress = false;
			if (m_clOnAsyncCallFinished != null)
			{
				// Handlers get the full runtime type name, e.g.
				// "ServerCall.VillageTreeInterface.water_tree".
				m_clOnAsyncCallFinished(this.GetType().ToString());
			}
		}

		/// <summary>
		/// Does nothing unless overridden; overrides run on a thread-pool thread.
		/// </summary>
		public virtual void DoCalling(object stateInfo)
		{
		}

		private void ParseXMLErrorFromResponse(string strResponse)
		{
			try
			{
				XDocument clDocument = XDocument.Parse(m_strResponse);
				if (clDocument == null)
				{
					return;
				}

				// Expects a root element named result; error_code and error_description are both
				// optional, and a missing code stays 0.
				XElement clResultType = clDocument.Element("result");
				if (clResultType == null)
				{
					return;
				}

				XElement clErrorCode = clResultType.Element("error_code");
				if (clErrorCode != null)
				{
					m_iErrorCode = int.Parse(clErrorCode.Value);
				}

				m_iLastErrorCode = m_iErrorCode;

				XElement clErrorDescription = clResultType.Element("error_description");
				if (clErrorDescription != null)
				{
					m_strErrorDescription = clErrorDescription.Value;
				}
			}

			catch (Exception clException)
			{
				// A non-numeric error_code makes int.Parse throw, so execution ends here and the
				// description is not read.
				Log.Info("ParseXMLErrorFromResponse", "Exception: " + clException.ToString());
			}
		}

		public static event OnAsynCallFinishedEvent OnAsyncCallFinished
		{
			add
			{
				OnAsynCallFinishedEvent oldHandler, curHandler;
				do
				{
					oldHandler = m_clOnAsyncCallFinished;
					// Swaps in the combined delegate only if no other thread changed it since it
					// was read; otherwise it retries, so concurrent subscriptions are not lost.
					curHandler = (OnAsynCallFinishedEvent)System.Delegate.Combine(oldHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref m_clOnAsyncCallFinished, curHandler, oldHandler) != oldHandler);
			}
			remove
			{
				OnAsynCallFinishedEvent oldHandler, curHandler;
				do
				{
					oldHandler = m_clOnAsyncCallFinished;
					curHandler = (OnAsynCallFinishedEvent)System.Delegate.Remove(oldHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref m_clOnAsyncCallFinished, curHandler, oldHandler) != oldHandler);
			}
		}
	}
}
