/*
 * Provides accessors 374 through 747 of the partial StringTable class. Each is a static method
 * that reads one slot of the shared StringTable.Cache. Only when that slot is null does it call
 * DecodeAndCache with three constants: its own index, a start offset and a length. The spans tile
 * the packed data with no gap or overlap, because every offset equals the previous offset plus the
 * previous length, starting at 11731 and ending just before 23883. No accessor calls another, so
 * they can be called in any order, and each accessor touches only its own cache slot.
 */
namespace Localization
{
    internal partial class StringTable
    {
        /// <summary>
        /// The number 374 appears three times: in the method name, in the cache slot read and in
        /// the first argument to DecodeAndCache. Only the two literals in the body affect the
        /// result. If they differed, the slot checked here would not be the index the decode is
        /// asked for, so a cached value would never be found.
        /// </summary>
        public static string GetString374()
        {
            // The ?? operator evaluates StringTable.Cache[374] first and short-circuits, so
            // DecodeAndCache runs only when that slot is null and any non-null value is returned
            // untouched. Offset 11731 is the lowest in this block, and with length 1 the entry
            // covers a single position, so entry 375 starts at 11732.
            return StringTable.Cache[374] ?? DecodeAndCache(374, 11731, 1);
        }

        /// <summary>
        /// Being static, this accessor needs no StringTable instance, and every caller reads the
        /// same cache slot 375, so whatever that slot holds is what every caller receives.
        /// </summary>
        public static string GetString375()
        {
            // Offset 11732 is 11731 plus entry 374's length of 1. Each offset here is derived that
            // way from its predecessor, so editing one offset alone would either open a gap after
            // the previous span or overlap it.
            return StringTable.Cache[375] ?? DecodeAndCache(375, 11732, 1);
        }

        public static string GetString376()
        {
            // Length 64 from 11733 covers positions 11733 through 11796, which is why entry 377
            // begins at 11797 (11733 + 64).
            return StringTable.Cache[376] ?? DecodeAndCache(376, 11733, 64);
        }

        public static string GetString377()
        {
            // Entry 377 is one position at 11797, between entry 376's 64 positions and entry 378's
            // 247. The offsets alone bind each accessor to its data, so moving this method
            // elsewhere in the class changes nothing.
            return StringTable.Cache[377] ?? DecodeAndCache(377, 11797, 1);
        }

        public static string GetString378()
        {
            // At 247, this is one of the longer spans: it runs from 11798 to 12044, and entry 379
            // follows at 12045. The accessor has the same shape whatever the length; only
            // DecodeAndCache uses the length.
            return StringTable.Cache[378] ?? DecodeAndCache(378, 11798, 247);
        }

        public static string GetString379()
        {
            return StringTable.Cache[379] ?? DecodeAndCache(379, 12045, 3);
        }

        public static string GetString380()
        {
            // Offset 12048 is 12045 plus entry 379's length of 3. This 251-position span ends at
            // 12298, and entry 381 picks up at 12299.
            return StringTable.Cache[380] ?? DecodeAndCache(380, 12048, 251);
        }

        public static string GetString381()
        {
            // Entries 381, 382 and 383 each have length 1 at consecutive offsets 12299, 12300 and
            // 12301, so the three together cover three positions and entry 384 starts at 12302.
            return StringTable.Cache[381] ?? DecodeAndCache(381, 12299, 1);
        }

        public static string GetString382()
        {
            return StringTable.Cache[382] ?? DecodeAndCache(382, 12300, 1);
        }

        public static string GetString383()
        {
            return StringTable.Cache[383] ?? DecodeAndCache(383, 12301, 1);
        }

        public static string GetString384()
        {
            // Length 34 from 12302 ends at 12335, so entry 385's offset of 12336 follows from
            // 12302 + 34, and its own length of 10 gives entry 386's offset of 12346.
            return StringTable.Cache[384] ?? DecodeAndCache(384, 12302, 34);
        }

        public static string GetString385()
        {
            return StringTable.Cache[385] ?? DecodeAndCache(385, 12336, 10);
        }

        public static string GetString386()
        {
            // A length of 100 spans 12346 through 12445, so entry 387 begins at 12446.
            return StringTable.Cache[386] ?? DecodeAndCache(386, 12346, 100);
        }

        public static string GetString387()
        {
            return StringTable.Cache[387] ?? DecodeAndCache(387, 12446, 12);
        }

        public static string GetString388()
        {
            // Offset 12458 is 12446 plus entry 387's 12. Twenty positions from here end at 12477,
            // and entry 389 starts at 12478.
            return StringTable.Cache[388] ?? DecodeAndCache(388, 12458, 20);
        }

        public static string GetString389()
        {
            return StringTable.Cache[389] ?? DecodeAndCache(389, 12478, 5);
        }

        public static string GetString390()
        {
            return StringTable.Cache[390] ?? DecodeAndCache(390, 12483, 9);
        }

        public static string GetString391()
        {
            // If DecodeAndCache returns null for index 391, this accessor returns null as well. If
            // the slot is still null on the next call, that call decodes again instead of reusing
            // a result.
            return StringTable.Cache[391] ?? DecodeAndCache(391, 12492, 1);
        }

        public static string GetString392()
        {
            return StringTable.Cache[392] ?? DecodeAndCache(392, 12493, 8);
        }

        public static string GetString393()
        {
            // Nothing here catches exceptions, so a failure inside DecodeAndCache on the first
            // call for index 393 reaches the caller and no text is returned. Offset 12501 is 12493
            // plus entry 392's length of 8.
            return StringTable.Cache[393] ?? DecodeAndCache(393, 12501, 1);
        }

        public static string GetString394()
        {
            return StringTable.Cache[394] ?? DecodeAndCache(394, 12502, 39);
        }

        public static string GetString395()
        {
            return StringTable.Cache[395] ?? DecodeAndCache(395, 12541, 15);
        }

        public static string GetString396()
        {
            // A span of 2 from 12556 covers positions 12556 and 12557. Entry 397 then starts at
            // 12558 with 46 positions, ending at 12603.
            return StringTable.Cache[396] ?? DecodeAndCache(396, 12556, 2);
        }

        public static string GetString397()
        {
            return StringTable.Cache[397] ?? DecodeAndCache(397, 12558, 46);
        }

        public static string GetString398()
        {
            return StringTable.Cache[398] ?? DecodeAndCache(398, 12604, 24);
        }

        public static string GetString399()
        {
            return StringTable.Cache[399] ?? DecodeAndCache(399, 12628, 33);
        }

        public static string GetString400()
        {
            // Offset 12661 comes from 12628 + 33, the span of entry 399. This entry's 29 positions
            // end at 12689, and entry 401 begins at 12690.
            return StringTable.Cache[400] ?? DecodeAndCache(400, 12661, 29);
        }

        public static string GetString401()
        {
            return StringTable.Cache[401] ?? DecodeAndCache(401, 12690, 16);
        }

        public static string GetString402()
        {
            // Offset 12706 is 12690 plus entry 401's 16. Its 37 positions end at 12742, and entry
            // 403 begins at 12743.
            return StringTable.Cache[402] ?? DecodeAndCache(402, 12706, 37);
        }

        public static string GetString403()
        {
            return StringTable.Cache[403] ?? DecodeAndCache(403, 12743, 32);
        }

