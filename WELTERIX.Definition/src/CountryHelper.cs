/*
 * Maps each Country_Values member to three pieces of text: a two-letter code, a three-letter code
 * and an English short name, each through its own static switch. The three methods share no state
 * and can be called in any order, because each is a pure lookup from one enum value to one string
 * literal. The switches list the members in the same order, so a row in one can be matched against
 * the same row in the others. Values a switch does not list throw NotImplementedException instead
 * of returning text, and only the short-name method answers _NotDefined, with "N/A".
 */
using System;

namespace WELTERIX.Definition
{
    /// <summary>
    /// Helper class
    /// </summary>
    public static class CountryHelper
    {
        /// <summary>
        /// Gets the country iso_3166_1_alpha2.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public static string GetCountryISO_3166_1_Alpha2(Country_Values value)
        {
            // The empty start value is never returned. Every case that breaks assigns a code
            // first, and default throws.
            string Return = "";
            // The match is on the enum member, not on its name text. Renaming a member keeps its
            // mapping, but reordering or renumbering the enum does not change any result here.
            switch (value)
            {
                // Each case is a braced block that sets Return and then breaks. C# forbids falling
                // from one case into the next, so the break cannot be dropped to let rows share a
                // result. Tracing Afghanistan: the switch matches this label, Return becomes "AF",
                // break leaves the switch, and the method returns "AF" without looking at any
                // other row.
                case Country_Values.Afghanistan:			{Return ="AF" ; break ; }	
                // The local is named Return with a capital R, which C# accepts because identifiers
                // are case-sensitive and only the lower-case return is a keyword. ÅlandIslands
                // sits here as if it began with a plain A. Its place in the switch has no effect
                // on the result, because a switch on an enum matches by value, not by position.
                case Country_Values.ÅlandIslands: { Return = "AX"; break; }
                case Country_Values.Albania: { Return = "AL"; break; }
                // Algeria shows that a code need not start with the first letter of the English
                // name: it is "DZ" here and "DZA" in the alpha-3 table. A code therefore cannot be
                // derived from the member name and has to come from the row written for that
                // member.
                case Country_Values.Algeria: { Return = "DZ"; break; }
                case Country_Values.AmericanSamoa: { Return = "AS"; break; }
                case Country_Values.Andorra: { Return = "AD"; break; }
                case Country_Values.Angola: { Return = "AO"; break; }
                case Country_Values.Anguilla: { Return = "AI"; break; }
                // Antarctica and territories such as BouvetIsland get codes on the same footing as
                // states. All three methods return text for these members, so a caller cannot pick
                // out states by checking which calls succeed.
                case Country_Values.Antarctica: { Return = "AQ"; break; }
                case Country_Values.AntiguaandBarbuda: { Return = "AG"; break; }
                case Country_Values.Argentina: { Return = "AR"; break; }
                case Country_Values.Armenia: { Return = "AM"; break; }
                case Country_Values.Aruba: { Return = "AW"; break; }
                case Country_Values.Australia: { Return = "AU"; break; }
                case Country_Values.Austria: { Return = "AT"; break; }
                case Country_Values.Azerbaijan: { Return = "AZ"; break; }
                // Bahamas gives "BS" and Bahrain gives "BH", so neighbouring English names do not
                // give neighbouring codes. Each row is an independent literal, and a typo in one
                // row affects only that member.
                case Country_Values.Bahamas: { Return = "BS"; break; }
                case Country_Values.Bahrain: { Return = "BH"; break; }
                case Country_Values.Bangladesh: { Return = "BD"; break; }
                case Country_Values.Barbados: { Return = "BB"; break; }
                case Country_Values.Belarus: { Return = "BY"; break; }
                case Country_Values.Belgium: { Return = "BE"; break; }
                case Country_Values.Belize: { Return = "BZ"; break; }
                case Country_Values.Benin: { Return = "BJ"; break; }
                case Country_Values.Bermuda: { Return = "BM"; break; }
                case Country_Values.Bhutan: { Return = "BT"; break; }
                // The long member names drop the spaces and punctuation of the display name. The
                // short-name switch gives "Bolivia (Plurinational State of)" for this member,
                // while this table gives only "BO". The member name, the code and the display text
                // are three separate literals kept in step only by hand.
                case Country_Values.BoliviaPlurinationalStateof: { Return = "BO"; break; }
                case Country_Values.BonaireSintEustatiusandSaba: { Return = "BQ"; break; }
                case Country_Values.BosniaandHerzegovina: { Return = "BA"; break; }
                case Country_Values.Botswana: { Return = "BW"; break; }
                case Country_Values.BouvetIsland: { Return = "BV"; break; }
                case Country_Values.Brazil: { Return = "BR"; break; }
                // BritishIndianOceanTerritory is filed under B by its name but gets "IO". The
                // switch follows the English member names, so the codes are not sorted, and
                // finding the row for a given code means scanning the whole switch.
                case Country_Values.BritishIndianOceanTerritory: { Return = "IO"; break; }
                case Country_Values.BruneiDarussalam: { Return = "BN"; break; }
                case Country_Values.Bulgaria: { Return = "BG"; break; }
                case Country_Values.BurkinaFaso: { Return = "BF"; break; }
                case Country_Values.Burundi: { Return = "BI"; break; }
                case Country_Values.CaboVerde: { Return = "CV"; break; }
                // Cambodia returns "KH". It is one of several rows under C whose code starts with
                // another letter, together with CaymanIslands "KY", Chad "TD" and Comoros "KM".
                // Any reverse lookup from a code to a member cannot rely on the first letter of
                // the member name.
                case Country_Values.Cambodia: { Return = "KH"; break; }
                case Country_Values.Cameroon: { Return = "CM"; break; }
                case Country_Values.Canada: { Return = "CA"; break; }
                case Country_Values.CaymanIslands: { Return = "KY"; break; }
                case Country_Values.CentralAfricanRepublic: { Return = "CF"; break; }
                case Country_Values.Chad: { Return = "TD"; break; }
                case Country_Values.Chile: { Return = "CL"; break; }
                case Country_Values.China: { Return = "CN"; break; }
                case Country_Values.ChristmasIsland: { Return = "CX"; break; }
                case Country_Values.CocosKeelingIslands: { Return = "CC"; break; }
                case Country_Values.Colombia: { Return = "CO"; break; }
                case Country_Values.Comoros: { Return = "KM"; break; }
                // Congo and CongoDemocraticRepublicofthe are two members with two codes, "CG" and
                // "CD". Their names differ only by a suffix, so an edit here must be made on the
                // right label, or the two members swap codes without any compile error.
                case Country_Values.Congo: { Return = "CG"; break; }
                case Country_Values.CongoDemocraticRepublicofthe: { Return = "CD"; break; }
                case Country_Values.CookIslands: { Return = "CK"; break; }
                case Country_Values.CostaRica: { Return = "CR"; break; }
                // The ô in this member name is part of the identifier, as are the letters in
                // ÅlandIslands, Curaçao, Réunion and SaintBarthélemy. C# allows such letters in
                // names, but the source must be read in the encoding it was saved in. If these
                // letters are mangled, the case no longer names an enum member and the file stops
                // compiling.
                case Country_Values.CôtedIvoire: { Return = "CI"; break; }
                case Country_Values.Croatia: { Return = "HR"; break; }
                case Country_Values.Cuba: { Return = "CU"; break; }
                case Country_Values.Curaçao: { Return = "CW"; break; }
                case Country_Values.Cyprus: { Return = "CY"; break; }
                // Each row assigns a constant, so the method allocates nothing and has no side
                // effects. Repeated calls with the same member return the same literal, which lets
                // callers use the result as a fixed key for that member.
                case Country_Values.CzechRepublic: { Return = "CZ"; break; }
                case Country_Values.Denmark: { Return = "DK"; break; }
                case Country_Values.Djibouti: { Return = "DJ"; break; }
                case Country_Values.Dominica: { Return = "DM"; break; }
                case Country_Values.DominicanRepublic: { Return = "DO"; break; }
                case Country_Values.Ecuador: { Return = "EC"; break; }
                case Country_Values.Egypt: { Return = "EG"; break; }
                // ElSalvador gets "SV" here and "SLV" in alpha-3, so the three-letter code is not
                // simply the two letters plus one. A check that each alpha-3 code begins with its
                // alpha-2 code would fail on this row, so that check cannot be used to validate
                // the tables.
                case Country_Values.ElSalvador: { Return = "SV"; break; }
                case Country_Values.EquatorialGuinea: { Return = "GQ"; break; }
                case Country_Values.Eritrea: { Return = "ER"; break; }
                case Country_Values.Estonia: { Return = "EE"; break; }
                case Country_Values.Ethiopia: { Return = "ET"; break; }
                // The bracketed part of the display name, "(Malvinas)", is folded into the member
                // name without the brackets, while the code here stays "FK". Only the short-name
                // switch carries the brackets, so code lookups are untouched by display
                // formatting.
                case Country_Values.FalklandIslandsMalvinas: { Return = "FK"; break; }
                case Country_Values.FaroeIslands: { Return = "FO"; break; }
                case Country_Values.Fiji: { Return = "FJ"; break; }
                case Country_Values.Finland: { Return = "FI"; break; }
                case Country_Values.France: { Return = "FR"; break; }
                // FrenchGuiana "GF", FrenchPolynesia "PF" and FrenchSouthernTerritories "TF" are
                // filed under F by name but take codes starting with other letters. The shared
                // French prefix in the member names has no bearing on their codes.
                case Country_Values.FrenchGuiana: { Return = "GF"; break; }
                case Country_Values.FrenchPolynesia: { Return = "PF"; break; }
                case Country_Values.FrenchSouthernTerritories: { Return = "TF"; break; }
                case Country_Values.Gabon: { Return = "GA"; break; }
                case Country_Values.Gambia: { Return = "GM"; break; }
                case Country_Values.Georgia: { Return = "GE"; break; }
                // The code need not share letters with the member name. Germany gives "DE" here
                // and "DEU" in the alpha-3 method.
                case Country_Values.Germany: { Return = "DE"; break; }
                case Country_Values.Ghana: { Return = "GH"; break; }
                case Country_Values.Gibraltar: { Return = "GI"; break; }
                case Country_Values.Greece: { Return = "GR"; break; }
                case Country_Values.Greenland: { Return = "GL"; break; }
                case Country_Values.Grenada: { Return = "GD"; break; }
                case Country_Values.Guadeloupe: { Return = "GP"; break; }
                case Country_Values.Guam: { Return = "GU"; break; }
                case Country_Values.Guatemala: { Return = "GT"; break; }
                case Country_Values.Guernsey: { Return = "GG"; break; }
                case Country_Values.Guinea: { Return = "GN"; break; }
                case Country_Values.GuineaBissau: { Return = "GW"; break; }
                case Country_Values.Guyana: { Return = "GY"; break; }
                case Country_Values.Haiti: { Return = "HT"; break; }
                case Country_Values.HeardIslandandMcDonaldIslands: { Return = "HM"; break; }
                // HolySee maps to "VA" here, to "VAT" in the alpha-3 switch and to "Holy See" in
                // the short-name switch. Someone searching this file for a code such as "VA" finds
                // the row under H, not under V.
                case Country_Values.HolySee: { Return = "VA"; break; }
                case Country_Values.Honduras: { Return = "HN"; break; }
                // HongKong "HK" and Macao "MO" are members of their own, separate from China "CN".
                // The method treats them as independent values and returns their own codes, never
                // China's.
                case Country_Values.HongKong: { Return = "HK"; break; }
                case Country_Values.Hungary: { Return = "HU"; break; }
                case Country_Values.Iceland: { Return = "IS"; break; }
                case Country_Values.India: { Return = "IN"; break; }
                case Country_Values.Indonesia: { Return = "ID"; break; }
                case Country_Values.IranIslamicRepublicof: { Return = "IR"; break; }
                case Country_Values.Iraq: { Return = "IQ"; break; }
                case Country_Values.Ireland: { Return = "IE"; break; }
                case Country_Values.IsleofMan: { Return = "IM"; break; }
                case Country_Values.Israel: { Return = "IL"; break; }
                case Country_Values.Italy: { Return = "IT"; break; }
                case Country_Values.Jamaica: { Return = "JM"; break; }
                case Country_Values.Japan: { Return = "JP"; break; }
                case Country_Values.Jersey: { Return = "JE"; break; }
                case Country_Values.Jordan: { Return = "JO"; break; }
                case Country_Values.Kazakhstan: { Return = "KZ"; break; }
                case Country_Values.Kenya: { Return = "KE"; break; }
                case Country_Values.Kiribati: { Return = "KI"; break; }
                // The two Korea members differ only in the words between Korea and Republicof, and
                // give "KP" and "KR" here. Swapping the two labels by mistake would still compile,
                // so these rows need care when they are edited.
                case Country_Values.KoreaDemocraticPeoplesRepublicof: { Return = "KP"; break; }
                case Country_Values.KoreaRepublicof: { Return = "KR"; break; }
                case Country_Values.Kuwait: { Return = "KW"; break; }
                case Country_Values.Kyrgyzstan: { Return = "KG"; break; }
                // Member names drop apostrophes as well as spaces. LaoPeoplesDemocraticRepublic
                // stands for "Lao People's Democratic Republic" in the short-name switch, while
                // this row returns just "LA".
                case Country_Values.LaoPeoplesDemocraticRepublic: { Return = "LA"; break; }
                case Country_Values.Latvia: { Return = "LV"; break; }
                case Country_Values.Lebanon: { Return = "LB"; break; }
                case Country_Values.Lesotho: { Return = "LS"; break; }
                case Country_Values.Liberia: { Return = "LR"; break; }
                case Country_Values.Libya: { Return = "LY"; break; }
                case Country_Values.Liechtenstein: { Return = "LI"; break; }
                case Country_Values.Lithuania: { Return = "LT"; break; }
                case Country_Values.Luxembourg: { Return = "LU"; break; }
                case Country_Values.Macao: { Return = "MO"; break; }
                // The long wording sits in the member name, not in the code, which here is "MK".
                // If the display text changes, only the short-name row has to change, and this
                // code row can stay as it is.
                case Country_Values.MacedoniatheformerYugoslavRepublicof: { Return = "MK"; break; }
                case Country_Values.Madagascar: { Return = "MG"; break; }
                case Country_Values.Malawi: { Return = "MW"; break; }
                case Country_Values.Malaysia: { Return = "MY"; break; }
                case Country_Values.Maldives: { Return = "MV"; break; }
                case Country_Values.Mali: { Return = "ML"; break; }
                case Country_Values.Malta: { Return = "MT"; break; }
                case Country_Values.MarshallIslands: { Return = "MH"; break; }
                case Country_Values.Martinique: { Return = "MQ"; break; }
                case Country_Values.Mauritania: { Return = "MR"; break; }
                case Country_Values.Mauritius: { Return = "MU"; break; }
                // Mayotte is filed under M but its code is "YT". Likewise NorthernMarianaIslands
                // gives "MP" and Samoa gives "WS". The codes do not follow the order of the
                // switch, which is why the tables are read by member name and not by code.
                case Country_Values.Mayotte: { Return = "YT"; break; }
                case Country_Values.Mexico: { Return = "MX"; break; }
                case Country_Values.MicronesiaFederatedStatesof: { Return = "FM"; break; }
                case Country_Values.MoldovaRepublicof: { Return = "MD"; break; }
                case Country_Values.Monaco: { Return = "MC"; break; }
                case Country_Values.Mongolia: { Return = "MN"; break; }
                case Country_Values.Montenegro: { Return = "ME"; break; }
                case Country_Values.Montserrat: { Return = "MS"; break; }
                case Country_Values.Morocco: { Return = "MA"; break; }
                case Country_Values.Mozambique: { Return = "MZ"; break; }
                case Country_Values.Myanmar: { Return = "MM"; break; }
                case Country_Values.Namibia: { Return = "NA"; break; }
                case Country_Values.Nauru: { Return = "NR"; break; }
                case Country_Values.Nepal: { Return = "NP"; break; }
                // Netherlands gives "NL" here and "NLD" in alpha-3, the common pattern where the
                // three-letter code extends the two-letter one. The rows that break this pattern
                // are spelled out individually like every other row, so neither table can be
                // computed from the other.
                case Country_Values.Netherlands: { Return = "NL"; break; }
                case Country_Values.NewCaledonia: { Return = "NC"; break; }
                case Country_Values.NewZealand: { Return = "NZ"; break; }
                case Country_Values.Nicaragua: { Return = "NI"; break; }
                // Niger "NE" and Nigeria "NG" have names where one starts with the other. The
                // switch matches whole enum values, so there is no prefix ambiguity, and these two
                // rows could change places without changing either result.
                case Country_Values.Niger: { Return = "NE"; break; }
                case Country_Values.Nigeria: { Return = "NG"; break; }
                case Country_Values.Niue: { Return = "NU"; break; }
                case Country_Values.NorfolkIsland: { Return = "NF"; break; }
                case Country_Values.NorthernMarianaIslands: { Return = "MP"; break; }
                case Country_Values.Norway: { Return = "NO"; break; }
                case Country_Values.Oman: { Return = "OM"; break; }
                case Country_Values.Pakistan: { Return = "PK"; break; }
                case Country_Values.Palau: { Return = "PW"; break; }
                // PalestineStateof returns "PS". The codes contain only capital letters, so unlike
                // several display names they need no quoting when written into delimited text.
                case Country_Values.PalestineStateof: { Return = "PS"; break; }
                case Country_Values.Panama: { Return = "PA"; break; }
                case Country_Values.PapuaNewGuinea: { Return = "PG"; break; }
                case Country_Values.Paraguay: { Return = "PY"; break; }
                case Country_Values.Peru: { Return = "PE"; break; }
                case Country_Values.Philippines: { Return = "PH"; break; }
                case Country_Values.Pitcairn: { Return = "PN"; break; }
                case Country_Values.Poland: { Return = "PL"; break; }
                case Country_Values.Portugal: { Return = "PT"; break; }
                case Country_Values.PuertoRico: { Return = "PR"; break; }
                case Country_Values.Qatar: { Return = "QA"; break; }
                // Réunion returns "RE" in plain letters, and the accent lives only in the member
                // name and the short name. The code tables contain only the letters A to Z,
                // whatever the spelling of the member.
                case Country_Values.Réunion: { Return = "RE"; break; }
                case Country_Values.Romania: { Return = "RO"; break; }
                case Country_Values.RussianFederation: { Return = "RU"; break; }
                case Country_Values.Rwanda: { Return = "RW"; break; }
                // The Saint rows are grouped together by name, yet their codes are spread over BL,
                // SH, KN, LC, MF, PM and VC. SaintMartinFrenchpart "MF" and SintMaartenDutchpart
                // "SX" are different members with different codes.
                case Country_Values.SaintBarthélemy: { Return = "BL"; break; }
                case Country_Values.SaintHelenaAscensionandTristandaCunha: { Return = "SH"; break; }
                case Country_Values.SaintKittsandNevis: { Return = "KN"; break; }
                case Country_Values.SaintLucia: { Return = "LC"; break; }
                case Country_Values.SaintMartinFrenchpart: { Return = "MF"; break; }
                case Country_Values.SaintPierreandMiquelon: { Return = "PM"; break; }
                case Country_Values.SaintVincentandtheGrenadines: { Return = "VC"; break; }
                case Country_Values.Samoa: { Return = "WS"; break; }
                case Country_Values.SanMarino: { Return = "SM"; break; }
                case Country_Values.SaoTomeandPrincipe: { Return = "ST"; break; }
                case Country_Values.SaudiArabia: { Return = "SA"; break; }
                case Country_Values.Senegal: { Return = "SN"; break; }
                // Serbia gives "RS", not a code starting with S, and Montenegro gives "ME". Each
                // row holds its own literal, so changing one member's code cannot change any other
                // member's result.
                case Country_Values.Serbia: { Return = "RS"; break; }
                case Country_Values.Seychelles: { Return = "SC"; break; }
                case Country_Values.SierraLeone: { Return = "SL"; break; }
                case Country_Values.Singapore: { Return = "SG"; break; }
                case Country_Values.SintMaartenDutchpart: { Return = "SX"; break; }
                case Country_Values.Slovakia: { Return = "SK"; break; }
                case Country_Values.Slovenia: { Return = "SI"; break; }
                case Country_Values.SolomonIslands: { Return = "SB"; break; }
                case Country_Values.Somalia: { Return = "SO"; break; }
                // SouthAfrica returns "ZA" and SouthGeorgiaandtheSouthSandwichIslands returns
                // "GS". Members that share the word South in their names share nothing in their
                // codes, so grouping by name prefix tells nothing about the codes.
                case Country_Values.SouthAfrica: { Return = "ZA"; break; }
                case Country_Values.SouthGeorgiaandtheSouthSandwichIslands: { Return = "GS"; break; }
                case Country_Values.SouthSudan: { Return = "SS"; break; }
                // Tracing Spain through all three methods: this switch sets Return to "ES" and
                // returns it, the alpha-3 switch returns "ESP", and the short-name switch returns
                // "Spain". The three calls are independent, so a caller that needs all three makes
                // three calls with the same enum value.
                case Country_Values.Spain: { Return = "ES"; break; }
                case Country_Values.SriLanka: { Return = "LK"; break; }
                case Country_Values.Sudan: { Return = "SD"; break; }
                case Country_Values.Suriname: { Return = "SR"; break; }
                case Country_Values.SvalbardandJanMayen: { Return = "SJ"; break; }
                case Country_Values.Swaziland: { Return = "SZ"; break; }
                case Country_Values.Sweden: { Return = "SE"; break; }
                // Switzerland gives "CH" here and "CHE" in the alpha-3 method, again unrelated to
                // the English member name.
                case Country_Values.Switzerland: { Return = "CH"; break; }
                case Country_Values.SyrianArabRepublic: { Return = "SY"; break; }
                // TaiwanProvinceofChina returns "TW". The wording of the member name appears only
                // in the short-name text "Taiwan, Province of China" and has no effect on this
                // code.
                case Country_Values.TaiwanProvinceofChina: { Return = "TW"; break; }
                case Country_Values.Tajikistan: { Return = "TJ"; break; }
                case Country_Values.TanzaniaUnitedRepublicof: { Return = "TZ"; break; }
                case Country_Values.Thailand: { Return = "TH"; break; }
                case Country_Values.TimorLeste: { Return = "TL"; break; }
                case Country_Values.Togo: { Return = "TG"; break; }
                case Country_Values.Tokelau: { Return = "TK"; break; }
                case Country_Values.Tonga: { Return = "TO"; break; }
                case Country_Values.TrinidadandTobago: { Return = "TT"; break; }
                case Country_Values.Tunisia: { Return = "TN"; break; }
                case Country_Values.Turkey: { Return = "TR"; break; }
                case Country_Values.Turkmenistan: { Return = "TM"; break; }
                case Country_Values.TurksandCaicosIslands: { Return = "TC"; break; }
                case Country_Values.Tuvalu: { Return = "TV"; break; }
                case Country_Values.Uganda: { Return = "UG"; break; }
                case Country_Values.Ukraine: { Return = "UA"; break; }
                // UnitedArabEmirates returns "AE" here, while its alpha-3 row returns "ARE". The
                // letters come in another order, so the alpha-3 code is not the alpha-2 code with
                // a letter appended.
                case Country_Values.UnitedArabEmirates: { Return = "AE"; break; }
                // The United Kingdom member returns "GB", not "UK", and UnitedStatesofAmerica
                // returns "US". A caller expecting "UK" for this member will not get it from this
                // method.
                case Country_Values.UnitedKingdomofGreatBritainandNorthernIreland: { Return = "GB"; break; }
                case Country_Values.UnitedStatesofAmerica: { Return = "US"; break; }
                // UnitedStatesMinorOutlyingIslands is a member of its own with the code "UM" and
                // is not folded into UnitedStatesofAmerica. Each territory in this switch returns
                // its own code.
                case Country_Values.UnitedStatesMinorOutlyingIslands: { Return = "UM"; break; }
                case Country_Values.Uruguay: { Return = "UY"; break; }
                case Country_Values.Uzbekistan: { Return = "UZ"; break; }
                case Country_Values.Vanuatu: { Return = "VU"; break; }
                case Country_Values.VenezuelaBolivarianRepublicof: { Return = "VE"; break; }
                case Country_Values.VietNam: { Return = "VN"; break; }
                // VirginIslandsBritish "VG" and VirginIslandsUS "VI" differ only in the last part
                // of their member names. As with the Korea rows, swapping their labels would
                // compile and silently swap their codes.
                case Country_Values.VirginIslandsBritish: { Return = "VG"; break; }
                case Country_Values.VirginIslandsUS: { Return = "VI"; break; }
                case Country_Values.WallisandFutuna: { Return = "WF"; break; }
               
                // WesternSahara returns "EH", another code that does not start with the first
                // letter of the member name.
                case Country_Values.WesternSahara: { Return = "EH"; break; }
                case Country_Values.Yemen: { Return = "YE"; break; }
                case Country_Values.Zambia: { Return = "ZM"; break; }
                // Zimbabwe is the last named case and returns "ZW" like any other row. Each case
                // block stands alone, so a new row can go anywhere in the switch. The same member
                // must not get a second case label, which C# rejects as a duplicate at compile
                // time.
                case Country_Values.Zimbabwe: { Return = "ZW"; break; }
                // Every enum value without a case here, including _NotDefined and any value cast
                // from an integer that is not a named member, throws NotImplementedException. No
                // empty or placeholder code is ever returned.
                default:{ throw new NotImplementedException() ; } 
            }
            // At this point the result is always a two-letter uppercase string, because only the
            // cases above can reach here.
            return Return ;
        }

