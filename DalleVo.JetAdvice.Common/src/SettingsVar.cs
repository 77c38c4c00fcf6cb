/*
 * Holds public string constants whose values name settings: client identity, three server URLs,
 * update, proxy, login, logging and culture options; code refers to these constants instead of
 * repeating the literals.
 */
namespace DalleVo.JetAdvice.Common
{
	public class SettingsVar
	{
		public const string CLIENT_GUID = "ClientGUID";
		public const string ACCOUNT_NAME= "AccountName";
		public const string CLIENT_IP="ClientIP";
		public const string CLIENT_NAME = "ClientName";
		public const string CLIENT_VERSION="ClientVersion";
		public const string SERVER_URL_1 = "ServerURL1";
		public const string SERVER_URL_2 ="ServerURL2";
		public const string SERVER_URL_3 ="ServerURL3";
		public const string AUTO_UPDATE ="AutoUpdate";
		/// <summary>
		/// The key string stays "UseProxy", without the suffix the constant's name carries.
		/// </summary>
		public const string USE_PROXY_OLD = "UseProxy";
	    public const string PROXY_ONLY_FOR_SERVICE = "ProxyOnlyForService";
        public const string PROXY_ADDRESS = "ProxyAddress";
		public const string PROXY_PORT = "ProxyPort";
		public const string USE_WINLOGIN = "UseWinLogin";
        public const string ENABLE_LOGGING = "EnableLogging";
        public const string SUPPRESS_SURVEILLANCE = "SuppressSurveillance";
        public const string CULTURE="Culture";
        public const string PROXY_AUTODETECT = "ProxyAutoDetect";
		/// <summary>
		/// Constants are static, so reading them needs no instance.
		/// </summary>
		public SettingsVar()
		{
		}
	}
}