        public static string GetString404()
        {
            return StringTable.Cache[404] ?? DecodeAndCache(404, 12775, 33);
        }

        public static string GetString405()
        {
            return StringTable.Cache[405] ?? DecodeAndCache(405, 12808, 8);
        }

        public static string GetString406()
        {
            // Offset 12816 is 12808 plus entry 405's 8. These 48 positions end at 12863, so entry
            // 407 starts at 12864.
            return StringTable.Cache[406] ?? DecodeAndCache(406, 12816, 48);
        }

        public static string GetString407()
        {
            return StringTable.Cache[407] ?? DecodeAndCache(407, 12864, 58);
        }

        public static string GetString408()
        {
            return StringTable.Cache[408] ?? DecodeAndCache(408, 12922, 4);
        }

        public static string GetString409()
        {
            return StringTable.Cache[409] ?? DecodeAndCache(409, 12926, 25);
        }

        public static string GetString410()
        {
            // Offset 12951 is 12926 plus entry 409's 25. These 38 positions end at 12988, and
            // entry 411 starts at 12989.
            return StringTable.Cache[410] ?? DecodeAndCache(410, 12951, 38);
        }

        public static string GetString411()
        {
            return StringTable.Cache[411] ?? DecodeAndCache(411, 12989, 37);
        }

        public static string GetString412()
        {
            // Length 102 from 13026 ends at 13127. Adding an entry ahead of this one would move
            // every later offset in the block, from 13026 up to the final 23826, by the new
            // entry's length, and the packed data would have to grow at the same point.
            return StringTable.Cache[412] ?? DecodeAndCache(412, 13026, 102);
        }

        public static string GetString413()
        {
            return StringTable.Cache[413] ?? DecodeAndCache(413, 13128, 14);
        }

        public static string GetString414()
        {
            return StringTable.Cache[414] ?? DecodeAndCache(414, 13142, 10);
        }

        public static string GetString415()
        {
            return StringTable.Cache[415] ?? DecodeAndCache(415, 13152, 17);
        }

        public static string GetString416()
        {
            return StringTable.Cache[416] ?? DecodeAndCache(416, 13169, 36);
        }

        public static string GetString417()
        {
            return StringTable.Cache[417] ?? DecodeAndCache(417, 13205, 11);
        }

        public static string GetString418()
        {
            // Length 44 from 13216 ends at 13259, so entry 419 begins at 13260.
            return StringTable.Cache[418] ?? DecodeAndCache(418, 13216, 44);
        }

        public static string GetString419()
        {
            // Entries 419 and 420 both have length 3, at offsets 13260 and 13263. Equal lengths do
            // not make them share data, because their offsets differ by exactly one span.
            return StringTable.Cache[419] ?? DecodeAndCache(419, 13260, 3);
        }

        public static string GetString420()
        {
            return StringTable.Cache[420] ?? DecodeAndCache(420, 13263, 3);
        }

        public static string GetString421()
        {
            return StringTable.Cache[421] ?? DecodeAndCache(421, 13266, 18);
        }

        public static string GetString422()
        {
            return StringTable.Cache[422] ?? DecodeAndCache(422, 13284, 36);
        }

        public static string GetString423()
        {
            return StringTable.Cache[423] ?? DecodeAndCache(423, 13320, 3);
        }

        public static string GetString424()
        {
            return StringTable.Cache[424] ?? DecodeAndCache(424, 13323, 16);
        }

        public static string GetString425()
        {
            return StringTable.Cache[425] ?? DecodeAndCache(425, 13339, 20);
        }

        public static string GetString426()
        {
            return StringTable.Cache[426] ?? DecodeAndCache(426, 13359, 8);
        }

        public static string GetString427()
        {
            return StringTable.Cache[427] ?? DecodeAndCache(427, 13367, 11);
        }

        public static string GetString428()
        {
            return StringTable.Cache[428] ?? DecodeAndCache(428, 13378, 52);
        }

        public static string GetString429()
        {
            // Length 109 from 13430 reaches 13538, and entry 430 follows at 13539 (13430 + 109).
            return StringTable.Cache[429] ?? DecodeAndCache(429, 13430, 109);
        }

        public static string GetString430()
        {
            return StringTable.Cache[430] ?? DecodeAndCache(430, 13539, 11);
        }

        public static string GetString431()
        {
            return StringTable.Cache[431] ?? DecodeAndCache(431, 13550, 4);
        }

        public static string GetString432()
        {
            return StringTable.Cache[432] ?? DecodeAndCache(432, 13554, 5);
        }

        public static string GetString433()
        {
            return StringTable.Cache[433] ?? DecodeAndCache(433, 13559, 13);
        }

        public static string GetString434()
        {
            // Offset 13572 is 13559 plus entry 433's length of 13. This entry's 47 positions end
            // at 13618, and entry 435 starts at 13619.
            return StringTable.Cache[434] ?? DecodeAndCache(434, 13572, 47);
        }

        public static string GetString435()
        {
            return StringTable.Cache[435] ?? DecodeAndCache(435, 13619, 34);
        }

        public static string GetString436()
        {
            return StringTable.Cache[436] ?? DecodeAndCache(436, 13653, 28);
        }

        public static string GetString437()
        {
            // Seventy-seven positions from 13681 end at 13757, so entry 438 starts at 13758 (13681
            // + 77).
            return StringTable.Cache[437] ?? DecodeAndCache(437, 13681, 77);
        }

        public static string GetString438()
        {
            return StringTable.Cache[438] ?? DecodeAndCache(438, 13758, 28);
        }

        public static string GetString439()
        {
            return StringTable.Cache[439] ?? DecodeAndCache(439, 13786, 86);
        }

        public static string GetString440()
        {
            // Nine positions from 13872 end at 13880. Entry 441 then covers 56 positions, from
            // 13881 to 13936.
            return StringTable.Cache[440] ?? DecodeAndCache(440, 13872, 9);
        }

        public static string GetString441()
        {
            return StringTable.Cache[441] ?? DecodeAndCache(441, 13881, 56);
        }

        public static string GetString442()
        {
            return StringTable.Cache[442] ?? DecodeAndCache(442, 13937, 8);
        }

        public static string GetString443()
        {
            return StringTable.Cache[443] ?? DecodeAndCache(443, 13945, 51);
        }

        public static string GetString444()
        {
            return StringTable.Cache[444] ?? DecodeAndCache(444, 13996, 10);
        }

        public static string GetString445()
        {
            return StringTable.Cache[445] ?? DecodeAndCache(445, 14006, 31);
        }

        /// <summary>
        /// Entries 446 through 455 form a run of short spans with lengths 1, 4, 6, 6, 2, 1, 2, 1, 2
        /// and 6. They total 31, so the run covers 14037 up to 14068, where entry 456 begins.
        /// </summary>
        public static string GetString446()
        {
            return StringTable.Cache[446] ?? DecodeAndCache(446, 14037, 1);
        }

        public static string GetString447()
        {
            return StringTable.Cache[447] ?? DecodeAndCache(447, 14038, 4);
        }

        public static string GetString448()
        {
            return StringTable.Cache[448] ?? DecodeAndCache(448, 14042, 6);
        }

        public static string GetString449()
        {
            return StringTable.Cache[449] ?? DecodeAndCache(449, 14048, 6);
        }