        /// <summary>
        /// Gets the country iso_3166_1_alpha3.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public static string GetCountryISO_3166_1_Alpha3(Country_Values value)
        {
            // The empty start value is never returned. Each case assigns a three-letter code
            // before breaking, and default throws.
            string Return = "" ;            
            // The cases follow the same member order as the alpha-2 switch, so the two tables can
            // be compared line by line. Keep them aligned when adding or removing a country.
            switch (value)
            {
                // Each row mirrors the alpha-2 row for the same member. Tracing Afghanistan: the
                // switch matches here, Return becomes "AFG", break leaves the switch, and the
                // method returns "AFG". Every code in this table has three uppercase letters, so a
                // caller can rely on a length of 3 for every value that does not throw.
                case Country_Values.Afghanistan: { Return = "AFG"; break; }
                case Country_Values.ÅlandIslands: { Return = "ALA"; break; }
                case Country_Values.Albania: { Return = "ALB"; break; }
                case Country_Values.Algeria: { Return = "DZA"; break; }
                case Country_Values.AmericanSamoa: { Return = "ASM"; break; }
                case Country_Values.Andorra: { Return = "AND"; break; }
                case Country_Values.Angola: { Return = "AGO"; break; }
                case Country_Values.Anguilla: { Return = "AIA"; break; }
                // Antarctica gets "ATA" while its alpha-2 code is "AQ". Here the two tables differ
                // in more than an added letter, since even the second letter changes for this
                // member.
                case Country_Values.Antarctica: { Return = "ATA"; break; }
                case Country_Values.AntiguaandBarbuda: { Return = "ATG"; break; }
                case Country_Values.Argentina: { Return = "ARG"; break; }
                case Country_Values.Armenia: { Return = "ARM"; break; }
                // Aruba gives "ABW" against the alpha-2 "AW". The alpha-3 code inserts a letter in
                // the middle rather than adding one at the end, which is one reason both tables
                // are written out in full.
                case Country_Values.Aruba: { Return = "ABW"; break; }
                case Country_Values.Australia: { Return = "AUS"; break; }
                case Country_Values.Austria: { Return = "AUT"; break; }
                case Country_Values.Azerbaijan: { Return = "AZE"; break; }
                case Country_Values.Bahamas: { Return = "BHS"; break; }
                case Country_Values.Bahrain: { Return = "BHR"; break; }
                case Country_Values.Bangladesh: { Return = "BGD"; break; }
                case Country_Values.Barbados: { Return = "BRB"; break; }
                case Country_Values.Belarus: { Return = "BLR"; break; }
                case Country_Values.Belgium: { Return = "BEL"; break; }
                case Country_Values.Belize: { Return = "BLZ"; break; }
                case Country_Values.Benin: { Return = "BEN"; break; }
                case Country_Values.Bermuda: { Return = "BMU"; break; }
                case Country_Values.Bhutan: { Return = "BTN"; break; }
                case Country_Values.BoliviaPlurinationalStateof: { Return = "BOL"; break; }
                // BonaireSintEustatiusandSaba has "BQ" in alpha-2 but "BES" here, so the two codes
                // share only their first letter. The short-name switch returns "Bonaire, Sint
                // Eustatius and Saba" for the same member.
                case Country_Values.BonaireSintEustatiusandSaba: { Return = "BES"; break; }
                case Country_Values.BosniaandHerzegovina: { Return = "BIH"; break; }
                case Country_Values.Botswana: { Return = "BWA"; break; }
                case Country_Values.BouvetIsland: { Return = "BVT"; break; }
                case Country_Values.Brazil: { Return = "BRA"; break; }
                case Country_Values.BritishIndianOceanTerritory: { Return = "IOT"; break; }
                case Country_Values.BruneiDarussalam: { Return = "BRN"; break; }
                case Country_Values.Bulgaria: { Return = "BGR"; break; }
                case Country_Values.BurkinaFaso: { Return = "BFA"; break; }
                case Country_Values.Burundi: { Return = "BDI"; break; }
                // CaboVerde returns "CPV" here and "CV" in alpha-2. Dropping the last letter of
                // the alpha-3 code to get the alpha-2 code would give "CP", which is wrong for
                // this member.
                case Country_Values.CaboVerde: { Return = "CPV"; break; }
                case Country_Values.Cambodia: { Return = "KHM"; break; }
                case Country_Values.Cameroon: { Return = "CMR"; break; }
                case Country_Values.Canada: { Return = "CAN"; break; }
                case Country_Values.CaymanIslands: { Return = "CYM"; break; }
                case Country_Values.CentralAfricanRepublic: { Return = "CAF"; break; }
                // Chad gives "TCD" here and "TD" in alpha-2. The member name starts with C but
                // both codes start with T, so sorting the results by code moves Chad far from its
                // place in this switch.
                case Country_Values.Chad: { Return = "TCD"; break; }
                case Country_Values.Chile: { Return = "CHL"; break; }
                case Country_Values.China: { Return = "CHN"; break; }
                case Country_Values.ChristmasIsland: { Return = "CXR"; break; }
                case Country_Values.CocosKeelingIslands: { Return = "CCK"; break; }
                case Country_Values.Colombia: { Return = "COL"; break; }
                case Country_Values.Comoros: { Return = "COM"; break; }
                case Country_Values.Congo: { Return = "COG"; break; }
                case Country_Values.CongoDemocraticRepublicofthe: { Return = "COD"; break; }
                case Country_Values.CookIslands: { Return = "COK"; break; }
                case Country_Values.CostaRica: { Return = "CRI"; break; }
                case Country_Values.CôtedIvoire: { Return = "CIV"; break; }
                case Country_Values.Croatia: { Return = "HRV"; break; }
                case Country_Values.Cuba: { Return = "CUB"; break; }
                case Country_Values.Curaçao: { Return = "CUW"; break; }
                case Country_Values.Cyprus: { Return = "CYP"; break; }
                case Country_Values.CzechRepublic: { Return = "CZE"; break; }
                case Country_Values.Denmark: { Return = "DNK"; break; }
                case Country_Values.Djibouti: { Return = "DJI"; break; }
                // Dominica "DMA" and DominicanRepublic "DOM" are distinct members whose names
                // share a prefix. The whole enum value is matched, so neither row can catch the
                // other's value.
                case Country_Values.Dominica: { Return = "DMA"; break; }
                case Country_Values.DominicanRepublic: { Return = "DOM"; break; }
                case Country_Values.Ecuador: { Return = "ECU"; break; }
                case Country_Values.Egypt: { Return = "EGY"; break; }
                case Country_Values.ElSalvador: { Return = "SLV"; break; }
                case Country_Values.EquatorialGuinea: { Return = "GNQ"; break; }
                case Country_Values.Eritrea: { Return = "ERI"; break; }
                case Country_Values.Estonia: { Return = "EST"; break; }
                case Country_Values.Ethiopia: { Return = "ETH"; break; }
                case Country_Values.FalklandIslandsMalvinas: { Return = "FLK"; break; }
                case Country_Values.FaroeIslands: { Return = "FRO"; break; }
                case Country_Values.Fiji: { Return = "FJI"; break; }
                case Country_Values.Finland: { Return = "FIN"; break; }
                case Country_Values.France: { Return = "FRA"; break; }
                case Country_Values.FrenchGuiana: { Return = "GUF"; break; }
                case Country_Values.FrenchPolynesia: { Return = "PYF"; break; }
                // FrenchSouthernTerritories returns "ATF", whose first letter matches neither the
                // member name nor the alpha-2 code "TF". The first letter of a code gives no hint
                // of where its row sits in this switch.
                case Country_Values.FrenchSouthernTerritories: { Return = "ATF"; break; }
                case Country_Values.Gabon: { Return = "GAB"; break; }
                case Country_Values.Gambia: { Return = "GMB"; break; }
                case Country_Values.Georgia: { Return = "GEO"; break; }
                case Country_Values.Germany: { Return = "DEU"; break; }
                case Country_Values.Ghana: { Return = "GHA"; break; }
                case Country_Values.Gibraltar: { Return = "GIB"; break; }
                case Country_Values.Greece: { Return = "GRC"; break; }
                case Country_Values.Greenland: { Return = "GRL"; break; }
                case Country_Values.Grenada: { Return = "GRD"; break; }
                case Country_Values.Guadeloupe: { Return = "GLP"; break; }
                case Country_Values.Guam: { Return = "GUM"; break; }
                case Country_Values.Guatemala: { Return = "GTM"; break; }
                case Country_Values.Guernsey: { Return = "GGY"; break; }
                case Country_Values.Guinea: { Return = "GIN"; break; }
                case Country_Values.GuineaBissau: { Return = "GNB"; break; }
                case Country_Values.Guyana: { Return = "GUY"; break; }
                case Country_Values.Haiti: { Return = "HTI"; break; }
                case Country_Values.HeardIslandandMcDonaldIslands: { Return = "HMD"; break; }
                case Country_Values.HolySee: { Return = "VAT"; break; }
                case Country_Values.Honduras: { Return = "HND"; break; }
                case Country_Values.HongKong: { Return = "HKG"; break; }
                case Country_Values.Hungary: { Return = "HUN"; break; }
                case Country_Values.Iceland: { Return = "ISL"; break; }
                case Country_Values.India: { Return = "IND"; break; }
                case Country_Values.Indonesia: { Return = "IDN"; break; }
                // Iran, Iraq and Ireland give "IRN", "IRQ" and "IRL", which share their first two
                // letters. Their alpha-2 codes are "IR", "IQ" and "IE", so cutting an alpha-3 code
                // to two letters would give "IR" for all three. This is why the two tables stay
                // separate literals.
                case Country_Values.IranIslamicRepublicof: { Return = "IRN"; break; }
                case Country_Values.Iraq: { Return = "IRQ"; break; }
                case Country_Values.Ireland: { Return = "IRL"; break; }
                case Country_Values.IsleofMan: { Return = "IMN"; break; }
                case Country_Values.Israel: { Return = "ISR"; break; }
                case Country_Values.Italy: { Return = "ITA"; break; }
                case Country_Values.Jamaica: { Return = "JAM"; break; }
                case Country_Values.Japan: { Return = "JPN"; break; }
                case Country_Values.Jersey: { Return = "JEY"; break; }
                case Country_Values.Jordan: { Return = "JOR"; break; }
                case Country_Values.Kazakhstan: { Return = "KAZ"; break; }
                case Country_Values.Kenya: { Return = "KEN"; break; }
                case Country_Values.Kiribati: { Return = "KIR"; break; }
                // The two Korea members map to "PRK" and "KOR". The alpha-3 code does not always
                // start with the alpha-2 letters, as "KP" against "PRK" shows.
                case Country_Values.KoreaDemocraticPeoplesRepublicof: { Return = "PRK"; break; }
                case Country_Values.KoreaRepublicof: { Return = "KOR"; break; }
                case Country_Values.Kuwait: { Return = "KWT"; break; }
                case Country_Values.Kyrgyzstan: { Return = "KGZ"; break; }
                case Country_Values.LaoPeoplesDemocraticRepublic: { Return = "LAO"; break; }
                case Country_Values.Latvia: { Return = "LVA"; break; }
                case Country_Values.Lebanon: { Return = "LBN"; break; }
                case Country_Values.Lesotho: { Return = "LSO"; break; }
                case Country_Values.Liberia: { Return = "LBR"; break; }
                case Country_Values.Libya: { Return = "LBY"; break; }
                case Country_Values.Liechtenstein: { Return = "LIE"; break; }
                case Country_Values.Lithuania: { Return = "LTU"; break; }
                case Country_Values.Luxembourg: { Return = "LUX"; break; }
                case Country_Values.Macao: { Return = "MAC"; break; }
                case Country_Values.MacedoniatheformerYugoslavRepublicof: { Return = "MKD"; break; }
                case Country_Values.Madagascar: { Return = "MDG"; break; }
                case Country_Values.Malawi: { Return = "MWI"; break; }
                case Country_Values.Malaysia: { Return = "MYS"; break; }
                case Country_Values.Maldives: { Return = "MDV"; break; }
                case Country_Values.Mali: { Return = "MLI"; break; }
                case Country_Values.Malta: { Return = "MLT"; break; }
                case Country_Values.MarshallIslands: { Return = "MHL"; break; }
                case Country_Values.Martinique: { Return = "MTQ"; break; }
                case Country_Values.Mauritania: { Return = "MRT"; break; }
                case Country_Values.Mauritius: { Return = "MUS"; break; }
                // Mayotte returns "MYT" while its alpha-2 code is "YT". Here the three-letter code
                // adds a letter at the front rather than at the end.
                case Country_Values.Mayotte: { Return = "MYT"; break; }
                case Country_Values.Mexico: { Return = "MEX"; break; }
                case Country_Values.MicronesiaFederatedStatesof: { Return = "FSM"; break; }
                case Country_Values.MoldovaRepublicof: { Return = "MDA"; break; }
                case Country_Values.Monaco: { Return = "MCO"; break; }
                case Country_Values.Mongolia: { Return = "MNG"; break; }
                case Country_Values.Montenegro: { Return = "MNE"; break; }
                case Country_Values.Montserrat: { Return = "MSR"; break; }
                case Country_Values.Morocco: { Return = "MAR"; break; }
                case Country_Values.Mozambique: { Return = "MOZ"; break; }
                case Country_Values.Myanmar: { Return = "MMR"; break; }
                case Country_Values.Namibia: { Return = "NAM"; break; }
                case Country_Values.Nauru: { Return = "NRU"; break; }
                case Country_Values.Nepal: { Return = "NPL"; break; }
                case Country_Values.Netherlands: { Return = "NLD"; break; }
                case Country_Values.NewCaledonia: { Return = "NCL"; break; }
                case Country_Values.NewZealand: { Return = "NZL"; break; }
                case Country_Values.Nicaragua: { Return = "NIC"; break; }
                case Country_Values.Niger: { Return = "NER"; break; }
                case Country_Values.Nigeria: { Return = "NGA"; break; }
                case Country_Values.Niue: { Return = "NIU"; break; }
                case Country_Values.NorfolkIsland: { Return = "NFK"; break; }
                case Country_Values.NorthernMarianaIslands: { Return = "MNP"; break; }
                case Country_Values.Norway: { Return = "NOR"; break; }
                case Country_Values.Oman: { Return = "OMN"; break; }
                case Country_Values.Pakistan: { Return = "PAK"; break; }
                case Country_Values.Palau: { Return = "PLW"; break; }
                case Country_Values.PalestineStateof: { Return = "PSE"; break; }
                case Country_Values.Panama: { Return = "PAN"; break; }
                case Country_Values.PapuaNewGuinea: { Return = "PNG"; break; }
                case Country_Values.Paraguay: { Return = "PRY"; break; }
                case Country_Values.Peru: { Return = "PER"; break; }
                case Country_Values.Philippines: { Return = "PHL"; break; }
                case Country_Values.Pitcairn: { Return = "PCN"; break; }
                case Country_Values.Poland: { Return = "POL"; break; }
                case Country_Values.Portugal: { Return = "PRT"; break; }
                case Country_Values.PuertoRico: { Return = "PRI"; break; }
                case Country_Values.Qatar: { Return = "QAT"; break; }
                case Country_Values.Réunion: { Return = "REU"; break; }
                case Country_Values.Romania: { Return = "ROU"; break; }
                case Country_Values.RussianFederation: { Return = "RUS"; break; }
                case Country_Values.Rwanda: { Return = "RWA"; break; }
                case Country_Values.SaintBarthélemy: { Return = "BLM"; break; }
                case Country_Values.SaintHelenaAscensionandTristandaCunha: { Return = "SHN"; break; }
                case Country_Values.SaintKittsandNevis: { Return = "KNA"; break; }
                case Country_Values.SaintLucia: { Return = "LCA"; break; }
                case Country_Values.SaintMartinFrenchpart: { Return = "MAF"; break; }
                case Country_Values.SaintPierreandMiquelon: { Return = "SPM"; break; }
                case Country_Values.SaintVincentandtheGrenadines: { Return = "VCT"; break; }
                // Samoa returns "WSM" here and "WS" in alpha-2, while the member name begins with
                // S. As with Chad and HolySee, the member name gives no hint of either code.
                case Country_Values.Samoa: { Return = "WSM"; break; }
                case Country_Values.SanMarino: { Return = "SMR"; break; }
                case Country_Values.SaoTomeandPrincipe: { Return = "STP"; break; }
                case Country_Values.SaudiArabia: { Return = "SAU"; break; }
                case Country_Values.Senegal: { Return = "SEN"; break; }
                case Country_Values.Serbia: { Return = "SRB"; break; }
                case Country_Values.Seychelles: { Return = "SYC"; break; }
                case Country_Values.SierraLeone: { Return = "SLE"; break; }
                case Country_Values.Singapore: { Return = "SGP"; break; }
                case Country_Values.SintMaartenDutchpart: { Return = "SXM"; break; }
                case Country_Values.Slovakia: { Return = "SVK"; break; }
                case Country_Values.Slovenia: { Return = "SVN"; break; }
                case Country_Values.SolomonIslands: { Return = "SLB"; break; }
                case Country_Values.Somalia: { Return = "SOM"; break; }
                case Country_Values.SouthAfrica: { Return = "ZAF"; break; }
                case Country_Values.SouthGeorgiaandtheSouthSandwichIslands: { Return = "SGS"; break; }
                case Country_Values.SouthSudan: { Return = "SSD"; break; }
                case Country_Values.Spain: { Return = "ESP"; break; }
                case Country_Values.SriLanka: { Return = "LKA"; break; }
                case Country_Values.Sudan: { Return = "SDN"; break; }
                case Country_Values.Suriname: { Return = "SUR"; break; }
                case Country_Values.SvalbardandJanMayen: { Return = "SJM"; break; }
                // Swaziland gives "SWZ" against the alpha-2 "SZ". The added letter is the middle
                // one, so the alpha-2 code here is the first and last letters, not the first two.
                case Country_Values.Swaziland: { Return = "SWZ"; break; }
                case Country_Values.Sweden: { Return = "SWE"; break; }
                case Country_Values.Switzerland: { Return = "CHE"; break; }
                case Country_Values.SyrianArabRepublic: { Return = "SYR"; break; }
                case Country_Values.TaiwanProvinceofChina: { Return = "TWN"; break; }
                case Country_Values.Tajikistan: { Return = "TJK"; break; }
                case Country_Values.TanzaniaUnitedRepublicof: { Return = "TZA"; break; }
                case Country_Values.Thailand: { Return = "THA"; break; }
                case Country_Values.TimorLeste: { Return = "TLS"; break; }
                case Country_Values.Togo: { Return = "TGO"; break; }
                case Country_Values.Tokelau: { Return = "TKL"; break; }
                case Country_Values.Tonga: { Return = "TON"; break; }
                case Country_Values.TrinidadandTobago: { Return = "TTO"; break; }
                case Country_Values.Tunisia: { Return = "TUN"; break; }
                case Country_Values.Turkey: { Return = "TUR"; break; }
                case Country_Values.Turkmenistan: { Return = "TKM"; break; }
                case Country_Values.TurksandCaicosIslands: { Return = "TCA"; break; }
                case Country_Values.Tuvalu: { Return = "TUV"; break; }
                case Country_Values.Uganda: { Return = "UGA"; break; }
                case Country_Values.Ukraine: { Return = "UKR"; break; }
                case Country_Values.UnitedArabEmirates: { Return = "ARE"; break; }
                case Country_Values.UnitedKingdomofGreatBritainandNorthernIreland: { Return = "GBR"; break; }
                case Country_Values.UnitedStatesofAmerica: { Return = "USA"; break; }
                case Country_Values.UnitedStatesMinorOutlyingIslands: { Return = "UMI"; break; }
                case Country_Values.Uruguay: { Return = "URY"; break; }
                case Country_Values.Uzbekistan: { Return = "UZB"; break; }
                case Country_Values.Vanuatu: { Return = "VUT"; break; }
                case Country_Values.VenezuelaBolivarianRepublicof: { Return = "VEN"; break; }
                case Country_Values.VietNam: { Return = "VNM"; break; }
                case Country_Values.VirginIslandsBritish: { Return = "VGB"; break; }
                case Country_Values.VirginIslandsUS: { Return = "VIR"; break; }
                case Country_Values.WallisandFutuna: { Return = "WLF"; break; }

                // WesternSahara returns "ESH" while alpha-2 has "EH", so the added letter sits in
                // the middle. Neither code starts with W, the first letter of the member name.
                case Country_Values.WesternSahara: { Return = "ESH"; break; }
                case Country_Values.Yemen: { Return = "YEM"; break; }
                case Country_Values.Zambia: { Return = "ZMB"; break; }
                // Zimbabwe is the last named case here, as in the alpha-2 switch. Both switches
                // list the same members in the same order, so they hold the same number of named
                // cases.
                case Country_Values.Zimbabwe: { Return = "ZWE"; break; }

                // The throw for unlisted values matches the alpha-2 method. A member added to
                // Country_Values must get a case in all three switches, or this method throws for
                // it.
                default: { throw new NotImplementedException(); }
            }
            

            // At this point the result is always a three-letter uppercase string from one of the
            // cases above.
            return Return  ;
        }

