/*
 * Tests the RPC client directly against the Pchk peer, against a TCP listener that never answers,
 * and with no peer at all. They cover connecting and the callbacks on connect and loss, and calls
 * through SendCall and SendCallAsync with timeouts and cancelling. They also check the limit on
 * outstanding calls, local dispatch through ExecuteCall with codes 100, 101 and 102, and the XML
 * round trip of every kind of value.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using TALVEVIK.RPC;
using Xunit;
using TypeDef = TALVEVIK.RPC.Type.TypeDef;

namespace tests
{
	public class RpcTests
	{
		/// <summary>
		/// Turns the client's notifications into events that tests can wait on with a timeout.
		/// </summary>
		class Callback : IClientCallback
		{
			public ManualResetEvent Established = new ManualResetEvent(false);
			public ManualResetEvent Lost = new ManualResetEvent(false);
			public void NotifyConnectionEstablished() { Established.Set(); }
			public void NotifyConnectionLost() { Lost.Set(); }
		}

		static int ErrorCode(MethodResponse response)
		{
			// Fails the test unless the response is an exception, then returns its struct's "c"
			// entry as an int.
			Assert.True(response.IsException());
			return response.GetReturnValue().GetAsStruct()["c"].GetAsInt();
		}

		[Fact]
		public void ClientCallsPeerAndLearnsOfLostConnection()
		{
			using(Pchk pchk = new Pchk())
			{
				Callback callback = new Callback();
				Client client = new Client(new TCPTransportClient("127.0.0.1", 4220, 1000, 1000), 2000, false, callback);
				client.ConnectAsync();
				// Both the connection wait and the Established callback must succeed within 5000
				// ms.
				Assert.True(client.WaitForConnection(5000));
				Assert.True(callback.Established.WaitOne(5000));

				MethodResponse response;
				Assert.True(client.SendCall(new Call("lcnpchk.getProtocolVersion", new Vector<Value>()), out response, 5000));
				Assert.False(response.IsException());
				Assert.Equal(1, response.GetReturnValue().GetAsStruct()["majorVersion"].GetAsInt());

				// The peer answers an unknown method with 102.
				PendingCall pending = client.SendCallAsync(new Call("lcnpchk.noSuchMethod", new Vector<Value>()));
				Assert.True(pending.WaitFinished(5000));
				Assert.Equal(102, ErrorCode(pending.GetResponse()));

				// Disposing the peer must raise Lost, after which WaitForConnection with a zero
				// timeout reports no connection.
				pchk.Dispose();
				Assert.True(callback.Lost.WaitOne(5000));
				Assert.False(client.WaitForConnection(0));
			}
		}

		[Fact]
		public void DisconnectEndsTheConnectionAndCancelledCallsAreForgotten()
		{
			// A call that times out while the peer is not up yet is not sent once it is.
			Client early = new Client(new TCPTransportClient("127.0.0.1", 4220, 1000, 1000), 300, true);
			early.ConnectAsync();
			MethodResponse response;
			// No peer is listening yet, so SendCall returns false after its 900 ms wait.
			Assert.False(early.SendCall(new Call("lcnpchk.getRtcSyncSettings", new Vector<Value>()), out response, 900));
			using(Pchk pchk = new Pchk())
			{
				Assert.True(early.WaitForConnection(5000));
				Assert.True(early.SendCall(new Call("lcnpchk.getProtocolVersion", new Vector<Value>()), out response, 5000));
				// The later call is awaited in the peer's log before checking that the earlier
				// call never appears there.
				Paths.WaitFor(() => pchk.Has("call lcnpchk.getProtocolVersion"), "the later call");
				Assert.False(pchk.Has("call lcnpchk.getRtcSyncSettings"));
				Assert.True(early.Disconnect(5000));

				Callback callback = new Callback();
				Client client = new Client(new TCPTransportClient("localhost", 4220, 1000, 1000), 2000, false, callback);
				client.ConnectAsync();
				Assert.True(client.WaitForConnection(5000));
				PendingCall pending = client.SendCallAsync(new Call("lcnpchk.getSettings", new Vector<Value>()));
				// A pending call can be cancelled once; cancelling it again returns false.
				Assert.True(client.CancelPendingCall(pending));
				Assert.False(client.CancelPendingCall(pending));
				Assert.True(client.Disconnect(5000));
				// Lost is already set when Disconnect returns true, so a zero wait is enough.
				Assert.True(callback.Lost.WaitOne(0));
				Paths.WaitFor(() => pchk.Has("monitor disconnected"), "the peer to see the disconnect");
			}
		}

		[Fact]
		public void NoCallIsQueuedWhileAllIdsAwaitAResponse()
		{
			// Port 0 lets the system pick a free port. The accepted socket never answers, so every
			// call stays pending.
			TcpListener silentPeer = new TcpListener(IPAddress.Loopback, 0);
			silentPeer.Start();
			Client client = new Client(new TCPTransportClient("127.0.0.1", ((IPEndPoint)silentPeer.LocalEndpoint).Port, 1000, 1000), 1000, false);
			client.ConnectAsync();
			Socket peer = silentPeer.AcceptSocket();
			Assert.True(client.WaitForConnection(5000));
			Call call = new Call("m", new Vector<Value>());
			// The condition sent <= byte.MaxValue runs until 256 calls are pending (sent counts 0
			// to 255). A null from SendCallAsync means the call was not taken, so the loop sleeps
			// 10 ms and tries again.
			for(int sent = 0; sent <= byte.MaxValue; )
			{
				if(client.SendCallAsync(call) != null) ++sent; else Thread.Sleep(10);
			}
			// The 257th call must come back null instead of waiting for a free id; it runs in a
			// task so that a hang fails the test after 5000 ms.
			Task<PendingCall> next = Task.Run(() => client.SendCallAsync(call));
			Assert.True(next.Wait(5000), "SendCallAsync hangs when no id is free");
			Assert.Null(next.Result);
			Assert.True(client.Disconnect(5000));
			peer.Close();
			silentPeer.Stop();
		}

		[Fact]
		public void ExecuteCallChecksSignatureReturnTypeAndName()
		{
			// Port 1 and no ConnectAsync: the client is used only for its local method table.
			Client client = new Client(new TCPTransportClient("127.0.0.1", 1, 1000, 1000), 1000, false);
			// The body subtracts, so 5 and 3 give 2; "add" is only the name the calls look up.
			Method add = client.AddMethod("add", (new ParamsCreator() | new Param("a", TypeDef.TINT) | new Param("b", TypeDef.TINT)).Get(), TypeDef.TINT,
				p => new MethodResponse(p["a"].GetAsInt() - p["b"].GetAsInt()));
			// Declares an int result but returns a string, which gives code 101.
			client.AddMethod("bad", new Vector<Param>(), TypeDef.TINT, p => new MethodResponse("no int"));

			MethodResponse response = new MethodResponse();
			client.ExecuteCall(new Call("add", (new ValuesCreator() | 5 | 3).Get()), ref response);
			Assert.False(response.IsException());
			Assert.Equal(2, response.GetReturnValue().GetAsInt());

			// A missing argument gives 102, the same code as an unknown name. A string where an
			// int is declared gives 100 when the Method is executed directly.
			client.ExecuteCall(new Call("add", (new ValuesCreator() | 5).Get()), ref response);
			Assert.Equal(102, ErrorCode(response));
			Assert.Equal(100, ErrorCode(add.ExecuteCall((new ValuesCreator() | 5 | "3").Get())));
			client.ExecuteCall(new Call("bad", new Vector<Value>()), ref response);
			Assert.Equal(101, ErrorCode(response));

			// After removal the name is unknown again and gives 102.
			Assert.True(client.RemoveMethod(add));
			client.ExecuteCall(new Call("add", (new ValuesCreator() | 5 | 3).Get()), ref response);
			Assert.Equal(102, ErrorCode(response));

			// The error travels as an exception response.
			XmlElement xml = response.CreateXmlElement(new XmlDocument(), 7);
			Assert.Equal("1", xml.GetAttribute("e"));
		}

		[Fact]
		public void ValuesSurviveXmlAndMalformedOnesAreRefused()
		{
			DateTime when = new DateTime(2026, 12, 14, 9, 8, 7);
			Map<string, Value> inner = new Map<string, Value>() { { "n", 7 } };
			// One value of each kind, including an empty Value, a nested struct, a mixed array and
			// bytes with 0 and 255.
			Value[] values = { new Value(), "text <&>", -42, true, 1.5, inner, (new ValuesCreator() | 1 | "two").Get(), new byte[] { 0, 1, 255 }, when };
			Call call = new Call("m", new Vector<Value>());
			foreach(Value v in values)
				call.GetParamValues().Add(v);
			XmlDocument doc = new XmlDocument();
			// The element is written out and parsed into a new document, so the round trip goes
			// through XML text.
			doc.LoadXml(call.CreateXmlElement(new XmlDocument(), 3).OuterXml);
			Call back = new Call();
			Assert.True(back.LoadFromXmlElement(doc.DocumentElement));
			Assert.Equal("m", back.GetMethodName());
			Vector<Value> got = back.GetParamValues();
			Assert.Equal(values.Length, got.Count);
			for(int i = 0; i < values.Length; ++i)
				Assert.Equal(values[i].GetValueType(), got[i].GetValueType());
			Assert.Equal("text <&>", got[1].GetAsString());
			Assert.Equal(-42, got[2].GetAsInt());
			Assert.True(got[3].GetAsBool());
			Assert.Equal(1.5, got[4].GetAsFloat());
			Assert.Equal(7, got[5].GetAsStruct()["n"].GetAsInt());
			Assert.Equal("two", got[6].GetAsArray()[1].GetAsString());
			Assert.Equal(new byte[] { 0, 1, 255 }, got[7].GetAsBytes());
			Assert.True(got[8].Equals(new Value(when)));
			// Structs and arrays compare by content, not by the identity of their items.
			Assert.True(got[5].Equals(values[5]));
			Assert.True(got[6].Equals(values[6]));
			Assert.False(got[6].Equals(new Value((new ValuesCreator() | 1 | "three").Get())));

			// Each of these elements must be refused: a non-numeric int, an unknown type, a
			// missing type, this struct form, and bytes given as "!!".
			foreach(string bad in new[] { "<V t=\"int\">x1</V>", "<V t=\"nope\">1</V>", "<V>1</V>", "<V t=\"stct\"><M><V t=\"int\">1</V></M></V>", "<V t=\"bytes\">!!</V>" })
			{
				doc.LoadXml(bad);
				Assert.False(new Value().LoadFromXmlElement(doc.DocumentElement), bad);
			}
			// The response loader refuses this element as well.
			doc.LoadXml("<R id=\"1\"><V t=\"int\">1</V></R>");
			Assert.False(new MethodResponse().LoadFromXmlElement(doc.DocumentElement));
			// ValuesCreator does not accept an empty Value and throws InvalidTypeException.
			Assert.Throws<InvalidTypeException>(() => new ValuesCreator().AddValue(new Value()));
		}
	}
}