        public static string GetString450()
        {
            return StringTable.Cache[450] ?? DecodeAndCache(450, 14054, 2);
        }

        public static string GetString451()
        {
            // Entry 451 is one position wide at 14056. It sits between entry 450 (14054, length 2)
            // and entry 452 (14057, length 2).
            return StringTable.Cache[451] ?? DecodeAndCache(451, 14056, 1);
        }

        public static string GetString452()
        {
            return StringTable.Cache[452] ?? DecodeAndCache(452, 14057, 2);
        }

        public static string GetString453()
        {
            return StringTable.Cache[453] ?? DecodeAndCache(453, 14059, 1);
        }

        public static string GetString454()
        {
            return StringTable.Cache[454] ?? DecodeAndCache(454, 14060, 2);
        }

        public static string GetString455()
        {
            return StringTable.Cache[455] ?? DecodeAndCache(455, 14062, 6);
        }

        public static string GetString456()
        {
            // Length 263 from 14068 ends at 14330, and entry 457 follows at 14331 (14068 + 263).
            // This is the second-longest span in the block.
            return StringTable.Cache[456] ?? DecodeAndCache(456, 14068, 263);
        }

        public static string GetString457()
        {
            return StringTable.Cache[457] ?? DecodeAndCache(457, 14331, 8);
        }

        public static string GetString458()
        {
            return StringTable.Cache[458] ?? DecodeAndCache(458, 14339, 5);
        }

        public static string GetString459()
        {
            // Offset 14344 is 14339 plus entry 458's length of 5. These 159 positions end at
            // 14502, so entry 460 starts at 14503.
            return StringTable.Cache[459] ?? DecodeAndCache(459, 14344, 159);
        }

        public static string GetString460()
        {
            return StringTable.Cache[460] ?? DecodeAndCache(460, 14503, 30);
        }

        public static string GetString461()
        {
            // Length 204 from 14533 ends at 14736, and entry 462 follows at 14737.
            return StringTable.Cache[461] ?? DecodeAndCache(461, 14533, 204);
        }

        public static string GetString462()
        {
            return StringTable.Cache[462] ?? DecodeAndCache(462, 14737, 14);
        }

        public static string GetString463()
        {
            // Offset 14751 is 14737 plus entry 462's 14. This entry's 239 positions carry the data
            // to 14989, which gives entry 464 the offset 14990.
            return StringTable.Cache[463] ?? DecodeAndCache(463, 14751, 239);
        }

        public static string GetString464()
        {
            return StringTable.Cache[464] ?? DecodeAndCache(464, 14990, 15);
        }

        public static string GetString465()
        {
            return StringTable.Cache[465] ?? DecodeAndCache(465, 15005, 3);
        }

        public static string GetString466()
        {
            return StringTable.Cache[466] ?? DecodeAndCache(466, 15008, 53);
        }

        public static string GetString467()
        {
            // Offset 15061 is 15008 plus entry 466's 53. Thirteen positions end at 15073, so entry
            // 468 starts at 15074.
            return StringTable.Cache[467] ?? DecodeAndCache(467, 15061, 13);
        }

        public static string GetString468()
        {
            return StringTable.Cache[468] ?? DecodeAndCache(468, 15074, 14);
        }

        public static string GetString469()
        {
            return StringTable.Cache[469] ?? DecodeAndCache(469, 15088, 29);
        }

        public static string GetString470()
        {
            return StringTable.Cache[470] ?? DecodeAndCache(470, 15117, 6);
        }

        public static string GetString471()
        {
            return StringTable.Cache[471] ?? DecodeAndCache(471, 15123, 6);
        }

        public static string GetString472()
        {
            // Entry 472 holds a single position at 15129. Entry 473 then starts at 15130 and
            // covers 18 positions, ending at 15147.
            return StringTable.Cache[472] ?? DecodeAndCache(472, 15129, 1);
        }

        public static string GetString473()
        {
            return StringTable.Cache[473] ?? DecodeAndCache(473, 15130, 18);
        }

        public static string GetString474()
        {
            return StringTable.Cache[474] ?? DecodeAndCache(474, 15148, 4);
        }

        public static string GetString475()
        {
            return StringTable.Cache[475] ?? DecodeAndCache(475, 15152, 60);
        }

        public static string GetString476()
        {
            return StringTable.Cache[476] ?? DecodeAndCache(476, 15212, 51);
        }

        public static string GetString477()
        {
            return StringTable.Cache[477] ?? DecodeAndCache(477, 15263, 16);
        }

        public static string GetString478()
        {
            return StringTable.Cache[478] ?? DecodeAndCache(478, 15279, 50);
        }

        public static string GetString479()
        {
            // Length 135 from 15329 ends at 15463, and entry 480 follows at 15464 (15329 + 135).
            return StringTable.Cache[479] ?? DecodeAndCache(479, 15329, 135);
        }

        public static string GetString480()
        {
            return StringTable.Cache[480] ?? DecodeAndCache(480, 15464, 36);
        }

        public static string GetString481()
        {
            return StringTable.Cache[481] ?? DecodeAndCache(481, 15500, 38);
        }

        public static string GetString482()
        {
            // At 270 positions this is the longest span in the block, running from 15538 to 15807.
            // Entry 483 begins at 15808.
            return StringTable.Cache[482] ?? DecodeAndCache(482, 15538, 270);
        }

        public static string GetString483()
        {
            // Offset 15808 is 15538 + 270. A wrong sum here would make this entry start inside
            // entry 482's span, or leave positions between them that no entry reads.
            return StringTable.Cache[483] ?? DecodeAndCache(483, 15808, 106);
        }

        public static string GetString484()
        {
            return StringTable.Cache[484] ?? DecodeAndCache(484, 15914, 74);
        }

        public static string GetString485()
        {
            // Length 224 from 15988 ends at 16211, and entry 486 begins at 16212 (15988 + 224).
            return StringTable.Cache[485] ?? DecodeAndCache(485, 15988, 224);
        }

        public static string GetString486()
        {
            // Offset 16212 is 15988 plus entry 485's 224. Its 84 positions end at 16295, and entry
            // 487 begins at 16296.
            return StringTable.Cache[486] ?? DecodeAndCache(486, 16212, 84);
        }

        public static string GetString487()
        {
            return StringTable.Cache[487] ?? DecodeAndCache(487, 16296, 32);
        }

        public static string GetString488()
        {
            return StringTable.Cache[488] ?? DecodeAndCache(488, 16328, 8);
        }

        public static string GetString489()
        {
            return StringTable.Cache[489] ?? DecodeAndCache(489, 16336, 5);
        }

        public static string GetString490()
        {
            return StringTable.Cache[490] ?? DecodeAndCache(490, 16341, 3);
        }

        public static string GetString491()
        {
            return StringTable.Cache[491] ?? DecodeAndCache(491, 16344, 5);
        }

        public static string GetString492()
        {
            // Entries 492 and 493 have lengths 102 and 103. 16349 + 102 gives entry 493's offset
            // of 16451, and 16451 + 103 gives entry 494's offset of 16554.
            return StringTable.Cache[492] ?? DecodeAndCache(492, 16349, 102);
        }

        public static string GetString493()
        {
            return StringTable.Cache[493] ?? DecodeAndCache(493, 16451, 103);
        }

