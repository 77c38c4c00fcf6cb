using System;
using System.Collections.Generic;

namespace DalleVo.JetAdvice.DataCollector
{
	/// <summary>
	/// The OIDs a discover asks every answering device for.
	/// </summary>
	public class DiscoverOids : List<string>
	{
	}
}
