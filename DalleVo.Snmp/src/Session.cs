using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DalleVo.Snmp
{

	// The snmpmessage tags are implemented in class Tag.cs.

	public class Session : IDisposable, IMibRequester, WELTERIX.SNMP.ISessionTrap, WELTERIX.SNMP.ISessionUDP
	{
		public int TrapPort { get; set; }

		Socket snmpSocket;
		Thread MyThread;

		List<Reply> ReplyList = new List<Reply>();

		object Sync = new object();
		/// <summary>
		/// Replies and traps go in separate lists with separate locks, so reading traps never
		/// blocks on the reply queue.
		/// </summary>
		volatile List<Reply> TrapReplyList = new List<Reply>();
		object TrapSync = new object();
		// Starts and stops the trap thread; not TrapSync, which the thread takes to queue a trap.
		object TrapThreadSync = new object();

		IMibNameResolver resolver;
		string readPassword = "public";

		int snmpPort = 161;

		// This is used to throttle transmissions so equipment doesn't lockup.
		DateTime LastSend = DateTime.MinValue;
		object SendToSync = new object();
		/// <summary>
		/// Zero or less turns throttling off in SendTo; SendToFast ignores it in every case.
		/// </summary>
		int msekPerPacket;  // Minimum milliseconds between packets
		bool stopServerLoop;
		long packetsSend = 0;
		long packetsReceived = 0;
		bool UseHpEncoding;

		Thread MyTrapThread;
		volatile bool stopServerTrapLoop;

		int getCache_hit;
		int getCacheList_hit;
		int getNextCache_hit;
		int getNextCacheList_hit;

		System.Collections.Concurrent.ConcurrentDictionary<string, byte[]> getCache = new System.Collections.Concurrent.ConcurrentDictionary<string, byte[]>();
		/// <summary>
		/// These list-keyed caches use reference equality, so only the same List instance hits; a
		/// new list with equal OIDs always builds a new packet.
		/// </summary>
		Dictionary<List<string>, byte[]> getCacheList = new Dictionary<List<string>, byte[]>();
		Dictionary<string, byte[]> getNextCache = new Dictionary<string, byte[]>();
		Dictionary<List<string>, byte[]> getNextCacheList = new Dictionary<List<string>, byte[]>();

		/// <summary>
		/// The receive thread starts at once but idles until the first packet has been sent.
		/// </summary>
		public Session(int msekPerPacket, bool UseHpEncoding = true)
		{
			this.msekPerPacket = msekPerPacket;
			this.UseHpEncoding = UseHpEncoding;
			snmpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

			stopServerLoop = false;
			MyThread = new Thread(ServerLoop);
			MyThread.Name = "Session.ServerLoop";
			MyThread.Start();
		}

		public bool TrapsEnabled
		{
			get
			{
				return (MyTrapThread != null);
			}

			set
			{
				// Enabling twice is harmless, since the lock and null check start only one trap
				// thread.
				if (value == true)
				{
					lock (TrapThreadSync)
					{
						if (MyTrapThread == null)
						{
							stopServerTrapLoop = false;
							MyTrapThread = new Thread(ServerTrapLoop);
							MyTrapThread.Name = "Session.ServerTrapLoop";
							MyTrapThread.Start();
						}
					}
				}
				else
				{
					lock (TrapThreadSync)
					{
						if (MyTrapThread != null)
						{
							// Join waits up to the one-second receive timeout before the trap loop
							// sees the stop flag.
							stopServerTrapLoop = true;
							MyTrapThread.Join();
							MyTrapThread = null;
						}
					}
				}
			}
		}

		void ServerTrapLoop()
		{
			EndPoint ep;
			byte[] Packet;
			IPEndPoint server;

			using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
			{
				// The one-second timeout lets the loop check the stop flag regularly instead of
				// blocking forever.
				s.ReceiveTimeout = 1000;

				server = new IPEndPoint(IPAddress.Any, TrapPort);
				ep = server;

				// Binding is retried every second until it succeeds or the loop is stopped, so a
				// busy trap port does not end the thread.
				while (true)
				{
					if (stopServerTrapLoop == true) break;

					try
					{
						s.Bind(ep);
						break;
					}
					catch (Exception)
					{
						Thread.Sleep(1000);
					}
				}

				// Traps longer than 1024 bytes are truncated by ReceiveFrom.
				Packet = new Byte[1024];

				Thread.Sleep(10);

				while (!stopServerTrapLoop)
				{
					try
					{
						// The buffer is reused, so Reply must take what it needs before the next
						// receive overwrites it.
						s.ReceiveFrom(Packet, ref ep);
						lock (TrapSync)
						{
							TrapReplyList.Add(new Reply(ep, Packet, Resolver, UseHpEncoding));
						}
					}
					catch (SocketException e)
					{
						// Error 10060 is the receive timeout, which is expected every idle second
						// and not printed.
						if (e.ErrorCode != (int)SocketError.TimedOut)
							Console.WriteLine(e.Message);
					}
					catch (Exception e)
					{
						Console.WriteLine(e.Message);
					}
				}
			}
		}

		public Reply GetNextTrap()
		{
			lock (TrapSync)
			{
				// When traps are off this returns null even if old traps are still queued.
				if (!TrapsEnabled)
					return null;

				Reply R = null;
				if (TrapReplyList.Count > 0)
				{
					R = TrapReplyList[0];
					TrapReplyList.RemoveAt(0);
				}
				return R;
			}
		}

		public int TrapCount
		{
			get
			{
				lock (TrapSync)
				{
					if (!TrapsEnabled)
						return 0;

					return TrapReplyList.Count;
				}
			}
		}

		IPAddress GetLocalIP()
		{
			IPAddress[] hostAdresses = Dns.GetHostAddresses(Dns.GetHostName());
			IPAddress r = null;
			for (int i = 0; i < hostAdresses.Length; i++)
				if (hostAdresses[i].AddressFamily == AddressFamily.InterNetwork)
				{
					// Copies the first IPv4 address found; null is returned if the host has none.
					r = new IPAddress(hostAdresses[i].GetAddressBytes());
					break;
				}

			return r;
		}


		public string ReadPassword
		{
			get { return readPassword; }
			// The list caches hold packets built with the old community.
			set { readPassword = value; getCacheList.Clear(); getNextCacheList.Clear(); }
		}

		public IMibNameResolver Resolver
		{
			get { return resolver; }
			set { resolver = value; }
		}

		public void ServerLoop()
		{
			packetsReceived = 0;

			// Buffer for each received packet
			byte[] Packet;

			IPEndPoint local;
			EndPoint ep;

			while (!stopServerLoop)
			{
				// Receiving waits until something has been sent, because a UDP socket cannot
				// receive before it is bound, and the first SendTo binds it.
				if (packetsSend == 0)
				{
					Thread.Sleep(10);
					continue;
				}
				// This spins without sleeping while the socket is null after Dispose, until the
				// stop flag is seen.
				if (snmpSocket == null) continue;
				{
					// Setup the endpoint that receives the sender's address
					local = new IPEndPoint(IPAddress.Any, 0);
					ep = local;

					// A new buffer per packet, because each Reply is queued and kept.
					Packet = new byte[1024];

					try
					{
						// Exceptions, including those from closing the socket in Dispose, are
						// swallowed so the loop can keep going or exit.
						snmpSocket.ReceiveFrom(Packet, ref ep);
						packetsReceived++;
						lock (Sync)
						{
							ReplyList.Add(new Reply(ep, Packet, Resolver, UseHpEncoding));
						}
					}
					catch (Exception)
					{
					}
				}

			}
		}

		public long PacketsSend { get { return packetsSend; } }
		public long PacketsReceived { get { return packetsReceived; } }

		public void SendTo(IPAddress Address, byte[] Packet)
		{
			lock (SendToSync)
			{
				try
				{
					// Setup the remote device to send the request to
					IPEndPoint far = new IPEndPoint(Address, snmpPort);

					// With a 50 ms spacing and 20 ms since the last send, this sleeps 30 ms; the
					// wait happens inside the lock so all senders share one spacing.
					if (LastSend != DateTime.MinValue)
					{
						if (msekPerPacket > 0)
						{
							TimeSpan ts = DateTime.Now.Subtract(LastSend);
							int msekLeft = msekPerPacket - (int)ts.TotalMilliseconds;
							if (msekLeft > 0)
								Thread.Sleep(msekLeft);
						}
					}

					// Send the packet
					snmpSocket.SendTo(Packet, Packet.Length, SocketFlags.None, far);
					// Time is taken after the send, so spacing is measured between sends.
					LastSend = DateTime.Now;
					packetsSend++;
				}
				catch (Exception)
				{
				}

			}
		}

		/// <summary>
		/// Skips the throttle and the lock, so it can run alongside SendTo.
		/// </summary>
		public void SendToFast(IPAddress Address, byte[] Packet)
		{
			try
			{
				// Setup the remote device to send the request to
				IPEndPoint far = new IPEndPoint(Address, snmpPort);

				// Send the packet
				snmpSocket.SendTo(Packet, Packet.Length, SocketFlags.None, far);

				packetsSend++;
			}
			catch (Exception)
			{
			}
		}

		// This counts the Reply packets received and queued.
		public int RepliesCounter { get { return ReplyList.Count; } }

		// This returns the next Reply packet received and queued.
		public Reply GetNextReply()
		{
			lock (Sync)
			{
				Reply R = null;
				if (ReplyList.Count > 0)
				{
					R = ReplyList[0];
					ReplyList.RemoveAt(0);
				}
				return R;
			}
		}

		// This builds a Get packet for the oid passed in.
		public byte[] MakePacket(string community, string oid)
		{
			TagOid oid2Search = new TagOid(oid, Resolver);             // add OID tag and insert OID
			SnmpMessage SnmpMsg = SnmpMessage.Get(oid2Search, community, resolver);
			return SnmpMsg.Encode();                // make the packet
		}

		// This transmits the a Get the oid passed in, using the IP address passed in.
		public void Get(IPAddress Address, string community, string oid)
		{
			SendTo(Address, MakePacket(community, oid));
		}

		// This transmits the a Get the oid passed in, using the IP address passed in.
		public void GetFast(IPAddress Address, string community, string oid)
		{
			// Only the "public" community is cached, because the cache key is the OID alone.
			if (!community.Equals("public"))
			{
				SendTo(Address, MakePacket(community, oid));
				return;
			}
			byte[] Packet = null;
			// The first lookup is outside the lock (getCache is a ConcurrentDictionary); the second,
			// inside it, keeps two threads from both adding the same OID.
			if (!getCache.TryGetValue(oid, out Packet))
			{
				lock (getCache)
				{
					if (!getCache.TryGetValue(oid, out Packet))
					{
						Packet = MakePacket(community, oid);
						getCache.TryAdd(oid, Packet);
					}
				}
			}
			else
				getCache_hit++;
			SendTo(Address, Packet);
		}

		// This transmits the a Get the oid passed in, using the IP address passed in.
		public void GetFast2(IPAddress Address, string oid, string community = null)
		{
			// A null community is the cached path and shares getCache with GetFast, so both must
			// build the same packet for an OID.
			if (community != null)
			{
				SendTo(Address, MakePacket(community, oid));
				return;
			}
			byte[] Packet = null;
			if (!getCache.TryGetValue(oid, out Packet))
			{
				lock (getCache)
				{
					if (!getCache.TryGetValue(oid, out Packet))
					{
						Packet = MakePacket(community, oid);
						getCache.TryAdd(oid, Packet);
					}
				}
			}
			else
				getCache_hit++;
			SendTo(Address, Packet);
		}

		// This transmits the a Get the oid list passed in, using the IP address passed in.
		public void Get(IPAddress Address, List<string> oids)
		{
			byte[] Packet = null;
			// Unlike GetFast this cache has no lock, and the packet is built with readPassword,
			// not a passed community.
			if (!getCacheList.TryGetValue(oids, out Packet))
			{
				List<TagOid> oid2Search = new List<TagOid>();
				foreach (string s in oids)
					oid2Search.Add(new TagOid(s, Resolver));
				SnmpMessage SnmpMsg = SnmpMessage.Get(oid2Search, readPassword, resolver);
				Packet = SnmpMsg.Encode();                // make the packet
				getCacheList.Add(oids, Packet);
			}
			else
				getCacheList_hit++;
			SendTo(Address, Packet);
		}

		// This transmits the a Get the oid passed in, using the IP address passed in.
		public void GetNext(IPAddress Address, string community, string oid, bool AddCache)
		{
			byte[] Packet = null;
			// The cache key is the community and the OID, so another community builds its own packet.
			if (!getNextCache.TryGetValue(community + " " + oid, out Packet))
			{
				TagOid oid2Search = new TagOid(oid, Resolver);             // add OID tag and insert OID
				SnmpMessage SnmpMsg = SnmpMessage.GetNext(oid2Search, community, resolver);
				Packet = SnmpMsg.Encode();                // make the packet
				if (AddCache)
					getNextCache.Add(community + " " + oid, Packet);
			}
			else
				getNextCache_hit++;
			SendTo(Address, Packet);
		}

		// This transmits the a Get the oid passed in, using the IP address passed in.
		public void GetNext(IPAddress Address, string community, string oid)
		{
			GetNext(Address, community, oid, false);
		}

		// This transmits the a Get the oid list passed in, using the IP address passed in.
		public void GetNext(IPAddress Address, List<string> oids, bool AddCache)
		{
			byte[] Packet = null;
			if (!getNextCacheList.TryGetValue(oids, out Packet))
			{
				List<TagOid> oid2Search = new List<TagOid>();
				foreach (string s in oids)
					oid2Search.Add(new TagOid(s, Resolver));
				SnmpMessage SnmpMsg = SnmpMessage.GetNext(oid2Search, readPassword, resolver);
				Packet = SnmpMsg.Encode();                // make the packet
				if (AddCache)
					getNextCacheList.Add(oids, Packet);
			}
			else
				getNextCacheList_hit++;
			SendTo(Address, Packet);
		}


		// This transmits a Set with the var binds passed in, using the IP address passed in.
		public void Set(IPAddress Address, string community, TagVarBinds binds)
		{
			byte[] Packet = null;

			SnmpMessage SnmpMsg = SnmpMessage.Set(binds, community);
			Packet = SnmpMsg.Encode();                // make the packet

			SendTo(Address, Packet);
		}

		// This transmits the a Get with the oid and value passed in, using the IP address passed in.
		public void Get(IPAddress Address, string community, TagVarBinds binds)
		{
			byte[] Packet = null;

			SnmpMessage SnmpMsg = SnmpMessage.Get(binds, community);
			Packet = SnmpMsg.Encode();                // make the packet

			SendTo(Address, Packet);
		}

		public void SetInt(IPAddress Address, string community, string oid, int value)
		{
			byte[] Packet = null;

			TagOid toid = new TagOid(oid, Resolver);
			TagInteger vint = new TagInteger(value);
			SnmpMessage SnmpMsg = SnmpMessage.Set(toid, vint, community);
			Packet = SnmpMsg.Encode();                // make the packet

			SendTo(Address, Packet);
		}
		public void SetIP(IPAddress Address, string community, string oid, string value)
		{
			byte[] Packet = null;

			TagOid toid = new TagOid(oid, Resolver);
			TagIpAddress vip = new TagIpAddress(value);
			SnmpMessage SnmpMsg = SnmpMessage.Set(toid, vip, community);
			Packet = SnmpMsg.Encode();                // make the packet

			SendTo(Address, Packet);
		}
		public void SetStr(IPAddress Address, string community, string oid, string value)
		{
			byte[] Packet = null;

			TagOid toid = new TagOid(oid, Resolver);
			TagString vstr = new TagString(value, true);
			SnmpMessage SnmpMsg = SnmpMessage.Set(toid, vstr, community);
			Packet = SnmpMsg.Encode();                // make the packet

			SendTo(Address, Packet);
		}

		public void GetNext(IPAddress Address, List<string> oids)
		{
			GetNext(Address, oids, false);
		}

		void IDisposable.Dispose()
		{
			stopServerLoop = true;
			if (snmpSocket != null)
			{
				snmpSocket.Close();
				snmpSocket = null;
			}
			// Gives the receive loop a moment to see the stop flag before Join.
			Thread.Sleep(10);
			if (MyThread != null)
				MyThread.Join();
			// Stops and joins the trap thread, which owns its own socket.
			TrapsEnabled = false;
		}
	}
}