        public static string GetString494()
        {
            // Length 68 from 16554 ends at 16621, and entry 495 follows at 16622 with 3 positions.
            return StringTable.Cache[494] ?? DecodeAndCache(494, 16554, 68);
        }

        public static string GetString495()
        {
            return StringTable.Cache[495] ?? DecodeAndCache(495, 16622, 3);
        }

        public static string GetString496()
        {
            return StringTable.Cache[496] ?? DecodeAndCache(496, 16625, 21);
        }

        public static string GetString497()
        {
            return StringTable.Cache[497] ?? DecodeAndCache(497, 16646, 17);
        }

        public static string GetString498()
        {
            return StringTable.Cache[498] ?? DecodeAndCache(498, 16663, 4);
        }

        public static string GetString499()
        {
            return StringTable.Cache[499] ?? DecodeAndCache(499, 16667, 13);
        }

        public static string GetString500()
        {
            return StringTable.Cache[500] ?? DecodeAndCache(500, 16680, 16);
        }

        public static string GetString501()
        {
            return StringTable.Cache[501] ?? DecodeAndCache(501, 16696, 10);
        }

        public static string GetString502()
        {
            return StringTable.Cache[502] ?? DecodeAndCache(502, 16706, 9);
        }

        public static string GetString503()
        {
            return StringTable.Cache[503] ?? DecodeAndCache(503, 16715, 13);
        }

        public static string GetString504()
        {
            return StringTable.Cache[504] ?? DecodeAndCache(504, 16728, 6);
        }

        public static string GetString505()
        {
            return StringTable.Cache[505] ?? DecodeAndCache(505, 16734, 9);
        }

        public static string GetString506()
        {
            return StringTable.Cache[506] ?? DecodeAndCache(506, 16743, 7);
        }

        public static string GetString507()
        {
            return StringTable.Cache[507] ?? DecodeAndCache(507, 16750, 9);
        }

        public static string GetString508()
        {
            return StringTable.Cache[508] ?? DecodeAndCache(508, 16759, 10);
        }

        public static string GetString509()
        {
            return StringTable.Cache[509] ?? DecodeAndCache(509, 16769, 14);
        }

        public static string GetString510()
        {
            // Entries 510 and 511, of lengths 2 and 1, cover 16783 through 16785, so entry 512
            // begins at 16786.
            return StringTable.Cache[510] ?? DecodeAndCache(510, 16783, 2);
        }

        public static string GetString511()
        {
            return StringTable.Cache[511] ?? DecodeAndCache(511, 16785, 1);
        }

        public static string GetString512()
        {
            return StringTable.Cache[512] ?? DecodeAndCache(512, 16786, 6);
        }

        public static string GetString513()
        {
            return StringTable.Cache[513] ?? DecodeAndCache(513, 16792, 5);
        }

        public static string GetString514()
        {
            return StringTable.Cache[514] ?? DecodeAndCache(514, 16797, 4);
        }

        public static string GetString515()
        {
            return StringTable.Cache[515] ?? DecodeAndCache(515, 16801, 8);
        }

        public static string GetString516()
        {
            return StringTable.Cache[516] ?? DecodeAndCache(516, 16809, 4);
        }

        public static string GetString517()
        {
            return StringTable.Cache[517] ?? DecodeAndCache(517, 16813, 10);
        }

        public static string GetString518()
        {
            return StringTable.Cache[518] ?? DecodeAndCache(518, 16823, 11);
        }

        public static string GetString519()
        {
            return StringTable.Cache[519] ?? DecodeAndCache(519, 16834, 4);
        }

        public static string GetString520()
        {
            // Offset 16838 is 16834 plus entry 519's length of 4. Five positions from here end at
            // 16842, and entry 521 starts at 16843.
            return StringTable.Cache[520] ?? DecodeAndCache(520, 16838, 5);
        }

        public static string GetString521()
        {
            return StringTable.Cache[521] ?? DecodeAndCache(521, 16843, 7);
        }

        public static string GetString522()
        {
            return StringTable.Cache[522] ?? DecodeAndCache(522, 16850, 6);
        }

        public static string GetString523()
        {
            return StringTable.Cache[523] ?? DecodeAndCache(523, 16856, 3);
        }

        public static string GetString524()
        {
            return StringTable.Cache[524] ?? DecodeAndCache(524, 16859, 16);
        }

        public static string GetString525()
        {
            return StringTable.Cache[525] ?? DecodeAndCache(525, 16875, 2);
        }

        public static string GetString526()
        {
            return StringTable.Cache[526] ?? DecodeAndCache(526, 16877, 10);
        }

        public static string GetString527()
        {
            return StringTable.Cache[527] ?? DecodeAndCache(527, 16887, 6);
        }

        public static string GetString528()
        {
            return StringTable.Cache[528] ?? DecodeAndCache(528, 16893, 6);
        }

        public static string GetString529()
        {
            return StringTable.Cache[529] ?? DecodeAndCache(529, 16899, 11);
        }

        public static string GetString530()
        {
            return StringTable.Cache[530] ?? DecodeAndCache(530, 16910, 5);
        }

        public static string GetString531()
        {
            return StringTable.Cache[531] ?? DecodeAndCache(531, 16915, 8);
        }

        public static string GetString532()
        {
            return StringTable.Cache[532] ?? DecodeAndCache(532, 16923, 9);
        }

        public static string GetString533()
        {
            return StringTable.Cache[533] ?? DecodeAndCache(533, 16932, 15);
        }

        public static string GetString534()
        {
            return StringTable.Cache[534] ?? DecodeAndCache(534, 16947, 7);
        }

        public static string GetString535()
        {
            // Offset 16954 is 16947 plus entry 534's 7. Its 23 positions carry this entry to
            // 16976, so entry 536 begins at 16977.
            return StringTable.Cache[535] ?? DecodeAndCache(535, 16954, 23);
        }

        public static string GetString536()
        {
            return StringTable.Cache[536] ?? DecodeAndCache(536, 16977, 10);
        }

        public static string GetString537()
        {
            return StringTable.Cache[537] ?? DecodeAndCache(537, 16987, 12);
        }

        public static string GetString538()
        {
            return StringTable.Cache[538] ?? DecodeAndCache(538, 16999, 13);
        }

        public static string GetString539()
        {
            // Offset 17012 is 16999 plus entry 538's 13. Its 55 positions end at 17066, so entry
            // 540 starts at 17067.
            return StringTable.Cache[539] ?? DecodeAndCache(539, 17012, 55);
        }

        public static string GetString540()
        {
            return StringTable.Cache[540] ?? DecodeAndCache(540, 17067, 12);
        }

        public static string GetString541()
        {
            return StringTable.Cache[541] ?? DecodeAndCache(541, 17079, 12);
        }

        public static string GetString542()
        {
            return StringTable.Cache[542] ?? DecodeAndCache(542, 17091, 10);
        }

        public static string GetString543()
        {
            return StringTable.Cache[543] ?? DecodeAndCache(543, 17101, 11);
        }

        public static string GetString544()
        {
            // Length 66 from 17112 ends at 17177, and entry 545 follows at 17178 (17112 + 66).
            return StringTable.Cache[544] ?? DecodeAndCache(544, 17112, 66);
        }

        public static string GetString545()
        {
            return StringTable.Cache[545] ?? DecodeAndCache(545, 17178, 14);
        }

