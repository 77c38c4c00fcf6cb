/*
 * Declares the callback signatures that hand a DiscoverReply or a TrapReply to a listener.
 */
using System;
using DalleVo.JetAdvice.Common;

namespace DalleVo.JetAdvice.DataCollector
{
	public delegate void DiscoverReplyEventHandler(object sender, DiscoverReply reply);

	public delegate void TrapReplyEventHandler(object sender, TrapReply reply);
}
