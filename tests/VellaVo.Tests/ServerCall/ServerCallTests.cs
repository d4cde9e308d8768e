/*
 * Tests for the ServerCall RPC client, run against a loopback HttpListener on a free port. Each
 * test sets m_fnAnswer to script the server's reply, then constructs a call object. The
 * constructor performs the request, synchronously unless a callback is passed. Afterwards the test
 * inspects the recorded requests and the parsed result fields. The requests are collected by a
 * background Serve thread into m_listRequests. RPC's static settings are pointed at the listener
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using ServerCall;
using ServerCall.GardenInterface;
using Xunit;

namespace VellaVo.Tests
{
	// RPC's settings and events are static: tests that point RPC.ServerAddress somewhere run alone.
	[CollectionDefinition("RPC", DisableParallelization = true)]
	public class RpcCollection
	{
	}

	[Collection("RPC")]
	public class ServerCallTests : IDisposable
	{
		// One request seen by the loopback server.
		class Request
		{
			public string Path;
			public string ContentType;
			public string Cookie;
			/// <summary>
			/// Filled from the body's form pairs with values URL-decoded; if a key appears twice,
			/// the later value wins.
			/// </summary>
			public Dictionary<string, string> Form = new Dictionary<string, string>();
			public string Body;
		}

		readonly HttpListener m_clListener = new HttpListener();
		readonly List<Request> m_listRequests = new List<Request>();
		readonly int m_iPort;
		/// <summary>
		/// The default reply is a success code with no value, for tests that do not care about the
		/// answer.
		/// </summary>
		Func<Request, HttpListenerResponse, string> m_fnAnswer = (r, resp) => "{\"result\":{\"result_code\":0}}";

		public ServerCallTests()
		{
			new I18N.West.CP437();

			// The listener and RPC.ServerAddress use the same port, so every call reaches Serve.
			m_iPort = FreePort();
			m_clListener.Prefixes.Add("http://127.0.0.1:" + m_iPort + "/");
			m_clListener.Start();
			new Thread(Serve) { IsBackground = true }.Start();

			RPC.ServerAddress = "http://127.0.0.1:" + m_iPort;
			RPC.MobileVersion = "1.2";
			// Static settings survive from test to test, so the timeout is put back to its default
			// each time.
			RPC.ConnectionTimeoutMs = RPC.DEFAULT_CONNECTION_TIMEOUT_MS;
		}

		public void Dispose()
		{
			m_clListener.Close();
		}

		/// <summary>
		/// Binding to port 0 makes the OS pick an unused port, and stopping releases it for the
		/// caller. This is also how a test gets a port with no listener on it.
		/// </summary>
		static int FreePort()
		{
			TcpListener clTcp = new TcpListener(IPAddress.Loopback, 0);
			clTcp.Start();
			int iPort = ((IPEndPoint)clTcp.LocalEndpoint).Port;
			clTcp.Stop();
			return iPort;
		}

		/// <summary>
		/// Handles one request at a time until Dispose closes the listener, which makes GetContext
		/// throw and ends the loop.
		/// </summary>
		void Serve()
		{
			try
			{
				while (true)
				{
					HttpListenerContext clCtx = m_clListener.GetContext();
					Request clReq = new Request();
					clReq.Path = clCtx.Request.Url.AbsolutePath;
					clReq.ContentType = clCtx.Request.ContentType;
					clReq.Cookie = clCtx.Request.Headers["Cookie"];
					clReq.Body = new StreamReader(clCtx.Request.InputStream).ReadToEnd();
					foreach (string strPair in clReq.Body.Split('&'))
					{
						// Splits at the first '=' only, so a value that contains '=' stays whole.
						string[] arKV = strPair.Split('=', 2);
						clReq.Form[arKV[0]] = WebUtility.UrlDecode(arKV[1]);
					}
					// The list is filled on this thread but read by the tests, and each request is
					// stored before the reply is sent, so it is already there when the call
					// returns.
					lock (m_listRequests)
					{
						m_listRequests.Add(clReq);
					}
					// The answer function runs before any body bytes are written, so it can still
					// set the status code or headers.
					byte[] arBytes = Encoding.ASCII.GetBytes(m_fnAnswer(clReq, clCtx.Response));
					clCtx.Response.OutputStream.Write(arBytes, 0, arBytes.Length);
					clCtx.Response.Close();
				}
			}
			catch (Exception)
			{
				// listener closed
			}
		}

		/// <summary>
		/// Lowercase hex MD5 of the UTF-8 text, in the form compared against the hash field of the
		/// request body.
		/// </summary>
		static string Md5Hex(string strText)
		{
			return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(strText))).ToLowerInvariant();
		}

		[Fact]
		public void CallInterface_PostsEncodedParamsWithHashAndKeepsSessionCookie()
		{
			m_fnAnswer = (r, resp) =>
			{
				if (r.Form["function"] == "login")
				{
					resp.AppendHeader("Set-Cookie", "PHPSESSID=abc; Path=/");
				}
				return "{\"result\":{\"result_code\":0,\"value\":{}}}";
			};

			// The space, '@' and '&' in the arguments exercise form encoding; the logout call
			// shows whether the session cookie is kept.
			new ServerCall.UserInterface.login("a b@x.de", "p&w");
			new ServerCall.UserInterface.logout();

			Request clLogin = m_listRequests[0];
			Assert.Equal("/rpc/interface_mobile.php", clLogin.Path);
			Assert.Equal("application/x-www-form-urlencoded", clLogin.ContentType);
			// The expected hash covers the two fixed strings, the version, request id 0, the
			// interface, the function, and each parameter in order, all unencoded.
			string strHash = Md5Hex("SALT_PLACEHOLDER" + "BUILD_ID_PLACEHOLDER" + "1.2" + "0" + "UserInterface" + "login" + "BUILD_ID_PLACEHOLDER" + "a b@x.de" + "p&w");
			// Spaces become '+', '@' becomes %40 and '&' becomes %26, with hash and version coming
			// after request_id.
			Assert.Equal("interface=UserInterface&function=login&param0=BUILD_ID_PLACEHOLDER&param1=a+b%40x.de&param2=p%26w&request_id=0&hash=" + strHash + "&version=1.2", clLogin.Body);
			Assert.Null(clLogin.Cookie);
			// The first request carries no cookie; the second sends back the session cookie set by
			// the login reply.
			Assert.Equal("PHPSESSID=abc", m_listRequests[1].Cookie);
		}

		[Fact]
		public void SuccessfulCalls_PopulateResultByBaseClass()
		{
			m_fnAnswer = (r, resp) =>
			{
				switch (r.Form["function"])
				{
					case "get_common_data":
						return "{\"result\":{\"result_code\":0,\"error_code\":0,\"value\":{\"character_level\":7,\"profile_name\":\"Ann\",\"user_id\":\"42\",\"gender\":1}}}";
					case "buy_product":
						// A JSON array value is read into arProductData in order.
						return "{\"result\":{\"result_code\":0,\"value\":[{\"success\":1,\"orderId\":\"o1\"},{\"success\":2,\"orderId\":\"o2\"}]}}";
					case "get_unused_buildings":
						// Object keys are strings in JSON but come out as int dictionary keys, so
						// "2" is read as 2.
						return "{\"result\":{\"result_code\":0,\"value\":{\"2\":{\"costs\":100,\"time\":60}}}}";
					case "get_assistant_info":
						// This reply has no result_code.
						return "{\"result\":{\"value\":{\"gold_per_hour\":10}}}";
					default:
						return "{\"result\":{\"result_code\":0}}";
				}
			};

			ServerCall.ProfileInterface.get_common_data clSingle = new ServerCall.ProfileInterface.get_common_data();
			Assert.False(clSingle.CallFailed);
			Assert.Equal(7, clSingle.character_level);
			Assert.Equal("Ann", clSingle.profile_name);
			Assert.Equal("42", clSingle.user_id);
			Assert.Equal(1, clSingle.gender);

			ServerCall.PaymentInterface.buy_product clArray = new ServerCall.PaymentInterface.buy_product("{}", "sig");
			Assert.Equal(2, clArray.arProductData.Length);
			Assert.Equal("o2", clArray.arProductData[1].orderId);
			Assert.Equal(2, clArray.arProductData[1].success);

			ServerCall.BuildingInterface.get_unused_buildings clDict = new ServerCall.BuildingInterface.get_unused_buildings();
			Assert.Equal(100, clDict.m_clUnusedBuildingsData[2].costs);
			Assert.Equal(60, clDict.m_clUnusedBuildingsData[2].time);

			ServerCall.ProfileInterface.abort_assistant_work clNoReturn = new ServerCall.ProfileInterface.abort_assistant_work();
			Assert.False(clNoReturn.CallFailed);
			// Result code 0 counts as a valid call even though no value came back.
			Assert.True(clNoReturn.result.IsValidDBCall());

			// without result_code the value is not read, yet the call does not count as failed
			ServerCall.ProfileInterface.get_assistant_info clNoCode = new ServerCall.ProfileInterface.get_assistant_info();
			Assert.False(clNoCode.CallFailed);
			Assert.False(clNoCode.result.IsValidDBCall());
			Assert.Equal(0, clNoCode.gold_per_hour);
		}

		[Fact]
		public void Non200AndRefusedConnection_GiveConnectionTimeOutAndRaiseOnCallInterfaceFailed()
		{
			int iFailures = 0;
			RPC.OnCallInterfaceFailedEvent fnFailed = () => Interlocked.Increment(ref iFailures);
			RPC.OnCallInterfaceFailed += fnFailed;
			try
			{
				m_fnAnswer = (r, resp) =>
				{
					resp.StatusCode = 500;
					return "{\"result\":{\"result_code\":0}}";
				};
				ServerCall.UserInterface.stop_holiday clServerError = new ServerCall.UserInterface.stop_holiday();
				Assert.True(clServerError.ConnectionTimeOut);
				Assert.True(clServerError.CallFailed);

				// The port just freed has no listener, so the connection is refused.
				RPC.ServerAddress = "http://127.0.0.1:" + FreePort();
				ServerCall.UserInterface.stop_holiday clRefused = new ServerCall.UserInterface.stop_holiday();
				Assert.True(clRefused.ConnectionTimeOut);
				Assert.True(clRefused.CallFailed);
				// A refused connection produces no response, so result stays null.
				Assert.Null(clRefused.result);
			}
			finally
			{
				RPC.OnCallInterfaceFailed -= fnFailed;
			}
			// The static event fired once per failed call, which is why it is unsubscribed in
			// finally before counting.
			Assert.Equal(2, iFailures);
		}

		[Fact]
		public void XmlErrorBody_GivesCallFailedAndErrorCode()
		{
			// The error reply is XML rather than JSON.
			m_fnAnswer = (r, resp) => "<result><error_code>17</error_code><error_description>not enough gold</error_description></result>";

			ServerCall.ProfileInterface.start_assistant_work clCall = new ServerCall.ProfileInterface.start_assistant_work(7200);

			// The integer argument travels as its decimal string.
			Assert.Equal("7200", m_listRequests[0].Form["param0"]);
			Assert.False(clCall.ConnectionTimeOut);
			Assert.True(clCall.CallFailed);
			Assert.Equal(17, clCall.ErrorCode);
			Assert.Equal("not enough gold", clCall.ErrorDescription);
			// The error code is also stored statically on MethodCall.
			Assert.Equal(17, MethodCall.LastErrorCode);
		}

		[Fact]
		public void GetGarden_ParsesTileRowsZoneAndTimers()
		{
			// The first tile string is a header row of column names; each later string is one
			// comma-separated tile, giving two tiles here.
			m_fnAnswer = (r, resp) => "{\"result\":{\"result_code\":0,\"value\":{\"yard_id\":5,\"tiles\":[\"x,y,resource_type_id,growth_progress,growth_until,clean_field_until,flag\",\"3,4,101,0.25,120000,0,257\",\"8,8,0,0,0,3600,0\"],"
				+ "\"zone\":{\"zone_type_id\":2,\"level\":3,\"remaining_time\":90},\"withering_until\":600,\"time_to_wither\":30}}}";

			CultureInfo clCulture = CultureInfo.CurrentCulture;
			// German culture uses a decimal comma, so reading "0.25" as 0.25 shows that parsing
			// does not depend on the current culture.
			CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
			get_garden clGarden;
			try
			{
				clGarden = new get_garden();
			}
			finally
			{
				CultureInfo.CurrentCulture = clCulture;
			}

			Assert.Equal(2, clGarden.m_cTileData.Length);
			get_garden.GardenTileData clTile = clGarden.m_cTileData[0];
			Assert.Equal(3, clTile.m_iX);
			Assert.Equal(4, clTile.m_iY);
			Assert.Equal(101, clTile.m_iResourceType);
			// 0.25 is exact in float, so an exact comparison works.
			Assert.Equal(0.25f, clTile.m_fGrowthProgress);
			Assert.Equal(120000L, clTile.m_iGrowthUntil);
			Assert.Equal(257, clTile.m_iFlag);
			Assert.Equal(3600L, clGarden.m_cTileData[1].m_iCleanFieldUntil);
			Assert.Equal(5, clGarden.yard_id);
			Assert.Equal(2, clGarden.zone.zone_type_id);
			Assert.Equal(90, clGarden.zone.remaining_time);
			Assert.Equal(600, clGarden.withering_until);
			Assert.Equal(30, clGarden.time_to_wither);
		}

		[Fact]
		public void AsyncCall_CallsBackOffThreadAndAnnouncesItsType()
		{
			// The garden map is nested inside the value, with its own header row followed by one
			// tile row.
			m_fnAnswer = (r, resp) => "{\"result\":{\"result_code\":0,\"value\":{\"garden_map\":{\"yard_id\":5,\"tiles\":[\"hdr\",\"1,2,0,0,0,0,0\"]},\"time_to_next_ad_playback\":3600}}}";

			ManualResetEventSlim clDone = new ManualResetEventSlim();
			ServerCall.ProfileInterface.set_video_playback_complete clResult = null;
			string strFinishedType = null;
			// The handler receives the full type name of the finished call.
			MethodCall.OnAsynCallFinishedEvent fnFinished = s => { strFinishedType = s; clDone.Set(); };
			MethodCall.OnAsyncCallFinished += fnFinished;
			try
			{
				// With a callback the call runs off the test thread, so the test waits up to ten
				// seconds for the finished event.
				new ServerCall.ProfileInterface.set_video_playback_complete(cl => clResult = cl);
				Assert.True(clDone.Wait(10000));
			}
			finally
			{
				MethodCall.OnAsyncCallFinished -= fnFinished;
			}

			Assert.Equal("ServerCall.ProfileInterface.set_video_playback_complete", strFinishedType);
			Assert.False(MethodCall.m_bAsyncCallInProgress);
			Assert.Equal(3600, clResult.time_to_next_ad_playback);
			Assert.Equal(1, clResult.garden_map.GetNumTiles());
			// Index 0 is the first data row, not the header, so its y is 2.
			Assert.Equal(2, new get_garden.GardenTileData(clResult.garden_map.GetTileData(0)).m_iY);

			// data that cannot be read fails the call: the callback hears of it, the worker thread does not die
			m_fnAnswer = (r, resp) => "{\"result\":{\"result_code\":0,\"value\":[\"spell_type_id,spell_level\",\"x,1\"]}}";
			ServerCall.AcademyInterface.get_user_spells clSpells = null;
			ManualResetEventSlim clSpellsDone = new ManualResetEventSlim();
			new ServerCall.AcademyInterface.get_user_spells(cl => { clSpells = cl; clSpellsDone.Set(); });
			Assert.True(clSpellsDone.Wait(10000));
			Assert.True(clSpells.CallFailed);
		}
	}
}