        public static string GetString546()
        {
            return StringTable.Cache[546] ?? DecodeAndCache(546, 17192, 61);
        }

        public static string GetString547()
        {
            return StringTable.Cache[547] ?? DecodeAndCache(547, 17253, 15);
        }

        public static string GetString548()
        {
            return StringTable.Cache[548] ?? DecodeAndCache(548, 17268, 13);
        }

        public static string GetString549()
        {
            return StringTable.Cache[549] ?? DecodeAndCache(549, 17281, 49);
        }

        public static string GetString550()
        {
            return StringTable.Cache[550] ?? DecodeAndCache(550, 17330, 12);
        }

        public static string GetString551()
        {
            return StringTable.Cache[551] ?? DecodeAndCache(551, 17342, 53);
        }

        public static string GetString552()
        {
            return StringTable.Cache[552] ?? DecodeAndCache(552, 17395, 10);
        }

        public static string GetString553()
        {
            // Nineteen positions from 17405 end at 17423, so entry 554 begins at 17424.
            return StringTable.Cache[553] ?? DecodeAndCache(553, 17405, 19);
        }

        public static string GetString554()
        {
            return StringTable.Cache[554] ?? DecodeAndCache(554, 17424, 9);
        }

        public static string GetString555()
        {
            return StringTable.Cache[555] ?? DecodeAndCache(555, 17433, 7);
        }

        public static string GetString556()
        {
            return StringTable.Cache[556] ?? DecodeAndCache(556, 17440, 20);
        }

        public static string GetString557()
        {
            return StringTable.Cache[557] ?? DecodeAndCache(557, 17460, 10);
        }

        public static string GetString558()
        {
            return StringTable.Cache[558] ?? DecodeAndCache(558, 17470, 14);
        }

        public static string GetString559()
        {
            return StringTable.Cache[559] ?? DecodeAndCache(559, 17484, 8);
        }

        public static string GetString560()
        {
            return StringTable.Cache[560] ?? DecodeAndCache(560, 17492, 6);
        }

        public static string GetString561()
        {
            return StringTable.Cache[561] ?? DecodeAndCache(561, 17498, 16);
        }

        public static string GetString562()
        {
            return StringTable.Cache[562] ?? DecodeAndCache(562, 17514, 4);
        }

        public static string GetString563()
        {
            return StringTable.Cache[563] ?? DecodeAndCache(563, 17518, 14);
        }

        public static string GetString564()
        {
            return StringTable.Cache[564] ?? DecodeAndCache(564, 17532, 12);
        }

        public static string GetString565()
        {
            // Entries 565, 566 and 567 each have length 11, so their offsets 17544, 17555 and
            // 17566 step by 11, and entry 568 starts at 17577. Their distinct offsets keep them
            // apart even though their lengths match.
            return StringTable.Cache[565] ?? DecodeAndCache(565, 17544, 11);
        }

        public static string GetString566()
        {
            return StringTable.Cache[566] ?? DecodeAndCache(566, 17555, 11);
        }

        public static string GetString567()
        {
            return StringTable.Cache[567] ?? DecodeAndCache(567, 17566, 11);
        }

        public static string GetString568()
        {
            return StringTable.Cache[568] ?? DecodeAndCache(568, 17577, 33);
        }

        public static string GetString569()
        {
            return StringTable.Cache[569] ?? DecodeAndCache(569, 17610, 5);
        }

        public static string GetString570()
        {
            return StringTable.Cache[570] ?? DecodeAndCache(570, 17615, 23);
        }

        public static string GetString571()
        {
            // Length 88 from 17638 ends at 17725, and entry 572 follows at 17726 (17638 + 88).
            return StringTable.Cache[571] ?? DecodeAndCache(571, 17638, 88);
        }

        public static string GetString572()
        {
            return StringTable.Cache[572] ?? DecodeAndCache(572, 17726, 3);
        }

        public static string GetString573()
        {
            return StringTable.Cache[573] ?? DecodeAndCache(573, 17729, 22);
        }

        public static string GetString574()
        {
            // Length 107 from 17751 reaches 17857, and entry 575 begins at 17858.
            return StringTable.Cache[574] ?? DecodeAndCache(574, 17751, 107);
        }

        public static string GetString575()
        {
            return StringTable.Cache[575] ?? DecodeAndCache(575, 17858, 41);
        }

        public static string GetString576()
        {
            // Offset 17899 is 17858 plus entry 575's 41. These 116 positions end at 18014, so
            // entry 577 starts at 18015.
            return StringTable.Cache[576] ?? DecodeAndCache(576, 17899, 116);
        }

        public static string GetString577()
        {
            return StringTable.Cache[577] ?? DecodeAndCache(577, 18015, 21);
        }

        public static string GetString578()
        {
            return StringTable.Cache[578] ?? DecodeAndCache(578, 18036, 77);
        }

        public static string GetString579()
        {
            return StringTable.Cache[579] ?? DecodeAndCache(579, 18113, 81);
        }

        public static string GetString580()
        {
            return StringTable.Cache[580] ?? DecodeAndCache(580, 18194, 60);
        }

        public static string GetString581()
        {
            return StringTable.Cache[581] ?? DecodeAndCache(581, 18254, 13);
        }

        public static string GetString582()
        {
            return StringTable.Cache[582] ?? DecodeAndCache(582, 18267, 33);
        }

        public static string GetString583()
        {
            // Length 165 from 18300 ends at 18464, and entry 584 follows at 18465 with only 3
            // positions.
            return StringTable.Cache[583] ?? DecodeAndCache(583, 18300, 165);
        }

        public static string GetString584()
        {
            return StringTable.Cache[584] ?? DecodeAndCache(584, 18465, 3);
        }

        public static string GetString585()
        {
            return StringTable.Cache[585] ?? DecodeAndCache(585, 18468, 14);
        }

        public static string GetString586()
        {
            // Offset 18482 is 18468 plus entry 585's 14. Its 83 positions end at 18564, and entry
            // 587 starts at 18565.
            return StringTable.Cache[586] ?? DecodeAndCache(586, 18482, 83);
        }

        public static string GetString587()
        {
            return StringTable.Cache[587] ?? DecodeAndCache(587, 18565, 3);
        }

        public static string GetString588()
        {
            return StringTable.Cache[588] ?? DecodeAndCache(588, 18568, 12);
        }

        public static string GetString589()
        {
            return StringTable.Cache[589] ?? DecodeAndCache(589, 18580, 18);
        }

        public static string GetString590()
        {
            return StringTable.Cache[590] ?? DecodeAndCache(590, 18598, 72);
        }

        public static string GetString591()
        {
            return StringTable.Cache[591] ?? DecodeAndCache(591, 18670, 3);
        }

        public static string GetString592()
        {
            return StringTable.Cache[592] ?? DecodeAndCache(592, 18673, 11);
        }

        public static string GetString593()
        {
            return StringTable.Cache[593] ?? DecodeAndCache(593, 18684, 23);
        }

        public static string GetString594()
        {
            return StringTable.Cache[594] ?? DecodeAndCache(594, 18707, 68);
        }

        public static string GetString595()
        {
            return StringTable.Cache[595] ?? DecodeAndCache(595, 18775, 4);
        }

        public static string GetString596()
        {
            return StringTable.Cache[596] ?? DecodeAndCache(596, 18779, 11);
        }

