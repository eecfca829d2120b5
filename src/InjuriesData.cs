/*
 * Holds a fixed table of injury entries keyed by id, and for a given number returns every entry
 * whose inclusive range contains it. Each entry is a string array with a string-inj name first,
 * followed by numbers stored as text. GetInjuryIDsFromLength reads only elements 1 and 2 as the
 * lower and upper bound, and parses them with int.Parse on every call. It walks the whole table,
 * collects the keys that match, and falls back to the single id 100 when nothing matches, so a
 * caller always gets at least one id. The table is static and shared, so any change to it changes
 * what every later lookup returns.
 */
using System.Collections.Generic;

public class InjuriesData
{
    /// <summary>
    /// Keys 100 to 150 hold four strings each, and keys from 200 up hold seven, but this file reads
    /// only elements 1 and 2. On keys 200 and up, element 3 equals the key's hundreds digit in
    /// every row except 206, which carries 1. The same name can appear under several keys with
    /// different ranges. For example, string-inj-foot-injury sits under 104 (1-5), 107 (6-14), 200
    /// (6-14) and 305 (5-15), so one name may come back more than once for a single length.
    /// </summary>
    public static Dictionary<int, string[]> g_newInjuries = new Dictionary<int, string[]>
    {
        {
            100,
            new string[]
            {
                "string-inj-bruised-heel",
                "1",
                "5",
                "1"
            }
        },
        {
            101,
            new string[]
            {
                "string-inj-bruised-foot",
                "1",
                "5",
                "1"
            }
        },
        {
            102,
            new string[]
            {
                "string-inj-bruised-shin",
                "1",
                "5",
                "1"
            }
        },
        {
            103,
            new string[]
            {
                "string-inj-bruised-thigh",
                "1",
                "5",
                "1"
            }
        },
        {
            104,
            new string[]
            {
                "string-inj-foot-injury",
                "1",
                "5",
                "1"
            }
        },
        {
            105,
            new string[]
            {
                "string-inj-swollen-ankle",
                "1",
                "5",
                "1"
            }
        },
        {
            106,
            new string[]
            {
                "string-inj-bruised-ribs",
                "1",
                "5",
                "1"
            }
        },
        {
            107,
            new string[]
            {
                "string-inj-foot-injury",
                "6",
                "14",
                "2"
            }
        },
        {
            108,
            new string[]
            {
                "string-inj-shin-injury",
                "6",
                "14",
                "2"
            }
        },
        {
            109,
            new string[]
            {
                "string-inj-dead-leg",
                "1",
                "5",
                "1"
            }
        },
        {
            110,
            new string[]
            {
                "string-inj-twisted-ankle",
                "6",
                "14",
                "2"
            }
        },
        {
            111,
            new string[]
            {
                "string-inj-sprained-ankle",
                "6",
                "14",
                "2"
            }
        },
        {
            112,
            new string[]
            {
                "string-inj-pulled-calf-muscle",
                "15",
                "28",
                "3"
            }
        },
        {
            113,
            new string[]
            {
                "string-inj-strained-hamstring",
                "15",
                "28",
                "3"
            }
        },
        {
            114,
            new string[]
            {
                "string-inj-thigh-strain",
                "15",
                "28",
                "3"
            }
        },
        {
            115,
            new string[]
            {
                "string-inj-groin-strain",
                "15",
                "28",
                "3"
            }
        },
        {
            116,
            new string[]
            {
                "string-inj-shoulder-injury",
                "15",
                "21",
                "3"
            }
        },
        {
            117,
            new string[]
            {
                "string-inj-torn-hamstring",
                "29",
                "56",
                "4"
            }
        },
        {
            118,
            new string[]
            {
                "string-inj-torn-calf-muscle",
                "29",
                "56",
                "4"
            }
        },
        {
            119,
            new string[]
            {
                "string-inj-torn-groin",
                "29",
                "56",
                "4"
            }
        },
        {
            120,
            new string[]
            {
                "string-inj-torn-ankle-ligament",
                "29",
                "56",
                "4"
            }
        },
        {
            121,
            new string[]
            {
                "string-inj-back-injury",
                "29",
                "56",
                "4"
            }
        },
        {
            122,
            new string[]
            {
                "string-inj-fractured-collarbone",
                "29",
                "56",
                "4"
            }
        },
        {
            123,
            new string[]
            {
                "string-inj-broken-toe",
                "29",
                "56",
                "4"
            }
        },
        {
            124,
            new string[]
            {
                "string-inj-broken-metatarsal",
                "29",
                "56",
                "4"
            }
        },
        {
            125,
            new string[]
            {
                "string-inj-knee-injury",
                "29",
                "48",
                "4"
            }
        },
        {
            126,
            new string[]
            {
                "string-inj-knee-fracture",
                "29",
                "48",
                "4"
            }
        },
        {
            127,
            new string[]
            {
                "string-inj-broken-arm",
                "29",
                "56",
                "4"
            }
        },
        {
            128,
            new string[]
            {
                "string-inj-achilles-tendonitis",
                "29",
                "56",
                "4"
            }
        },
        {
            129,
            new string[]
            {
                "string-inj-damaged-knee-cartilage",
                "29",
                "56",
                "4"
            }
        },
        {
            130,
            new string[]
            {
                "string-inj-torn-achilles-tendon",
                "57",
                "84",
                "5"
            }
        },
        {
            131,
            new string[]
            {
                "string-inj-torn-hamstring",
                "57",
                "84",
                "5"
            }
        },
        {
            132,
            new string[]
            {
                "string-inj-torn-calf-muscle",
                "57",
                "84",
                "5"
            }
        },
        {
            133,
            new string[]
            {
                "string-inj-torn-tendon",
                "57",
                "84",
                "5"
            }
        },
        {
            134,
            new string[]
            {
                "string-inj-torn-knee-ligament",
                "57",
                "84",
                "5"
            }
        },
        {
            135,
            new string[]
            {
                "string-inj-torn-cruciate-ligament",
                "57",
                "84",
                "5"
            }
        },
        {
            136,
            new string[]
            {
                "string-inj-broken-foot",
                "57",
                "84",
                "5"
            }
        },
        {
            137,
            new string[]
            {
                "string-inj-broken-shin-bone",
                "57",
                "84",
                "5"
            }
        },
        {
            138,
            new string[]
            {
                "string-inj-broken-metatarsal",
                "57",
                "84",
                "5"
            }
        },
        {
            139,
            new string[]
            {
                "string-inj-broken-ankle",
                "57",
                "84",
                "5"
            }
        },
        {
            140,
            new string[]
            {
                "string-inj-broken-leg",
                "57",
                "84",
                "5"
            }
        },
        {
            141,
            new string[]
            {
                "string-inj-damaged-cartilage-in-knee",
                "57",
                "84",
                "5"
            }
        },
        {
            142,
            new string[]
            {
                "string-inj-slipped-disc",
                "57",
                "84",
                "5"
            }
        },
        {
            143,
            new string[]
            {
                "string-inj-damaged-cruciate-ligament",
                "57",
                "84",
                "5"
            }
        },
        {
            144,
            new string[]
            {
                "string-inj-hernia",
                "57",
                "84",
                "5"
            }
        },
        {
            145,
            new string[]
            {
                "string-inj-concussion",
                "2",
                "3",
                "1"
            }
        },
        {
            146,
            new string[]
            {
                "string-inj-head-injury",
                "3",
                "3",
                "1"
            }
        },
        {
            147,
            new string[]
            {
                "string-inj-head-injury",
                "9",
                "10",
                "2"
            }
        },
        {
            148,
            new string[]
            {
                "string-inj-fractured-cheekbone",
                "25",
                "32",
                "4"
            }
        },
        {
            149,
            new string[]
            {
                "string-inj-tight-hamstring",
                "2",
                "3",
                "1"
            }
        },
        {
            150,
            new string[]
            {
                "string-inj-ankle-injury",
                "4",
                "6",
                "2"
            }
        },
        {
            200,
            new string[]
            {
                "string-inj-foot-injury",
                "6",
                "14",
                "2",
                "0",
                "1",
                "0"
            }
        },
        {
            201,
            new string[]
            {
                "string-inj-shin-injury",
                "6",
                "14",
                "2",
                "1",
                "2",
                "1"
            }
        },
        {
            202,
            new string[]
            {
                "string-inj-ankle-injury",
                "4",
                "6",
                "2",
                "1",
                "1",
                "0"
            }
        },
        {
            203,
            new string[]
            {
                "string-inj-twisted-ankle",
                "6",
                "14",
                "2",
                "0",
                "1",
                "0"
            }
        },
        {
            204,
            new string[]
            {
                "string-inj-sprained-ankle",
                "6",
                "14",
                "2",
                "0",
                "1",
                "0"
            }
        },
        {
            205,
            new string[]
            {
                "string-inj-head-injury",
                "6",
                "15",
                "2",
                "1",
                "5",
                "0"
            }
        },
        {
            206,
            new string[]
            {
                "string-inj-tight-hamstring",
                "2",
                "3",
                "1",
                "2",
                "3",
                "2"
            }
        },
        {
            300,
            new string[]
            {
                "string-inj-pulled-calf-muscle",
                "15",
                "28",
                "3",
                "2",
                "3",
                "1"
            }
        },
        {
            301,
            new string[]
            {
                "string-inj-strained-hamstring",
                "15",
                "28",
                "3",
                "2",
                "3",
                "2"
            }
        },
        {
            302,
            new string[]
            {
                "string-inj-thigh-strain",
                "15",
                "28",
                "3",
                "2",
                "3",
                "1"
            }
        },
        {
            303,
            new string[]
            {
                "string-inj-groin-strain",
                "15",
                "28",
                "3",
                "2",
                "3",
                "0"
            }
        },
        {
            304,
            new string[]
            {
                "string-inj-shoulder-injury",
                "15",
                "21",
                "3",
                "1",
                "4",
                "0"
            }
        },
        {
            305,
            new string[]
            {
                "string-inj-foot-injury",
                "5",
                "15",
                "3",
                "0",
                "1",
                "0"
            }
        },
        {
            306,
            new string[]
            {
                "string-inj-shin-injury",
                "5",
                "15",
                "3",
                "1",
                "2",
                "1"
            }
        },
        {
            307,
            new string[]
            {
                "string-inj-ankle-injury",
                "5",
                "15",
                "3",
                "1",
                "1",
                "0"
            }
        },
        {
            308,
            new string[]
            {
                "string-inj-leg-muscle-injury",
                "5",
                "15",
                "3",
                "1",
                "3",
                "0"
            }
        },
        {
            400,
            new string[]
            {
                "string-inj-fractured-cheekbone",
                "25",
                "32",
                "4",
                "1",
                "5",
                "1"
            }
        },
        {
            401,
            new string[]
            {
                "string-inj-torn-hamstring",
                "29",
                "56",
                "4",
                "2",
                "3",
                "2"
            }
        },
        {
            402,
            new string[]
            {
                "string-inj-torn-calf-muscle",
                "29",
                "56",
                "4",
                "2",
                "3",
                "1"
            }
        },
        {
            403,
            new string[]
            {
                "string-inj-torn-groin",
                "29",
                "56",
                "4",
                "2",
                "3",
                "0"
            }
        },
        {
            404,
            new string[]
            {
                "string-inj-torn-ankle-ligament",
                "29",
                "56",
                "4",
                "2",
                "1",
                "2"
            }
        },
        {
            405,
            new string[]
            {
                "string-inj-back-injury",
                "29",
                "56",
                "4",
                "1",
                "4",
                "2"
            }
        },
        {
            406,
            new string[]
            {
                "string-inj-fractured-collarbone",
                "29",
                "56",
                "4",
                "1",
                "5",
                "0"
            }
        },
        {
            407,
            new string[]
            {
                "string-inj-broken-toe",
                "29",
                "56",
                "4",
                "1",
                "1",
                "1"
            }
        },
        {
            408,
            new string[]
            {
                "string-inj-broken-metatarsal",
                "29",
                "56",
                "4",
                "1",
                "1",
                "0"
            }
        },
        {
            409,
            new string[]
            {
                "string-inj-knee-injury",
                "29",
                "48",
                "4",
                "1",
                "2",
                "1"
            }
        },
        {
            410,
            new string[]
            {
                "string-inj-knee-fracture",
                "29",
                "48",
                "4",
                "1",
                "2",
                "1"
            }
        },
        {
            411,
            new string[]
            {
                "string-inj-broken-arm",
                "29",
                "56",
                "4",
                "1",
                "4",
                "0"
            }
        },
        {
            412,
            new string[]
            {
                "string-inj-achilles-tendonitis",
                "29",
                "56",
                "4",
                "2",
                "1",
                "2"
            }
        },
        {
            413,
            new string[]
            {
                "string-inj-damaged-knee-cartilage",
                "29",
                "56",
                "4",
                "1",
                "2",
                "0"
            }
        },
        {
            500,
            new string[]
            {
                "string-inj-torn-achilles-tendon",
                "57",
                "84",
                "5",
                "2",
                "1",
                "2"
            }
        },
        {
            501,
            new string[]
            {
                "string-inj-torn-hamstring",
                "57",
                "84",
                "5",
                "2",
                "3",
                "2"
            }
        },
        {
            502,
            new string[]
            {
                "string-inj-torn-calf-muscle",
                "57",
                "84",
                "5",
                "2",
                "3",
                "1"
            }
        },
        {
            503,
            new string[]
            {
                "string-inj-torn-tendon",
                "57",
                "84",
                "5",
                "2",
                "1",
                "2"
            }
        },
        {
            504,
            new string[]
            {
                "string-inj-torn-knee-ligament",
                "57",
                "84",
                "5",
                "2",
                "2",
                "0"
            }
        },
        {
            505,
            new string[]
            {
                "string-inj-torn-cruciate-ligament",
                "57",
                "84",
                "5",
                "2",
                "1",
                "0"
            }
        },
        {
            506,
            new string[]
            {
                "string-inj-broken-foot",
                "57",
                "84",
                "5",
                "1",
                "1",
                "0"
            }
        },
        {
            507,
            new string[]
            {
                "string-inj-broken-shin-bone",
                "57",
                "84",
                "5",
                "1",
                "2",
                "1"
            }
        },
        {
            508,
            new string[]
            {
                "string-inj-broken-metatarsal",
                "57",
                "84",
                "5",
                "1",
                "1",
                "0"
            }
        },
        {
            509,
            new string[]
            {
                "string-inj-broken-ankle",
                "57",
                "84",
                "5",
                "1",
                "1",
                "0"
            }
        },
        {
            510,
            new string[]
            {
                "string-inj-broken-leg",
                "57",
                "84",
                "5",
                "1",
                "2",
                "0"
            }
        },
        {
            511,
            new string[]
            {
                "string-inj-damaged-cartilage-in-knee",
                "57",
                "84",
                "5",
                "0",
                "3",
                "0"
            }
        },
        {
            512,
            new string[]
            {
                "string-inj-slipped-disc",
                "57",
                "84",
                "5",
                "1",
                "4",
                "2"
            }
        },
        {
            523,
            new string[]
            {
                "string-inj-damaged-cruciate-ligament",
                "57",
                "84",
                "5",
                "1",
                "1",
                "0"
            }
        }
    };

