// Stand-in for the product's EncDec (not part of the first commit). The real class decrypts the
// hidden credentials (<encrypted-…> with <secret-key>) that DataReceiverWeb sends for UseWinLogin.
// This stand-in decodes nothing: it returns the text it is given.
namespace WELTERIX.JA.DataCollector.Config
{
	public static class EncDec
	{
		public static string Decrypt(string text, string key)
		{
			return text;
		}
	}
}