        public static string GetString597()
        {
            // Offset 18790 is 18779 plus entry 596's 11. This 162-position span ends at 18951, and
            // entry 598 begins at 18952.
            return StringTable.Cache[597] ?? DecodeAndCache(597, 18790, 162);
        }

        public static string GetString598()
        {
            // Offset 18952 is 18790 + 162. Seventy-five positions end at 19026, so entry 599
            // begins at 19027.
            return StringTable.Cache[598] ?? DecodeAndCache(598, 18952, 75);
        }

        public static string GetString599()
        {
            return StringTable.Cache[599] ?? DecodeAndCache(599, 19027, 3);
        }

        public static string GetString600()
        {
            return StringTable.Cache[600] ?? DecodeAndCache(600, 19030, 41);
        }

        public static string GetString601()
        {
            return StringTable.Cache[601] ?? DecodeAndCache(601, 19071, 3);
        }

        public static string GetString602()
        {
            return StringTable.Cache[602] ?? DecodeAndCache(602, 19074, 36);
        }

        public static string GetString603()
        {
            return StringTable.Cache[603] ?? DecodeAndCache(603, 19110, 4);
        }

        public static string GetString604()
        {
            return StringTable.Cache[604] ?? DecodeAndCache(604, 19114, 27);
        }

        public static string GetString605()
        {
            return StringTable.Cache[605] ?? DecodeAndCache(605, 19141, 15);
        }

        public static string GetString606()
        {
            return StringTable.Cache[606] ?? DecodeAndCache(606, 19156, 24);
        }

        public static string GetString607()
        {
            return StringTable.Cache[607] ?? DecodeAndCache(607, 19180, 17);
        }

        public static string GetString608()
        {
            return StringTable.Cache[608] ?? DecodeAndCache(608, 19197, 18);
        }

        public static string GetString609()
        {
            return StringTable.Cache[609] ?? DecodeAndCache(609, 19215, 21);
        }

        public static string GetString610()
        {
            return StringTable.Cache[610] ?? DecodeAndCache(610, 19236, 16);
        }

        public static string GetString611()
        {
            return StringTable.Cache[611] ?? DecodeAndCache(611, 19252, 20);
        }

        public static string GetString612()
        {
            return StringTable.Cache[612] ?? DecodeAndCache(612, 19272, 38);
        }

        public static string GetString613()
        {
            return StringTable.Cache[613] ?? DecodeAndCache(613, 19310, 15);
        }

        public static string GetString614()
        {
            return StringTable.Cache[614] ?? DecodeAndCache(614, 19325, 28);
        }

        public static string GetString615()
        {
            // Entries 615, 616 and 617 share length 25, so their offsets 19353, 19378 and 19403
            // step by 25, and entry 618 starts at 19428 (19403 + 25).
            return StringTable.Cache[615] ?? DecodeAndCache(615, 19353, 25);
        }

        public static string GetString616()
        {
            return StringTable.Cache[616] ?? DecodeAndCache(616, 19378, 25);
        }

        public static string GetString617()
        {
            return StringTable.Cache[617] ?? DecodeAndCache(617, 19403, 25);
        }

        public static string GetString618()
        {
            return StringTable.Cache[618] ?? DecodeAndCache(618, 19428, 9);
        }

        public static string GetString619()
        {
            return StringTable.Cache[619] ?? DecodeAndCache(619, 19437, 4);
        }

        public static string GetString620()
        {
            // Entry 620 is one position wide at 19441, and entry 621 begins at the very next
            // position, 19442.
            return StringTable.Cache[620] ?? DecodeAndCache(620, 19441, 1);
        }

        public static string GetString621()
        {
            return StringTable.Cache[621] ?? DecodeAndCache(621, 19442, 19);
        }

        public static string GetString622()
        {
            return StringTable.Cache[622] ?? DecodeAndCache(622, 19461, 18);
        }

        public static string GetString623()
        {
            return StringTable.Cache[623] ?? DecodeAndCache(623, 19479, 8);
        }

        public static string GetString624()
        {
            // Length 60 from 19487 ends at 19546, and entry 625 begins at 19547.
            return StringTable.Cache[624] ?? DecodeAndCache(624, 19487, 60);
        }

        public static string GetString625()
        {
            return StringTable.Cache[625] ?? DecodeAndCache(625, 19547, 21);
        }

        public static string GetString626()
        {
            return StringTable.Cache[626] ?? DecodeAndCache(626, 19568, 4);
        }

        public static string GetString627()
        {
            return StringTable.Cache[627] ?? DecodeAndCache(627, 19572, 23);
        }

        public static string GetString628()
        {
            return StringTable.Cache[628] ?? DecodeAndCache(628, 19595, 8);
        }

        public static string GetString629()
        {
            return StringTable.Cache[629] ?? DecodeAndCache(629, 19603, 6);
        }

        public static string GetString630()
        {
            return StringTable.Cache[630] ?? DecodeAndCache(630, 19609, 64);
        }

        public static string GetString631()
        {
            return StringTable.Cache[631] ?? DecodeAndCache(631, 19673, 16);
        }

        public static string GetString632()
        {
            return StringTable.Cache[632] ?? DecodeAndCache(632, 19689, 2);
        }

        public static string GetString633()
        {
            return StringTable.Cache[633] ?? DecodeAndCache(633, 19691, 4);
        }

        public static string GetString634()
        {
            return StringTable.Cache[634] ?? DecodeAndCache(634, 19695, 3);
        }

        public static string GetString635()
        {
            return StringTable.Cache[635] ?? DecodeAndCache(635, 19698, 6);
        }

        public static string GetString636()
        {
            return StringTable.Cache[636] ?? DecodeAndCache(636, 19704, 7);
        }

        public static string GetString637()
        {
            return StringTable.Cache[637] ?? DecodeAndCache(637, 19711, 4);
        }

        public static string GetString638()
        {
            // Entries 638, 639 and 640 are three long spans in a row. Together they cover 143 +
            // 162 + 220 = 525 positions, from 19715 up to 20240, where entry 641 begins.
            return StringTable.Cache[638] ?? DecodeAndCache(638, 19715, 143);
        }

        public static string GetString639()
        {
            // Offset 19858 is 19715 + 143, and this entry's 162 positions end at 20019.
            return StringTable.Cache[639] ?? DecodeAndCache(639, 19858, 162);
        }

        public static string GetString640()
        {
            // Offset 20020 is 19858 + 162, and 220 positions take this entry to 20239.
            return StringTable.Cache[640] ?? DecodeAndCache(640, 20020, 220);
        }

        public static string GetString641()
        {
            return StringTable.Cache[641] ?? DecodeAndCache(641, 20240, 8);
        }

        public static string GetString642()
        {
            return StringTable.Cache[642] ?? DecodeAndCache(642, 20248, 105);
        }

        public static string GetString643()
        {
            return StringTable.Cache[643] ?? DecodeAndCache(643, 20353, 56);
        }

        public static string GetString644()
        {
            return StringTable.Cache[644] ?? DecodeAndCache(644, 20409, 29);
        }

        public static string GetString645()
        {
            return StringTable.Cache[645] ?? DecodeAndCache(645, 20438, 19);
        }

        public static string GetString646()
        {
            return StringTable.Cache[646] ?? DecodeAndCache(646, 20457, 87);
        }