        /// <summary>
        /// Gets the country iso_3166_1_short name.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public static string GetCountryISO_3166_1_ShortName(Country_Values value)
        {
            // The empty start value is never returned. Each case, including _NotDefined, assigns a
            // name, and default throws.
            string Return = "";
            // The names returned are display text with spaces, punctuation and accented letters,
            // for example "Côte d'Ivoire" or "Bonaire, Sint Eustatius and Saba". They are not safe
            // to use as keys or to parse back into a member.
            switch (value)
            {
                // This case is only in the short-name method. Alpha-2 and alpha-3 have no case for
                // _NotDefined, so there it falls to default and throws. Callers must check for an
                // unset country before asking for a code.
                case Country_Values._NotDefined : {  Return = "N/A"; break; }
                // Tracing Afghanistan: the switch matches this label, Return becomes
                // "Afghanistan", and the method returns that text. For single-word members the
                // display text equals the member name, but the multi-word rows below add spaces
                // and punctuation, so Enum.ToString cannot stand in for this method.
                case Country_Values.Afghanistan: { Return = "Afghanistan"; break; }
                // ÅlandIslands returns "Åland Islands", keeping the Å and adding a space. The
                // returned string therefore holds a non-ASCII letter, so anything that stores or
                // sends it must use an encoding that can represent it, such as UTF-8.
                case Country_Values.ÅlandIslands: { Return = "Åland Islands"; break; }
                case Country_Values.Albania: { Return = "Albania"; break; }
                case Country_Values.Algeria: { Return = "Algeria"; break; }
                case Country_Values.AmericanSamoa: { Return = "American Samoa"; break; }
                case Country_Values.Andorra: { Return = "Andorra"; break; }
                case Country_Values.Angola: { Return = "Angola"; break; }
                case Country_Values.Anguilla: { Return = "Anguilla"; break; }
                case Country_Values.Antarctica: { Return = "Antarctica"; break; }
                // AntiguaandBarbuda becomes "Antigua and Barbuda", where the lower-case "and" that
                // the member name runs together is restored as a separate word. The display name
                // cannot be rebuilt from the member by putting a space before each capital letter.
                case Country_Values.AntiguaandBarbuda: { Return = "Antigua and Barbuda"; break; }
                case Country_Values.Argentina: { Return = "Argentina"; break; }
                case Country_Values.Armenia: { Return = "Armenia"; break; }
                case Country_Values.Aruba: { Return = "Aruba"; break; }
                case Country_Values.Australia: { Return = "Australia"; break; }
                case Country_Values.Austria: { Return = "Austria"; break; }
                case Country_Values.Azerbaijan: { Return = "Azerbaijan"; break; }
                case Country_Values.Bahamas: { Return = "Bahamas"; break; }
                case Country_Values.Bahrain: { Return = "Bahrain"; break; }
                case Country_Values.Bangladesh: { Return = "Bangladesh"; break; }
                case Country_Values.Barbados: { Return = "Barbados"; break; }
                case Country_Values.Belarus: { Return = "Belarus"; break; }
                case Country_Values.Belgium: { Return = "Belgium"; break; }
                case Country_Values.Belize: { Return = "Belize"; break; }
                case Country_Values.Benin: { Return = "Benin"; break; }
                case Country_Values.Bermuda: { Return = "Bermuda"; break; }
                case Country_Values.Bhutan: { Return = "Bhutan"; break; }
                // Some names put their qualifier in brackets, as in "Bolivia (Plurinational State
                // of)", while others such as "Palestine, State of" use a comma. The format varies
                // row by row, so callers that sort or shorten these names have to handle both
                // styles.
                case Country_Values.BoliviaPlurinationalStateof: { Return = "Bolivia (Plurinational State of)"; break; }
                case Country_Values.BonaireSintEustatiusandSaba: { Return = "Bonaire, Sint Eustatius and Saba"; break; }
                case Country_Values.BosniaandHerzegovina: { Return = "Bosnia and Herzegovina"; break; }
                case Country_Values.Botswana: { Return = "Botswana"; break; }
                case Country_Values.BouvetIsland: { Return = "Bouvet Island"; break; }
                case Country_Values.Brazil: { Return = "Brazil"; break; }
                case Country_Values.BritishIndianOceanTerritory: { Return = "British Indian Ocean Territory"; break; }
                case Country_Values.BruneiDarussalam: { Return = "Brunei Darussalam"; break; }
                case Country_Values.Bulgaria: { Return = "Bulgaria"; break; }
                case Country_Values.BurkinaFaso: { Return = "Burkina Faso"; break; }
                case Country_Values.Burundi: { Return = "Burundi"; break; }
                case Country_Values.CaboVerde: { Return = "Cabo Verde"; break; }
                case Country_Values.Cambodia: { Return = "Cambodia"; break; }
                case Country_Values.Cameroon: { Return = "Cameroon"; break; }
                case Country_Values.Canada: { Return = "Canada"; break; }
                case Country_Values.CaymanIslands: { Return = "Cayman Islands"; break; }
                case Country_Values.CentralAfricanRepublic: { Return = "Central African Republic"; break; }
                case Country_Values.Chad: { Return = "Chad"; break; }
                case Country_Values.Chile: { Return = "Chile"; break; }
                case Country_Values.China: { Return = "China"; break; }
                case Country_Values.ChristmasIsland: { Return = "Christmas Island"; break; }
                // CocosKeelingIslands returns "Cocos (Keeling) Islands", with the bracketed word
                // in the middle of the name rather than at the end. A caller that cuts names at
                // the first bracket would get "Cocos " for this row.
                case Country_Values.CocosKeelingIslands: { Return = "Cocos (Keeling) Islands"; break; }
                case Country_Values.Colombia: { Return = "Colombia"; break; }
                case Country_Values.Comoros: { Return = "Comoros"; break; }
                case Country_Values.Congo: { Return = "Congo"; break; }
                case Country_Values.CongoDemocraticRepublicofthe: { Return = "Congo (Democratic Republic of the)"; break; }
                case Country_Values.CookIslands: { Return = "Cook Islands"; break; }
                case Country_Values.CostaRica: { Return = "Costa Rica"; break; }
                // The apostrophe in "Côte d'Ivoire" is part of the returned text, as it is in the
                // names containing "People's". This method escapes nothing, so code that writes
                // these names into quoted text such as SQL literals or JSON has to escape the
                // quotes itself.
                case Country_Values.CôtedIvoire: { Return = "Côte d'Ivoire"; break; }
                case Country_Values.Croatia: { Return = "Croatia"; break; }
                case Country_Values.Cuba: { Return = "Cuba"; break; }
                case Country_Values.Curaçao: { Return = "Curaçao"; break; }
                case Country_Values.Cyprus: { Return = "Cyprus"; break; }
                case Country_Values.CzechRepublic: { Return = "Czech Republic"; break; }
                case Country_Values.Denmark: { Return = "Denmark"; break; }
                case Country_Values.Djibouti: { Return = "Djibouti"; break; }
                case Country_Values.Dominica: { Return = "Dominica"; break; }
                case Country_Values.DominicanRepublic: { Return = "Dominican Republic"; break; }
                case Country_Values.Ecuador: { Return = "Ecuador"; break; }
                case Country_Values.Egypt: { Return = "Egypt"; break; }
                case Country_Values.ElSalvador: { Return = "El Salvador"; break; }
                case Country_Values.EquatorialGuinea: { Return = "Equatorial Guinea"; break; }
                case Country_Values.Eritrea: { Return = "Eritrea"; break; }
                case Country_Values.Estonia: { Return = "Estonia"; break; }
                case Country_Values.Ethiopia: { Return = "Ethiopia"; break; }
                case Country_Values.FalklandIslandsMalvinas: { Return = "Falkland Islands (Malvinas)"; break; }
                case Country_Values.FaroeIslands: { Return = "Faroe Islands"; break; }
                case Country_Values.Fiji: { Return = "Fiji"; break; }
                case Country_Values.Finland: { Return = "Finland"; break; }
                case Country_Values.France: { Return = "France"; break; }
                case Country_Values.FrenchGuiana: { Return = "French Guiana"; break; }
                case Country_Values.FrenchPolynesia: { Return = "French Polynesia"; break; }
                case Country_Values.FrenchSouthernTerritories: { Return = "French Southern Territories"; break; }
                case Country_Values.Gabon: { Return = "Gabon"; break; }
                case Country_Values.Gambia: { Return = "Gambia"; break; }
                case Country_Values.Georgia: { Return = "Georgia"; break; }
                // Germany returns "Germany", the same letters as its member name, whereas its
                // codes are "DE" and "DEU". The display name and the codes are independent, so
                // changing a row in one switch never changes the others.
                case Country_Values.Germany: { Return = "Germany"; break; }
                case Country_Values.Ghana: { Return = "Ghana"; break; }
                case Country_Values.Gibraltar: { Return = "Gibraltar"; break; }
                case Country_Values.Greece: { Return = "Greece"; break; }
                case Country_Values.Greenland: { Return = "Greenland"; break; }
                case Country_Values.Grenada: { Return = "Grenada"; break; }
                case Country_Values.Guadeloupe: { Return = "Guadeloupe"; break; }
                case Country_Values.Guam: { Return = "Guam"; break; }
                case Country_Values.Guatemala: { Return = "Guatemala"; break; }
                case Country_Values.Guernsey: { Return = "Guernsey"; break; }
                case Country_Values.Guinea: { Return = "Guinea"; break; }
                // GuineaBissau returns "Guinea-Bissau" with a hyphen that the member name leaves
                // out, as TimorLeste does with "Timor-Leste". Building display text from member
                // names by rule would lose these hyphens.
                case Country_Values.GuineaBissau: { Return = "Guinea-Bissau"; break; }
                case Country_Values.Guyana: { Return = "Guyana"; break; }
                case Country_Values.Haiti: { Return = "Haiti"; break; }
                case Country_Values.HeardIslandandMcDonaldIslands: { Return = "Heard Island and McDonald Islands"; break; }
                case Country_Values.HolySee: { Return = "Holy See"; break; }
                case Country_Values.Honduras: { Return = "Honduras"; break; }
                case Country_Values.HongKong: { Return = "Hong Kong"; break; }
                case Country_Values.Hungary: { Return = "Hungary"; break; }
                case Country_Values.Iceland: { Return = "Iceland"; break; }
                case Country_Values.India: { Return = "India"; break; }
                case Country_Values.Indonesia: { Return = "Indonesia"; break; }
                // IranIslamicRepublicof returns "Iran (Islamic Republic of)". The trailing "of" in
                // the member name comes from the bracketed qualifier, a pattern the Bolivia,
                // Macedonia, Micronesia, Moldova and Venezuela rows share.
                case Country_Values.IranIslamicRepublicof: { Return = "Iran (Islamic Republic of)"; break; }
                case Country_Values.Iraq: { Return = "Iraq"; break; }
                case Country_Values.Ireland: { Return = "Ireland"; break; }
                case Country_Values.IsleofMan: { Return = "Isle of Man"; break; }
                case Country_Values.Israel: { Return = "Israel"; break; }
                case Country_Values.Italy: { Return = "Italy"; break; }
                case Country_Values.Jamaica: { Return = "Jamaica"; break; }
                case Country_Values.Japan: { Return = "Japan"; break; }
                case Country_Values.Jersey: { Return = "Jersey"; break; }
                case Country_Values.Jordan: { Return = "Jordan"; break; }
                case Country_Values.Kazakhstan: { Return = "Kazakhstan"; break; }
                case Country_Values.Kenya: { Return = "Kenya"; break; }
                case Country_Values.Kiribati: { Return = "Kiribati"; break; }
                // "Korea (Democratic People's Republic of)" and "Korea (Republic of)" both start
                // with "Korea (". A caller that shortens names at the bracket would show both as
                // "Korea" and lose the difference between the two members.
                case Country_Values.KoreaDemocraticPeoplesRepublicof: { Return = "Korea (Democratic People's Republic of)"; break; }
                case Country_Values.KoreaRepublicof: { Return = "Korea (Republic of)"; break; }
                case Country_Values.Kuwait: { Return = "Kuwait"; break; }
                case Country_Values.Kyrgyzstan: { Return = "Kyrgyzstan"; break; }
                case Country_Values.LaoPeoplesDemocraticRepublic: { Return = "Lao People's Democratic Republic"; break; }
                case Country_Values.Latvia: { Return = "Latvia"; break; }
                case Country_Values.Lebanon: { Return = "Lebanon"; break; }
                case Country_Values.Lesotho: { Return = "Lesotho"; break; }
                case Country_Values.Liberia: { Return = "Liberia"; break; }
                case Country_Values.Libya: { Return = "Libya"; break; }
                case Country_Values.Liechtenstein: { Return = "Liechtenstein"; break; }
                case Country_Values.Lithuania: { Return = "Lithuania"; break; }
                case Country_Values.Luxembourg: { Return = "Luxembourg"; break; }
                case Country_Values.Macao: { Return = "Macao"; break; }
                case Country_Values.MacedoniatheformerYugoslavRepublicof: { Return = "Macedonia (the former Yugoslav Republic of)"; break; }
                case Country_Values.Madagascar: { Return = "Madagascar"; break; }
                case Country_Values.Malawi: { Return = "Malawi"; break; }
                case Country_Values.Malaysia: { Return = "Malaysia"; break; }
                case Country_Values.Maldives: { Return = "Maldives"; break; }
                case Country_Values.Mali: { Return = "Mali"; break; }
                case Country_Values.Malta: { Return = "Malta"; break; }
                case Country_Values.MarshallIslands: { Return = "Marshall Islands"; break; }
                case Country_Values.Martinique: { Return = "Martinique"; break; }
                case Country_Values.Mauritania: { Return = "Mauritania"; break; }
                case Country_Values.Mauritius: { Return = "Mauritius"; break; }
                case Country_Values.Mayotte: { Return = "Mayotte"; break; }
                case Country_Values.Mexico: { Return = "Mexico"; break; }
                case Country_Values.MicronesiaFederatedStatesof: { Return = "Micronesia (Federated States of)"; break; }
                case Country_Values.MoldovaRepublicof: { Return = "Moldova (Republic of)"; break; }
                case Country_Values.Monaco: { Return = "Monaco"; break; }
                case Country_Values.Mongolia: { Return = "Mongolia"; break; }
                case Country_Values.Montenegro: { Return = "Montenegro"; break; }
                case Country_Values.Montserrat: { Return = "Montserrat"; break; }
                case Country_Values.Morocco: { Return = "Morocco"; break; }
                case Country_Values.Mozambique: { Return = "Mozambique"; break; }
                case Country_Values.Myanmar: { Return = "Myanmar"; break; }
                case Country_Values.Namibia: { Return = "Namibia"; break; }
                case Country_Values.Nauru: { Return = "Nauru"; break; }
                case Country_Values.Nepal: { Return = "Nepal"; break; }
                case Country_Values.Netherlands: { Return = "Netherlands"; break; }
                case Country_Values.NewCaledonia: { Return = "New Caledonia"; break; }
                case Country_Values.NewZealand: { Return = "New Zealand"; break; }
                case Country_Values.Nicaragua: { Return = "Nicaragua"; break; }
                case Country_Values.Niger: { Return = "Niger"; break; }
                case Country_Values.Nigeria: { Return = "Nigeria"; break; }
                case Country_Values.Niue: { Return = "Niue"; break; }
                case Country_Values.NorfolkIsland: { Return = "Norfolk Island"; break; }
                case Country_Values.NorthernMarianaIslands: { Return = "Northern Mariana Islands"; break; }
                case Country_Values.Norway: { Return = "Norway"; break; }
                case Country_Values.Oman: { Return = "Oman"; break; }
                case Country_Values.Pakistan: { Return = "Pakistan"; break; }
                case Country_Values.Palau: { Return = "Palau"; break; }
                case Country_Values.PalestineStateof: { Return = "Palestine, State of"; break; }
                case Country_Values.Panama: { Return = "Panama"; break; }
                case Country_Values.PapuaNewGuinea: { Return = "Papua New Guinea"; break; }
                case Country_Values.Paraguay: { Return = "Paraguay"; break; }
                case Country_Values.Peru: { Return = "Peru"; break; }
                case Country_Values.Philippines: { Return = "Philippines"; break; }
                case Country_Values.Pitcairn: { Return = "Pitcairn"; break; }
                case Country_Values.Poland: { Return = "Poland"; break; }
                case Country_Values.Portugal: { Return = "Portugal"; break; }
                case Country_Values.PuertoRico: { Return = "Puerto Rico"; break; }
                case Country_Values.Qatar: { Return = "Qatar"; break; }
                case Country_Values.Réunion: { Return = "Réunion"; break; }
                case Country_Values.Romania: { Return = "Romania"; break; }
                case Country_Values.RussianFederation: { Return = "Russian Federation"; break; }
                case Country_Values.Rwanda: { Return = "Rwanda"; break; }
                case Country_Values.SaintBarthélemy: { Return = "Saint Barthélemy"; break; }
                // This name holds a comma and the lower-case words "and" and "da", but it is still
                // one name. A caller that splits on commas would break it into several fields, as
                // it would "Palestine, State of", "Taiwan, Province of China" and "Tanzania,
                // United Republic of".
                case Country_Values.SaintHelenaAscensionandTristandaCunha: { Return = "Saint Helena, Ascension and Tristan da Cunha"; break; }
                case Country_Values.SaintKittsandNevis: { Return = "Saint Kitts and Nevis"; break; }
                case Country_Values.SaintLucia: { Return = "Saint Lucia"; break; }
                // SaintMartinFrenchpart returns "Saint Martin (French part)" and
                // SintMaartenDutchpart returns "Sint Maarten (Dutch part)". The member names spell
                // Saint and Sint differently, so a search for one spelling misses the other row.
                case Country_Values.SaintMartinFrenchpart: { Return = "Saint Martin (French part)"; break; }
                case Country_Values.SaintPierreandMiquelon: { Return = "Saint Pierre and Miquelon"; break; }
                case Country_Values.SaintVincentandtheGrenadines: { Return = "Saint Vincent and the Grenadines"; break; }
                case Country_Values.Samoa: { Return = "Samoa"; break; }
                case Country_Values.SanMarino: { Return = "San Marino"; break; }
                // SaoTomeandPrincipe returns "Sao Tome and Principe" without accents, while "Côte
                // d'Ivoire" and "Réunion" keep theirs. Whether a name carries accents is decided
                // row by row in these literals.
                case Country_Values.SaoTomeandPrincipe: { Return = "Sao Tome and Principe"; break; }
                case Country_Values.SaudiArabia: { Return = "Saudi Arabia"; break; }
                case Country_Values.Senegal: { Return = "Senegal"; break; }
                case Country_Values.Serbia: { Return = "Serbia"; break; }
                case Country_Values.Seychelles: { Return = "Seychelles"; break; }
                case Country_Values.SierraLeone: { Return = "Sierra Leone"; break; }
                case Country_Values.Singapore: { Return = "Singapore"; break; }
                case Country_Values.SintMaartenDutchpart: { Return = "Sint Maarten (Dutch part)"; break; }
                case Country_Values.Slovakia: { Return = "Slovakia"; break; }
                case Country_Values.Slovenia: { Return = "Slovenia"; break; }
                case Country_Values.SolomonIslands: { Return = "Solomon Islands"; break; }
                case Country_Values.Somalia: { Return = "Somalia"; break; }
                case Country_Values.SouthAfrica: { Return = "South Africa"; break; }
                case Country_Values.SouthGeorgiaandtheSouthSandwichIslands: { Return = "South Georgia and the South Sandwich Islands"; break; }
                case Country_Values.SouthSudan: { Return = "South Sudan"; break; }
                case Country_Values.Spain: { Return = "Spain"; break; }
                case Country_Values.SriLanka: { Return = "Sri Lanka"; break; }
                case Country_Values.Sudan: { Return = "Sudan"; break; }
                case Country_Values.Suriname: { Return = "Suriname"; break; }
                case Country_Values.SvalbardandJanMayen: { Return = "Svalbard and Jan Mayen"; break; }
                case Country_Values.Swaziland: { Return = "Swaziland"; break; }
                case Country_Values.Sweden: { Return = "Sweden"; break; }
                case Country_Values.Switzerland: { Return = "Switzerland"; break; }
                case Country_Values.SyrianArabRepublic: { Return = "Syrian Arab Republic"; break; }
                case Country_Values.TaiwanProvinceofChina: { Return = "Taiwan, Province of China"; break; }
                case Country_Values.Tajikistan: { Return = "Tajikistan"; break; }
                case Country_Values.TanzaniaUnitedRepublicof: { Return = "Tanzania, United Republic of"; break; }
                case Country_Values.Thailand: { Return = "Thailand"; break; }
                case Country_Values.TimorLeste: { Return = "Timor-Leste"; break; }
                case Country_Values.Togo: { Return = "Togo"; break; }
                case Country_Values.Tokelau: { Return = "Tokelau"; break; }
                case Country_Values.Tonga: { Return = "Tonga"; break; }
                case Country_Values.TrinidadandTobago: { Return = "Trinidad and Tobago"; break; }
                case Country_Values.Tunisia: { Return = "Tunisia"; break; }
                case Country_Values.Turkey: { Return = "Turkey"; break; }
                case Country_Values.Turkmenistan: { Return = "Turkmenistan"; break; }
                case Country_Values.TurksandCaicosIslands: { Return = "Turks and Caicos Islands"; break; }
                case Country_Values.Tuvalu: { Return = "Tuvalu"; break; }
                case Country_Values.Uganda: { Return = "Uganda"; break; }
                case Country_Values.Ukraine: { Return = "Ukraine"; break; }
                case Country_Values.UnitedArabEmirates: { Return = "United Arab Emirates"; break; }
                // The United Kingdom row returns the full formal text. This method has only one
                // name per member, so callers that need a shorter label have to shorten it
                // themselves.
                case Country_Values.UnitedKingdomofGreatBritainandNorthernIreland: { Return = "United Kingdom of Great Britain and Northern Ireland"; break; }
                case Country_Values.UnitedStatesofAmerica: { Return = "United States of America"; break; }
                case Country_Values.UnitedStatesMinorOutlyingIslands: { Return = "United States Minor Outlying Islands"; break; }
                case Country_Values.Uruguay: { Return = "Uruguay"; break; }
                case Country_Values.Uzbekistan: { Return = "Uzbekistan"; break; }
                case Country_Values.Vanuatu: { Return = "Vanuatu"; break; }
                case Country_Values.VenezuelaBolivarianRepublicof: { Return = "Venezuela (Bolivarian Republic of)"; break; }
                case Country_Values.VietNam: { Return = "Viet Nam"; break; }
                case Country_Values.VirginIslandsBritish: { Return = "Virgin Islands (British)"; break; }
                // VirginIslandsUS returns "Virgin Islands (U.S.)", with dots that the member name
                // leaves out. VirginIslandsBritish returns "Virgin Islands (British)", so the two
                // names differ only inside the brackets.
                case Country_Values.VirginIslandsUS: { Return = "Virgin Islands (U.S.)"; break; }
                case Country_Values.WallisandFutuna: { Return = "Wallis and Futuna"; break; }
               
                case Country_Values.WesternSahara: { Return = "Western Sahara"; break; }
                case Country_Values.Yemen: { Return = "Yemen"; break; }
                case Country_Values.Zambia: { Return = "Zambia"; break; }
                // Zimbabwe is the last named case. Because this switch also has the _NotDefined
                // case, it holds one more case label than either code switch.
                case Country_Values.Zimbabwe: { Return = "Zimbabwe"; break; }
                // Unlike the code methods, only values with no case at all reach this throw, since
                // _NotDefined has its own case above. Any integer cast that is not a named member
                // still ends up here.
                default: { throw new NotImplementedException(); }
            }
            // At this point the result is either "N/A" for an unset value or one of the English
            // short names above.
            return Return  ;

        }
    }
}
