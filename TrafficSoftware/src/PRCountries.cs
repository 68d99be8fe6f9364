/*
 * Maps each country's display name to the string code sent for it, filled once by the static
 * constructor on first use of the class. Lookups go from a full name to its code. The codes are
 * not contiguous and do not follow the list position, so a code can only be read from this table,
 * never computed. The dictionary is a public mutable field, so any caller can add, remove or
 * replace entries after initialisation.
 */
using System.Collections.Generic;

namespace TrafficSoftware
{
    public static class PRCountries
    {
        /// <summary>
        /// Key is the full display text and value is the code as a string. The dictionary uses the
        /// default comparer, so a lookup must match the key exactly, including case, punctuation
        /// and any suffix after the comma.
        /// </summary>
        public static Dictionary<string, string> Countries;

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so every name in this list must stay unique.
        /// Because the throw would happen inside a static constructor, the whole class would then
        /// fail with TypeInitializationException on every later access.
        /// </summary>
        static PRCountries()
        {
            Countries = new Dictionary<string, string>();
            // The first three entries are listed ahead of the alphabetical run and hold codes 1 to
            // 3. The next entry jumps to 6, so 4 and 5 are not used by any name here.
            Countries.Add("United States of America", "1");
            Countries.Add("Canada", "2");
            Countries.Add("United Kingdom of Great Britain & N. Ireland", "3");
            // From here on the names follow alphabetical order with a few exceptions. The codes
            // rise with them but skip values: 14 after 13, 24 after 23 and 43 after 42 are all
            // absent.
            Countries.Add("Afghanistan", "6");
            Countries.Add("Albania, People's Socialist Republic of", "7");
            Countries.Add("Algeria, People's Democratic Republic of", "8");
            Countries.Add("American Samoa", "9");
            Countries.Add("Andorra, Principality of", "10");
            Countries.Add("Angola, Republic of", "11");
            Countries.Add("Anguilla", "12");
            Countries.Add("Antarctica (the territory South of 60 deg S)", "13");
            Countries.Add("Antigua and Barbuda", "15");
            Countries.Add("Argentina, Argentine Republic", "16");
            Countries.Add("Armenia", "17");
            Countries.Add("Aruba", "18");
            // Many keys carry a formal suffix after a comma. A lookup of "Australia" therefore
            // finds nothing, and only the full text "Australia, Commonwealth of" returns "19".
            Countries.Add("Australia, Commonwealth of", "19");
            Countries.Add("Austria, Republic of", "20");
            Countries.Add("Azerbaijan, Republic of", "21");
            Countries.Add("Bahamas, Commonwealth of the", "22");
            Countries.Add("Bahrain, Kingdom of", "23");
            Countries.Add("Bangladesh, People's Republic of", "25");
            Countries.Add("Barbados", "26");
            Countries.Add("Belarus", "27");
            Countries.Add("Belgium, Kingdom of", "28");
            Countries.Add("Belize", "29");
            Countries.Add("Benin, People's Republic of", "30");
            Countries.Add("Bermuda", "31");
            Countries.Add("Bhutan, Kingdom of", "32");
            Countries.Add("Bolivia, Republic of", "33");
            Countries.Add("Bosnia and Herzegovina", "34");
            Countries.Add("Botswana, Republic of", "35");
            Countries.Add("Bouvet Island (Bouvetoya)", "36");
            Countries.Add("Brazil, Federative Republic of", "37");
            Countries.Add("British Indian Ocean Territory (Chagos Archipelago)", "38");
            Countries.Add("British Virgin Islands", "39");
            Countries.Add("Brunei Darussalam", "40");
            Countries.Add("Bulgaria, People's Republic of", "41");
            Countries.Add("Burkina Faso", "42");
            Countries.Add("Burundi, Republic of", "44");
            Countries.Add("Cambodia, Kingdom of", "45");
            Countries.Add("Cameroon, United Republic of", "46");
            Countries.Add("Cape Verde, Republic of", "48");
            Countries.Add("Cayman Islands", "49");
            Countries.Add("Central African Republic", "50");
            Countries.Add("Chad, Republic of", "51");
            Countries.Add("Chile, Republic of", "52");
            Countries.Add("China, People's Republic of", "54");
            Countries.Add("Christmas Island", "55");
            Countries.Add("Cocos (Keeling) Islands", "56");
            Countries.Add("Colombia, Republic of", "57");
            Countries.Add("Comoros, Union of the", "58");
            // Two separate keys begin with "Congo" and map to different codes, "59" and "60". Only
            // the text after the comma tells them apart.
            Countries.Add("Congo, Democratic Republic of", "59");
            Countries.Add("Congo, People's Republic of", "60");
            Countries.Add("Cook Islands", "61");
            Countries.Add("Costa Rica, Republic of", "62");
            // Keys can contain apostrophes, commas, parentheses and ampersands. Any code that
            // shows or sends these names must handle those characters as they stand.
            Countries.Add("Cote D'Ivoire, Ivory Coast, Republic of the", "64");
            // "Croatia" here and "Hrvatska (Croatia)" further down are two distinct keys with
            // different codes, "65" and "112". Which code is used depends on which of the two
            // names is selected.
            Countries.Add("Croatia", "65");
            Countries.Add("Cuba, Republic of", "66");
            Countries.Add("Cyprus, Republic of", "67");
            Countries.Add("Czech Republic", "68");
            Countries.Add("Denmark, Kingdom of", "69");
            Countries.Add("Djibouti, Republic of", "70");
            Countries.Add("Dominica, Commonwealth of", "71");
            Countries.Add("Dominican Republic", "72");
            Countries.Add("Ecuador, Republic of", "74");
            Countries.Add("Egypt, Arab Republic of", "75");
            Countries.Add("El Salvador, Republic of", "76");
            Countries.Add("Equatorial Guinea, Republic of", "77");
            Countries.Add("Eritrea", "78");
            Countries.Add("Estonia", "79");
            Countries.Add("Ethiopia", "80");
            Countries.Add("Faeroe Islands", "81");
            Countries.Add("Falkland Islands (Malvinas)", "82");
            Countries.Add("Fiji, Republic of the Fiji Islands", "84");
            Countries.Add("Finland, Republic of", "85");
            Countries.Add("France, French Republic", "86");
            Countries.Add("French Guiana", "87");
            Countries.Add("French Polynesia", "88");
            Countries.Add("French Southern Territories", "89");
            Countries.Add("Gabon, Gabonese Republic", "90");
            Countries.Add("Gambia, Republic of the", "91");
            Countries.Add("Georgia", "92");
            // Some keys have no suffix. "Germany" matches directly and returns "94", while the
            // neighbouring "France" needs its full "France, French Republic" text.
            Countries.Add("Germany", "94");
            Countries.Add("Ghana, Republic of", "95");
            Countries.Add("Gibraltar", "96");
            Countries.Add("Greece, Hellenic Republic", "97");
            Countries.Add("Greenland", "98");
            Countries.Add("Grenada", "99");
            Countries.Add("Guadaloupe", "100");
            Countries.Add("Guam", "101");
            Countries.Add("Guatemala, Republic of", "102");
            Countries.Add("Guinea, Revolutionary People's Rep'c of", "104");
            Countries.Add("Guinea-Bissau, Republic of", "105");
            Countries.Add("Guyana, Republic of", "106");
            Countries.Add("Haiti, Republic of", "107");
            Countries.Add("Heard and McDonald Islands", "108");
            Countries.Add("Holy See (Vatican City State)", "109");
            Countries.Add("Honduras, Republic of", "110");
            Countries.Add("Hong Kong, Special Administrative Region of China", "111");
            Countries.Add("Hrvatska (Croatia)", "112");
            Countries.Add("Hungary, Republic of Hungary", "114");
            Countries.Add("Iceland, Republic of", "115");
            Countries.Add("India, Republic of", "116");
            Countries.Add("Indonesia, Republic of", "117");
            Countries.Add("Iran, Islamic Republic of", "118");
            Countries.Add("Iraq, Republic of", "119");
            Countries.Add("Ireland", "120");
            Countries.Add("Israel, State of", "121");
            Countries.Add("Italy, Italian Republic", "122");
            Countries.Add("Jamaica", "124");
            Countries.Add("Japan", "125");
            Countries.Add("Jordan, Hashemite Kingdom of", "126");
            Countries.Add("Kazakhstan, Republic of", "127");
            Countries.Add("Kenya, Republic of", "128");
            Countries.Add("Kiribati, Republic of", "129");
            // Two Korea entries share the "Korea, " prefix and differ only in the rest of the
            // name, mapping to "130" and "131".
            Countries.Add("Korea, Democratic People's Republic of", "130");
            Countries.Add("Korea, Republic of", "131");
            Countries.Add("Kuwait, State of", "132");
            Countries.Add("Kyrgyz Republic", "134");
            Countries.Add("Lao People's Democratic Republic", "135");
            Countries.Add("Latvia", "136");
            Countries.Add("Lebanon, Lebanese Republic", "137");
            Countries.Add("Lesotho, Kingdom of", "138");
            Countries.Add("Liberia, Republic of", "139");
            Countries.Add("Libyan Arab Jamahiriya", "140");
            Countries.Add("Liechtenstein, Principality of", "141");
            Countries.Add("Lithuania", "142");
            Countries.Add("Luxembourg, Grand Duchy of", "144");
            Countries.Add("Macao, Special Administrative Region of China", "145");
            Countries.Add("Macedonia, the former Yugoslav Republic of", "146");
            Countries.Add("Madagascar, Republic of", "147");
            Countries.Add("Malawi, Republic of", "148");
            Countries.Add("Malaysia", "149");
            Countries.Add("Maldives, Republic of", "150");
            Countries.Add("Mali, Republic of", "151");
            Countries.Add("Malta, Republic of", "152");
            Countries.Add("Marshall Islands", "154");
            Countries.Add("Martinique", "155");
            Countries.Add("Mauritania, Islamic Republic of", "156");
            Countries.Add("Mauritius", "157");
            Countries.Add("Mayotte", "158");
            Countries.Add("Mexico, United Mexican States", "159");
            Countries.Add("Micronesia, Federated States of", "160");
            Countries.Add("Moldova, Republic of", "161");
            Countries.Add("Monaco, Principality of", "162");
            Countries.Add("Mongolia, Mongolian People's Republic", "164");
            Countries.Add("Montserrat", "165");
            Countries.Add("Morocco, Kingdom of", "166");
            Countries.Add("Mozambique, People's Republic of", "167");
            Countries.Add("Myanmar", "168");
            Countries.Add("Namibia", "169");
            Countries.Add("Nauru, Republic of", "170");
            Countries.Add("Nepal, Kingdom of", "171");
            Countries.Add("Netherlands Antilles", "172");
            Countries.Add("Netherlands, Kingdom of the", "174");
            Countries.Add("New Caledonia", "175");
            Countries.Add("New Zealand", "176");
            Countries.Add("Nicaragua, Republic of", "177");
            Countries.Add("Niger, Republic of the", "178");
            Countries.Add("Nigeria, Federal Republic of", "179");
            Countries.Add("Niue, Republic of", "180");
            Countries.Add("Norfolk Island", "181");
            Countries.Add("Northern Mariana Islands", "182");
            Countries.Add("Norway, Kingdom of", "184");
            Countries.Add("Oman, Sultanate of", "185");
            Countries.Add("Pakistan, Islamic Republic of", "186");
            Countries.Add("Palau", "187");
            Countries.Add("Palestinian Territory, Occupied", "188");
            Countries.Add("Panama, Republic of", "189");
            Countries.Add("Papua New Guinea", "190");
            Countries.Add("Paraguay, Republic of", "191");
            Countries.Add("Peru, Republic of", "192");
            Countries.Add("Philippines, Republic of the", "194");
            Countries.Add("Pitcairn Island", "195");
            Countries.Add("Poland, Polish People's Republic", "196");
            Countries.Add("Portugal, Portuguese Republic", "197");
            Countries.Add("Puerto Rico", "198");
            Countries.Add("Qatar, State of", "199");
            Countries.Add("Reunion", "200");
            Countries.Add("Romania", "201");
            Countries.Add("Russian Federation", "202");
            Countries.Add("Rwanda, Rwandese Republic", "204");
            // The "St." entries use the abbreviation in the key, so a lookup spelled "Saint
            // Helena" will not match "St. Helena".
            Countries.Add("St. Helena", "205");
            Countries.Add("St. Kitts and Nevis", "206");
            Countries.Add("St. Lucia", "207");
            Countries.Add("St. Pierre and Miquelon", "208");
            Countries.Add("St. Vincent and the Grenadines", "209");
            Countries.Add("Samoa, Independent State of", "210");
            Countries.Add("San Marino, Republic of", "211");
            Countries.Add("Sao Tome and Principe, Democratic Republic of", "212");
            Countries.Add("Saudi Arabia, Kingdom of", "214");
            Countries.Add("Senegal, Republic of", "215");
            // "Serbia and Montenegro" is a single key with a single code, not two entries.
            Countries.Add("Serbia and Montenegro", "216");
            Countries.Add("Seychelles, Republic of", "217");
            Countries.Add("Sierra Leone, Republic of", "218");
            Countries.Add("Singapore, Republic of", "219");
            Countries.Add("Slovakia (Slovak Republic)", "220");
            Countries.Add("Slovenia", "221");
            Countries.Add("Solomon Islands", "222");
            Countries.Add("Somalia, Somali Republic", "224");
            Countries.Add("South Africa, Republic of", "225");
            Countries.Add("South Georgia and the South Sandwich Islands", "226");
            Countries.Add("Spain, Spanish State", "227");
            Countries.Add("Sri Lanka, Democratic Socialist Republic of", "228");
            Countries.Add("Sudan, Democratic Republic of the", "229");
            Countries.Add("Suriname, Republic of", "230");
            Countries.Add("Svalbard & Jan Mayen Islands", "231");
            Countries.Add("Swaziland, Kingdom of", "233");
            Countries.Add("Sweden, Kingdom of", "234");
            Countries.Add("Switzerland, Swiss Confederation", "235");
            Countries.Add("Syrian Arab Republic", "236");
            Countries.Add("Taiwan, Province of China", "237");
            Countries.Add("Tajikistan", "238");
            Countries.Add("Tanzania, United Republic of", "239");
            Countries.Add("Thailand, Kingdom of", "240");
            Countries.Add("Timor-Leste, Democratic Republic of", "241");
            Countries.Add("Togo, Togolese Republic", "243");
            Countries.Add("Tokelau (Tokelau Islands)", "244");
            Countries.Add("Tonga, Kingdom of", "245");
            Countries.Add("Trinidad and Tobago, Republic of", "246");
            Countries.Add("Tunisia, Republic of", "247");
            Countries.Add("Turkey, Republic of", "248");
            Countries.Add("Turkmenistan", "249");
            Countries.Add("Turks and Caicos Islands", "250");
            Countries.Add("Tuvalu", "251");
            // "US Virgin Islands" sits before "Uganda" rather than in strict alphabetical order.
            // Its code "253" still fits the rising sequence of codes around it.
            Countries.Add("US Virgin Islands", "253");
            Countries.Add("Uganda, Republic of", "254");
            Countries.Add("Ukraine", "255");
            Countries.Add("United Arab Emirates", "256");
            Countries.Add("United States Minor Outlying Islands", "258");
            Countries.Add("Uruguay, Eastern Republic of", "260");
            Countries.Add("Uzbekistan", "262");
            Countries.Add("Vanuatu", "263");
            Countries.Add("Venezuela, Bolivarian Republic of", "264");
            Countries.Add("Viet Nam, Socialist Republic of", "265");
            Countries.Add("Wallis and Futuna Islands", "266");
            Countries.Add("Western Sahara", "267");
            Countries.Add("Yemen", "268");
            Countries.Add("Zambia, Republic of", "269");
            // The last entry holds the highest code in the table, "270". After the constructor
            // ends, the dictionary contains exactly the entries added above.
            Countries.Add("Zimbabwe", "270");
        }

    }
}