        public static string GetString647()
        {
            return StringTable.Cache[647] ?? DecodeAndCache(647, 20544, 88);
        }

        public static string GetString648()
        {
            return StringTable.Cache[648] ?? DecodeAndCache(648, 20632, 8);
        }

        public static string GetString649()
        {
            return StringTable.Cache[649] ?? DecodeAndCache(649, 20640, 36);
        }

        public static string GetString650()
        {
            return StringTable.Cache[650] ?? DecodeAndCache(650, 20676, 77);
        }

        public static string GetString651()
        {
            return StringTable.Cache[651] ?? DecodeAndCache(651, 20753, 5);
        }

        public static string GetString652()
        {
            return StringTable.Cache[652] ?? DecodeAndCache(652, 20758, 36);
        }

        public static string GetString653()
        {
            return StringTable.Cache[653] ?? DecodeAndCache(653, 20794, 77);
        }

        public static string GetString654()
        {
            return StringTable.Cache[654] ?? DecodeAndCache(654, 20871, 4);
        }

        public static string GetString655()
        {
            return StringTable.Cache[655] ?? DecodeAndCache(655, 20875, 44);
        }

        public static string GetString656()
        {
            // Offset 20919 is 20875 plus entry 655's 44. Its 122 positions end at 21040, and entry
            // 657 starts at 21041.
            return StringTable.Cache[656] ?? DecodeAndCache(656, 20919, 122);
        }

        public static string GetString657()
        {
            return StringTable.Cache[657] ?? DecodeAndCache(657, 21041, 94);
        }

        public static string GetString658()
        {
            return StringTable.Cache[658] ?? DecodeAndCache(658, 21135, 64);
        }

        public static string GetString659()
        {
            return StringTable.Cache[659] ?? DecodeAndCache(659, 21199, 10);
        }

        public static string GetString660()
        {
            return StringTable.Cache[660] ?? DecodeAndCache(660, 21209, 18);
        }

        public static string GetString661()
        {
            return StringTable.Cache[661] ?? DecodeAndCache(661, 21227, 31);
        }

        public static string GetString662()
        {
            return StringTable.Cache[662] ?? DecodeAndCache(662, 21258, 6);
        }

        public static string GetString663()
        {
            return StringTable.Cache[663] ?? DecodeAndCache(663, 21264, 23);
        }

        public static string GetString664()
        {
            return StringTable.Cache[664] ?? DecodeAndCache(664, 21287, 27);
        }

        public static string GetString665()
        {
            // Length 175 from 21314 ends at 21488, and entry 666 begins at 21489.
            return StringTable.Cache[665] ?? DecodeAndCache(665, 21314, 175);
        }

        public static string GetString666()
        {
            return StringTable.Cache[666] ?? DecodeAndCache(666, 21489, 23);
        }

        public static string GetString667()
        {
            // Offset 21512 is 21489 plus entry 666's 23. These 197 positions end at 21708, so
            // entry 668 starts at 21709.
            return StringTable.Cache[667] ?? DecodeAndCache(667, 21512, 197);
        }

        public static string GetString668()
        {
            return StringTable.Cache[668] ?? DecodeAndCache(668, 21709, 25);
        }

        public static string GetString669()
        {
            return StringTable.Cache[669] ?? DecodeAndCache(669, 21734, 40);
        }

        public static string GetString670()
        {
            return StringTable.Cache[670] ?? DecodeAndCache(670, 21774, 36);
        }

        public static string GetString671()
        {
            return StringTable.Cache[671] ?? DecodeAndCache(671, 21810, 2);
        }

        public static string GetString672()
        {
            return StringTable.Cache[672] ?? DecodeAndCache(672, 21812, 35);
        }

        public static string GetString673()
        {
            return StringTable.Cache[673] ?? DecodeAndCache(673, 21847, 4);
        }

        public static string GetString674()
        {
            return StringTable.Cache[674] ?? DecodeAndCache(674, 21851, 5);
        }

        public static string GetString675()
        {
            // Entries 675 through 678 have lengths 6, 4, 6 and 6, which total 22. They run from
            // 21856 up to 21878 (21856 + 22), where entry 679 begins.
            return StringTable.Cache[675] ?? DecodeAndCache(675, 21856, 6);
        }

        public static string GetString676()
        {
            return StringTable.Cache[676] ?? DecodeAndCache(676, 21862, 4);
        }

        public static string GetString677()
        {
            return StringTable.Cache[677] ?? DecodeAndCache(677, 21866, 6);
        }

        public static string GetString678()
        {
            return StringTable.Cache[678] ?? DecodeAndCache(678, 21872, 6);
        }

        public static string GetString679()
        {
            return StringTable.Cache[679] ?? DecodeAndCache(679, 21878, 5);
        }

        public static string GetString680()
        {
            return StringTable.Cache[680] ?? DecodeAndCache(680, 21883, 3);
        }

        public static string GetString681()
        {
            return StringTable.Cache[681] ?? DecodeAndCache(681, 21886, 14);
        }

        public static string GetString682()
        {
            return StringTable.Cache[682] ?? DecodeAndCache(682, 21900, 16);
        }

        public static string GetString683()
        {
            return StringTable.Cache[683] ?? DecodeAndCache(683, 21916, 4);
        }

        public static string GetString684()
        {
            return StringTable.Cache[684] ?? DecodeAndCache(684, 21920, 6);
        }

        public static string GetString685()
        {
            return StringTable.Cache[685] ?? DecodeAndCache(685, 21926, 43);
        }

        public static string GetString686()
        {
            return StringTable.Cache[686] ?? DecodeAndCache(686, 21969, 35);
        }

        public static string GetString687()
        {
            return StringTable.Cache[687] ?? DecodeAndCache(687, 22004, 55);
        }

        public static string GetString688()
        {
            return StringTable.Cache[688] ?? DecodeAndCache(688, 22059, 19);
        }

        public static string GetString689()
        {
            return StringTable.Cache[689] ?? DecodeAndCache(689, 22078, 59);
        }

        public static string GetString690()
        {
            return StringTable.Cache[690] ?? DecodeAndCache(690, 22137, 66);
        }

        public static string GetString691()
        {
            return StringTable.Cache[691] ?? DecodeAndCache(691, 22203, 31);
        }

        public static string GetString692()
        {
            return StringTable.Cache[692] ?? DecodeAndCache(692, 22234, 26);
        }

        public static string GetString693()
        {
            return StringTable.Cache[693] ?? DecodeAndCache(693, 22260, 3);
        }

        public static string GetString694()
        {
            return StringTable.Cache[694] ?? DecodeAndCache(694, 22263, 5);
        }

        public static string GetString695()
        {
            return StringTable.Cache[695] ?? DecodeAndCache(695, 22268, 11);
        }

        public static string GetString696()
        {
            return StringTable.Cache[696] ?? DecodeAndCache(696, 22279, 4);
        }

        public static string GetString697()
        {
            return StringTable.Cache[697] ?? DecodeAndCache(697, 22283, 13);
        }

        public static string GetString698()
        {
            return StringTable.Cache[698] ?? DecodeAndCache(698, 22296, 4);
        }

        public static string GetString699()
        {
            return StringTable.Cache[699] ?? DecodeAndCache(699, 22300, 9);
        }

        public static string GetString700()
        {
            return StringTable.Cache[700] ?? DecodeAndCache(700, 22309, 2);
        }

