/*
 * Serializable currency code and name pair, settable only inside this assembly.
 */
using System.Runtime.Serialization;

namespace WELTERIX.Tools
{
	[DataContract]
	public struct Currency
	{
		[DataMember]
		public string Code { get; internal set; }

		[DataMember]
		public string Name { get; internal set; }
	}
}