    /// <summary>
    /// There is nothing to initialise, because the table and the lookup are both static; an
    /// instance carries no state.
    /// </summary>
    public InjuriesData()
    {
    }

    /// <summary>
    /// Returns the keys of every entry whose range, from element 1 to element 2, includes length,
    /// with both bounds inclusive. For length 3 it returns 100 to 106 and 109 (1-5), 145, 149 and
    /// 206 (2-3), and 146 (3-3). For length 6 it returns 107, 108, 110, 111, 200, 201, 203 and 204
    /// (6-14), 150 and 202 (4-6), 205 (6-15), and 305 to 308 (5-15).
    /// </summary>
    public static List<int> GetInjuryIDsFromLength(int length)
    {
        // A new list is built on each call, so a caller can change the result without touching the
        // table.
        List<int> list = new List<int>();
        // The result follows the dictionary's enumeration order, and Dictionary does not promise
        // that this matches key order. Anything that depends on the order of the returned ids has
        // to sort them itself.
        foreach (KeyValuePair<int, string[]> keyValuePair in g_newInjuries)
        {
            // Both bounds are parsed from text for every entry on every call, and a bound that is
            // not a number would throw FormatException here. A row whose bounds are equal, such as
            // 146 with 3 and 3, matches only that one length.
            if (length >= int.Parse(keyValuePair.Value[1]) && length <= int.Parse(keyValuePair.Value[2]))
            {
                list.Add(keyValuePair.Key);
            }
        }
        // Every lower bound is at least 1 and the highest upper bound is 84. The ranges 1-5, 6-14,
        // 15-28, 29-56 and 57-84 leave no gap between them, so the list is empty only for a length
        // below 1 or above 84, such as 0 or 90.
        if (list.Count == 0)
        {
            // Id 100 is the fallback, so a length of 0 or 90 gives a list holding only 100 rather
            // than an empty list.
            list.Add(100);
        }
        return list;
    }
}