        public static string GetString701()
        {
            return StringTable.Cache[701] ?? DecodeAndCache(701, 22311, 7);
        }

        public static string GetString702()
        {
            // Entry 702 has length 1 at 22318, so entry 703 starts at 22319.
            return StringTable.Cache[702] ?? DecodeAndCache(702, 22318, 1);
        }

        public static string GetString703()
        {
            return StringTable.Cache[703] ?? DecodeAndCache(703, 22319, 25);
        }

        public static string GetString704()
        {
            // Offset 22344 is 22319 plus entry 703's 25. Its 67 positions end at 22410, and entry
            // 705 begins at 22411.
            return StringTable.Cache[704] ?? DecodeAndCache(704, 22344, 67);
        }

        public static string GetString705()
        {
            return StringTable.Cache[705] ?? DecodeAndCache(705, 22411, 20);
        }

        public static string GetString706()
        {
            return StringTable.Cache[706] ?? DecodeAndCache(706, 22431, 27);
        }

        public static string GetString707()
        {
            return StringTable.Cache[707] ?? DecodeAndCache(707, 22458, 16);
        }

        public static string GetString708()
        {
            return StringTable.Cache[708] ?? DecodeAndCache(708, 22474, 8);
        }

        public static string GetString709()
        {
            return StringTable.Cache[709] ?? DecodeAndCache(709, 22482, 3);
        }

        public static string GetString710()
        {
            return StringTable.Cache[710] ?? DecodeAndCache(710, 22485, 3);
        }

        public static string GetString711()
        {
            return StringTable.Cache[711] ?? DecodeAndCache(711, 22488, 60);
        }

        public static string GetString712()
        {
            return StringTable.Cache[712] ?? DecodeAndCache(712, 22548, 23);
        }

        public static string GetString713()
        {
            return StringTable.Cache[713] ?? DecodeAndCache(713, 22571, 3);
        }

        public static string GetString714()
        {
            // Length 203 from 22574 ends at 22776. Entry 715 follows at 22777 with 183 positions,
            // ending at 22959, so entry 716 starts at 22960.
            return StringTable.Cache[714] ?? DecodeAndCache(714, 22574, 203);
        }

        public static string GetString715()
        {
            return StringTable.Cache[715] ?? DecodeAndCache(715, 22777, 183);
        }

        public static string GetString716()
        {
            return StringTable.Cache[716] ?? DecodeAndCache(716, 22960, 3);
        }

        public static string GetString717()
        {
            return StringTable.Cache[717] ?? DecodeAndCache(717, 22963, 4);
        }

        public static string GetString718()
        {
            return StringTable.Cache[718] ?? DecodeAndCache(718, 22967, 33);
        }

        public static string GetString719()
        {
            return StringTable.Cache[719] ?? DecodeAndCache(719, 23000, 5);
        }

        public static string GetString720()
        {
            return StringTable.Cache[720] ?? DecodeAndCache(720, 23005, 4);
        }

        public static string GetString721()
        {
            return StringTable.Cache[721] ?? DecodeAndCache(721, 23009, 4);
        }

        public static string GetString722()
        {
            return StringTable.Cache[722] ?? DecodeAndCache(722, 23013, 12);
        }

        public static string GetString723()
        {
            return StringTable.Cache[723] ?? DecodeAndCache(723, 23025, 16);
        }

        public static string GetString724()
        {
            return StringTable.Cache[724] ?? DecodeAndCache(724, 23041, 10);
        }

        public static string GetString725()
        {
            return StringTable.Cache[725] ?? DecodeAndCache(725, 23051, 8);
        }

        public static string GetString726()
        {
            return StringTable.Cache[726] ?? DecodeAndCache(726, 23059, 11);
        }

        public static string GetString727()
        {
            return StringTable.Cache[727] ?? DecodeAndCache(727, 23070, 8);
        }

        public static string GetString728()
        {
            return StringTable.Cache[728] ?? DecodeAndCache(728, 23078, 10);
        }

        public static string GetString729()
        {
            // Length 195 from 23088 ends at 23282, and the single-position entry 730 follows at
            // 23283.
            return StringTable.Cache[729] ?? DecodeAndCache(729, 23088, 195);
        }

        public static string GetString730()
        {
            return StringTable.Cache[730] ?? DecodeAndCache(730, 23283, 1);
        }

        public static string GetString731()
        {
            return StringTable.Cache[731] ?? DecodeAndCache(731, 23284, 2);
        }

        public static string GetString732()
        {
            return StringTable.Cache[732] ?? DecodeAndCache(732, 23286, 3);
        }

        public static string GetString733()
        {
            return StringTable.Cache[733] ?? DecodeAndCache(733, 23289, 9);
        }

        public static string GetString734()
        {
            return StringTable.Cache[734] ?? DecodeAndCache(734, 23298, 46);
        }

        public static string GetString735()
        {
            // Length 83 from 23344 ends at 23426, and entry 736 follows at 23427 with 3 positions.
            return StringTable.Cache[735] ?? DecodeAndCache(735, 23344, 83);
        }

        public static string GetString736()
        {
            return StringTable.Cache[736] ?? DecodeAndCache(736, 23427, 3);
        }

        public static string GetString737()
        {
            return StringTable.Cache[737] ?? DecodeAndCache(737, 23430, 46);
        }

        public static string GetString738()
        {
            return StringTable.Cache[738] ?? DecodeAndCache(738, 23476, 16);
        }

        public static string GetString739()
        {
            return StringTable.Cache[739] ?? DecodeAndCache(739, 23492, 99);
        }

        public static string GetString740()
        {
            // Entry 740 is one position at 23591. Entry 741 starts at 23592 and takes 6 positions,
            // so entry 742 begins at 23598.
            return StringTable.Cache[740] ?? DecodeAndCache(740, 23591, 1);
        }

        public static string GetString741()
        {
            return StringTable.Cache[741] ?? DecodeAndCache(741, 23592, 6);
        }

        public static string GetString742()
        {
            // Offset 23598 is 23592 + 6. Its 95 positions end at 23692, and entry 743 begins at
            // 23693.
            return StringTable.Cache[742] ?? DecodeAndCache(742, 23598, 95);
        }

        public static string GetString743()
        {
            return StringTable.Cache[743] ?? DecodeAndCache(743, 23693, 5);
        }

        public static string GetString744()
        {
            return StringTable.Cache[744] ?? DecodeAndCache(744, 23698, 39);
        }

        public static string GetString745()
        {
            return StringTable.Cache[745] ?? DecodeAndCache(745, 23737, 75);
        }

        public static string GetString746()
        {
            // Offset 23812 is 23737 plus entry 745's length of 75. Its 14 positions end at 23825,
            // which gives entry 747 its offset of 23826.
            return StringTable.Cache[746] ?? DecodeAndCache(746, 23812, 14);
        }

        /// <summary>
        /// Entry 747 closes the block: 57 positions from 23826 end at 23882. Entries 374 through
        /// 747 therefore cover 23883 − 11731 = 12152 positions in all.
        /// </summary>
        public static string GetString747()
        {
            // Cache[747] is the highest slot this block reads, so the cache's indexer must accept
            // 747 for this accessor to reach either the cached value or DecodeAndCache.
            return StringTable.Cache[747] ?? DecodeAndCache(747, 23826, 57);
        }
    }
}
