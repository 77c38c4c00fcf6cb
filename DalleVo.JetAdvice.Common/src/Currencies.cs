/*
 * Holds a fixed table of currency codes and display names in three static dictionaries keyed by
 * code. The static constructor calls InitCurrencies, which creates fresh dictionaries and passes
 * each entry to AddCurrency. AddCurrency keeps only entries flagged as shown and files each one
 * into All and into exactly one of Popular or NotPopular. The three properties return those
 * dictionaries, and each calls InitCurrencies again only if its field is still null. With the
 * table as written, All holds 34 entries, Popular holds EUR, GBP and USD, NotPopular holds the
 * other 31, and the entries flagged as not shown are never stored.
 */
namespace DalleVo.JetAdvice.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// A value type, so each dictionary stores its own copy of a Currency, and changing a copy read
    /// from one dictionary leaves the others unchanged. A default Currency has a null Code and a
    /// null Name.
    /// </summary>
    public struct Currency
    {
        /// <summary>
        /// AddCurrency also uses this as the dictionary key, so it must be unique across the shown
        /// entries. The setter is internal, so only code in this assembly can assign it.
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// Display text only: it plays no part in lookups and need not be unique.
        /// </summary>
        public string Name { get; internal set; }
    }

    /// <summary>
    /// Callers look a currency up by its code, for example All["USD"]. Keys use the default string
    /// comparer, which is case-sensitive, so "usd" is not found and the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public static class Currencies
    {
        /// <summary>
        /// Every shown currency, popular or not, which makes it the union of _Popular and
        /// _NotPopular.
        /// </summary>
        private static Dictionary<string, Currency> _All;

        /// <summary>
        /// Shown currencies flagged popular; it never shares a key with _NotPopular.
        /// </summary>
        private static Dictionary<string, Currency> _Popular;

        /// <summary>
        /// Shown currencies not flagged popular.
        /// </summary>
        private static Dictionary<string, Currency> _NotPopular;

        // The type initializer runs once, before any thread reads the dictionaries.
        static Currencies()
        {
            // If InitCurrencies throws here, for example on a duplicated shown code, the runtime
            // wraps the error in a TypeInitializationException and every later use of the class
            // fails the same way.
            InitCurrencies();
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so an entry a caller adds or removes is
        /// seen by every other caller of All. Popular and NotPopular are separate dictionaries and
        /// do not follow such a change.
        /// </summary>
        public static Dictionary<string, Currency> All
        {
            get
            {
                // InitCurrencies replaces all three dictionaries, not only this one, so running it
                // here also discards any changes callers made to Popular and NotPopular.
                if (_All == null)
                {
                    InitCurrencies();
                }

                return _All;
            }
        }

        /// <summary>
        /// Holds copies of the same Currency values as the matching entries in All; for the current
        /// table that is EUR, GBP and USD.
        /// </summary>
        public static Dictionary<string, Currency> Popular
        {
            get
            {
                if (_Popular == null)
                {
                    InitCurrencies();
                }

                return _Popular;
            }
        }

        /// <summary>
        /// Together with Popular this covers every key in All exactly once, so a caller can list
        /// Popular and then NotPopular without missing or repeating a currency.
        /// </summary>
        public static Dictionary<string, Currency> NotPopular
        {
            get
            {
                if (_NotPopular == null)
                {
                    InitCurrencies();
                }

                return _NotPopular;
            }
        }

        /// <summary>
        /// The three dictionaries must be created before the first AddCurrency call, because
        /// AddCurrency writes straight into the fields and would throw NullReferenceException on a
        /// null one. AddCurrency stores entries with Dictionary.Add, so listing the same code twice
        /// among shown entries throws ArgumentException and stops the build.
        /// </summary>
        private static void InitCurrencies()
        {
            // New instances on every run, so a repeated call starts from empty and the Add calls
            // below cannot collide with keys from an earlier run. Readers still holding the old
            // dictionaries keep seeing the old contents.
            _All = new Dictionary<string, Currency>();
            _Popular = new Dictionary<string, Currency>();
            _NotPopular = new Dictionary<string, Currency>();

            //supported by us
            AddCurrency("ARS", "Argentine Peso", true, false);
            // Entries in this block pass show as true, so each one lands in All, and the fourth
            // argument then picks Popular or NotPopular.
            AddCurrency("AUD", "Australian Dollar", true, false);
            AddCurrency("BGN", "Bulgarian Lev", true, false);
            AddCurrency("BRL", "Brazilian Real", true, false);
            AddCurrency("CAD", "Canadian Dollar", true, false);
            AddCurrency("CHF", "Swiss Franc", true, false);
            AddCurrency("CNY", "Chinese Yuan Renminbi", true, false);
            AddCurrency("CZK", "Czech Koruna", true, false);
            AddCurrency("DKK", "Danish Krone", true, false);
            // EUR, GBP and USD are the only entries with popular set to true, which makes them the
            // whole of Popular. Setting another entry's fourth argument to true moves it from
            // NotPopular to Popular.
            AddCurrency("EUR", "Euro", true, true);
            AddCurrency("GBP", "British Pound", true, true);
            AddCurrency("HKD", "Hong Kong Dollar", true, false);
            AddCurrency("HRK", "Croatian Kuna", true, false);
            AddCurrency("HUF", "Hungarian Forint", true, false);
            AddCurrency("IDR", "Indonesian Rupiah", true, false);
            AddCurrency("ILS", "Israeli Shekel", true, false);
            AddCurrency("INR", "Indian Rupee", true, false);
            AddCurrency("JPY", "Japanese Yen", true, false);
            AddCurrency("KRW", "South Korean Won", true, false);
            AddCurrency("LTL", "Lithuanian Litas", true, false);
            AddCurrency("LVL", "Latvian Lat", true, false);
            AddCurrency("MYR", "Malaysian Ringgit", true, false);
            AddCurrency("NZD", "New Zealand Dollar", true, false);
            AddCurrency("PHP", "Philippine Peso", true, false);
            AddCurrency("PLN", "Polish Zloty", true, false);
            AddCurrency("RON", "Romanian New Leu", true, false);
            AddCurrency("RUB", "Russian Ruble", true, false);
            AddCurrency("SEK", "Swedish Krona", true, false);
            AddCurrency("SGD", "Singapore Dollar", true, false);
            AddCurrency("THB", "Thai Baht", true, false);
            AddCurrency("TRY", "Turkish Lira", true, false);
            AddCurrency("USD", "US Dollar", true, true);
            AddCurrency("ZAR", "South African Rand", true, false);
            // Its place after ZAR does not matter for lookups, which go by key.
            AddCurrency("NOK", "Norwegian Krone", true, false);

            //all other
            AddCurrency("AED", "Emirati Dirham", false, false);
            // Like AED above, every entry from here on passes show as false, so AddCurrency
            // returns without storing it and the popular argument is never read. None of these
            // codes can be found in any of the three dictionaries. Changing show to true for one
            // of them adds it to All and NotPopular.
            AddCurrency("AFN", "Afghan Afghani", false, false);
            AddCurrency("ALL", "Albanian Lek", false, false);
            AddCurrency("AMD", "Armenian Dram", false, false);
            AddCurrency("ANG", "Dutch Guilder", false, false);
            AddCurrency("AOA", "Angolan Kwanza", false, false);
            AddCurrency("AWG", "Aruban or Dutch Guilder", false, false);
            AddCurrency("AZN", "Azerbaijani New Manat", false, false);
            AddCurrency("BAM", "Bosnian Convertible Marka", false, false);
            AddCurrency("BBD", "Barbadian or Bajan Dollar", false, false);
            AddCurrency("BDT", "Bangladeshi Taka", false, false);
            AddCurrency("BHD", "Bahraini Dinar", false, false);
            AddCurrency("BIF", "Burundian Franc", false, false);
            AddCurrency("BMD", "Bermudian Dollar", false, false);
            AddCurrency("BND", "Bruneian Dollar", false, false);
            AddCurrency("BOB", "Bolivian Boliviano", false, false);
            AddCurrency("BSD", "Bahamian Dollar", false, false);
            AddCurrency("BTN", "Bhutanese Ngultrum", false, false);
            AddCurrency("BWP", "Botswana Pula", false, false);
            AddCurrency("BYR", "Belarusian Ruble", false, false);
            AddCurrency("BZD", "Belizean Dollar", false, false);
            AddCurrency("CDF", "Congolese Franc", false, false);
            AddCurrency("CLP", "Chilean Peso", false, false);
            AddCurrency("COP", "Colombian Peso", false, false);
            AddCurrency("CRC", "Costa Rican Colon", false, false);
            AddCurrency("CUC", "Cuban Convertible Peso", false, false);
            AddCurrency("CUP", "Cuban Peso", false, false);
            AddCurrency("CVE", "Cape Verdean Escudo", false, false);
            AddCurrency("DJF", "Djiboutian Franc", false, false);
            AddCurrency("DOP", "Dominican Peso", false, false);
            AddCurrency("DZD", "Algerian Dinar", false, false);
            AddCurrency("EGP", "Egyptian Pound", false, false);
            AddCurrency("ERN", "Eritrean Nakfa", false, false);
            AddCurrency("ETB", "Ethiopian Birr", false, false);
            AddCurrency("FJD", "Fijian Dollar", false, false);
            AddCurrency("FKP", "Falkland Island Pound", false, false);
            AddCurrency("GEL", "Georgian Lari", false, false);
            AddCurrency("GGP", "Guernsey Pound", false, false);
            AddCurrency("GHS", "Ghanaian Cedi", false, false);
            AddCurrency("GIP", "Gibraltar Pound", false, false);
            AddCurrency("GMD", "Gambian Dalasi", false, false);
            AddCurrency("GNF", "Guinean Franc", false, false);
            AddCurrency("GTQ", "Guatemalan Quetzal", false, false);
            AddCurrency("GYD", "Guyanese Dollar", false, false);
            AddCurrency("HNL", "Honduran Lempira", false, false);
            AddCurrency("HTG", "Haitian Gourde", false, false);
            AddCurrency("IMP", "Isle of Man Pound", false, false);
            AddCurrency("IQD", "Iraqi Dinar", false, false);
            AddCurrency("IRR", "Iranian Rial", false, false);
            AddCurrency("ISK", "Icelandic Krona", false, false);
            AddCurrency("JEP", "Jersey Pound", false, false);
            AddCurrency("JMD", "Jamaican Dollar", false, false);
            AddCurrency("JOD", "Jordanian Dinar", false, false);
            AddCurrency("KES", "Kenyan Shilling", false, false);
            AddCurrency("KGS", "Kyrgyzstani Som", false, false);
            AddCurrency("KHR", "Cambodian Riel", false, false);
            AddCurrency("KMF", "Comoran Franc", false, false);
            AddCurrency("KPW", "North Korean Won", false, false);
            AddCurrency("KWD", "Kuwaiti Dinar", false, false);
            AddCurrency("KYD", "Caymanian Dollar", false, false);
            AddCurrency("KZT", "Kazakhstani Tenge", false, false);
            AddCurrency("LAK", "Lao or Laotian Kip", false, false);
            AddCurrency("LBP", "Lebanese Pound", false, false);
            AddCurrency("LKR", "Sri Lankan Rupee", false, false);
            AddCurrency("LRD", "Liberian Dollar", false, false);
            AddCurrency("LSL", "Basotho Loti", false, false);
            AddCurrency("LYD", "Libyan Dinar", false, false);
            AddCurrency("MAD", "Moroccan Dirham", false, false);
            AddCurrency("MDL", "Moldovan Leu", false, false);
            AddCurrency("MGA", "Malagasy Ariary", false, false);
            AddCurrency("MKD", "Macedonian Denar", false, false);
            AddCurrency("MMK", "Burmese Kyat", false, false);
            AddCurrency("MNT", "Mongolian Tughrik", false, false);
            AddCurrency("MOP", "Macau Pataca", false, false);
            AddCurrency("MRO", "Mauritanian Ouguiya", false, false);
            AddCurrency("MUR", "Mauritian Rupee", false, false);
            AddCurrency("MVR", "Maldivian Rufiyaa", false, false);
            AddCurrency("MWK", "Malawian Kwacha", false, false);
            AddCurrency("MXN", "Mexican Peso", false, false);
            AddCurrency("MZN", "Mozambican Metical", false, false);
            AddCurrency("NAD", "Namibian Dollar", false, false);
            AddCurrency("NGN", "Nigerian Naira", false, false);
            AddCurrency("NIO", "Nicaraguan Cordoba", false, false);
            AddCurrency("NPR", "Nepalese Rupee", false, false);
            AddCurrency("OMR", "Omani Rial", false, false);
            AddCurrency("PAB", "Panamanian Balboa", false, false);
            AddCurrency("PEN", "Peruvian Nuevo Sol", false, false);
            AddCurrency("PGK", "Papua New Guinean Kina", false, false);
            AddCurrency("PKR", "Pakistani Rupee", false, false);
            AddCurrency("PYG", "Paraguayan Guarani", false, false);
            AddCurrency("QAR", "Qatari Riyal", false, false);
            AddCurrency("RSD", "Serbian Dinar", false, false);
            AddCurrency("RWF", "Rwandan Franc", false, false);
            AddCurrency("SAR", "Saudi or Saudi Arabian Riyal", false, false);
            AddCurrency("SBD", "Solomon Islander Dollar", false, false);
            AddCurrency("SCR", "Seychellois Rupee", false, false);
            AddCurrency("SDG", "Sudanese Pound", false, false);
            AddCurrency("SHP", "Saint Helenian Pound", false, false);
            AddCurrency("SLL", "Sierra Leonean Leone", false, false);
            AddCurrency("SOS", "Somali Shilling", false, false);
            AddCurrency("SPL", "Seborgan Luigino", false, false);
            AddCurrency("SRD", "Surinamese Dollar", false, false);
            AddCurrency("STD", "Sao Tome Dobra", false, false);
            AddCurrency("SVC", "Salvadoran Colon", false, false);
            AddCurrency("SYP", "Syrian Pound", false, false);
            AddCurrency("SZL", "Swazi Lilangeni", false, false);
            AddCurrency("TJS", "Tajikistani Somoni", false, false);
            AddCurrency("TMT", "Turkmenistani Manat", false, false);
            AddCurrency("TND", "Tunisian Dinar", false, false);
            AddCurrency("TOP", "Tongan Pa'anga", false, false);
            AddCurrency("TTD", "Trinidadian Dollar", false, false);
            AddCurrency("TVD", "Tuvaluan Dollar", false, false);
            AddCurrency("TWD", "Taiwan New Dollar", false, false);
            AddCurrency("TZS", "Tanzanian Shilling", false, false);
            AddCurrency("UAH", "Ukrainian Hryvna", false, false);
            AddCurrency("UGX", "Ugandan Shilling", false, false);
            AddCurrency("UYU", "Uruguayan Peso", false, false);
            AddCurrency("UZS", "Uzbekistani Som", false, false);
            AddCurrency("VEF", "Venezuelan Bolivar Fuerte", false, false);
            AddCurrency("VND", "Vietnamese Dong", false, false);
            AddCurrency("VUV", "Ni-Vanuatu Vatu", false, false);
            AddCurrency("WST", "Samoan Tala", false, false);
            AddCurrency("XAF", "Central African CFA Franc BEAC", false, false);
            // AddCurrency treats every code as an opaque string key, so metal codes such as XAG
            // and XAU are handled the same way as national currencies.
            AddCurrency("XAG", "Silver Ounce", false, false);
            AddCurrency("XAU", "Gold Ounce", false, false);
            AddCurrency("XCD", "East Caribbean Dollar", false, false);
            AddCurrency("XDR", "IMF Special Drawing Rights", false, false);
            AddCurrency("XOF", "CFA Franc", false, false);
            AddCurrency("XPD", "Palladium Ounce", false, false);
            AddCurrency("XPF", "CFP Franc", false, false);
            AddCurrency("XPT", "Platinum Ounce", false, false);
            AddCurrency("YER", "Yemeni Rial", false, false);
            AddCurrency("ZMK", "Zambian Kwacha", false, false);
            // After this last call the three dictionaries are complete, and nothing else in this
            // class writes to them.
            AddCurrency("ZWD", "Zimbabwean Dollar", false, false);
        }

        /// <summary>
        /// show decides whether the entry is kept at all, and popular matters only when show is
        /// true. For example, USD with true, true goes into _All and _Popular; CAD with true, false
        /// goes into _All and _NotPopular; AED with false, false is dropped.
        /// </summary>
        private static void AddCurrency(string code, string name, bool show, bool popular)
        {
            if (show)
            {
                // One value is built once and added to two dictionaries; because Currency is a
                // struct, each dictionary holds its own copy.
                Currency newCurrency = new Currency { Code = code, Name = name };

                // This Add runs before the popular split, so if the code is already in _All the
                // ArgumentException is thrown before either split dictionary is touched, and the
                // three stay consistent.
                _All.Add(newCurrency.Code, newCurrency);

                // The if and else put the entry into exactly one of the two split dictionaries,
                // which keeps _All equal to their union.
                if (popular)
                {
                    _Popular.Add(newCurrency.Code, newCurrency);
                }
                else
                {
                    _NotPopular.Add(newCurrency.Code, newCurrency);
                }
            }
        }

    }
}
