/*
 * Returns text stored as one shared UTF-8 byte array, decoding each string only the first time it
 * is asked for. Each numbered accessor passes a fixed slot, byte offset and byte length to
 * DecodeString, which decodes that slice, stores the string in Cache at the slot and returns it.
 * The accessors check Cache first with the null-coalescing operator, so later calls return the
 * stored string without reading EncodedData. The shown code never assigns either static array, so
 * both must be set before any accessor runs. Cache needs at least 340 slots, for indices 0 through
 * 339, and EncodedData must cover every offset plus length requested.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace App.Strings 
{ 
	/// <summary>
	/// StructLayout governs how instance fields are arranged and marshaled, but this class declares
	/// only static fields, so there is no instance data for the attribute to lay out.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal class StringTable {
		/// <summary>
		/// Holds the UTF-8 bytes of all strings back to back, and accessors read slices of it by
		/// offset and length. If it is still null when a slot is first decoded, GetString throws
		/// ArgumentNullException. If it is shorter than a requested offset plus length, GetString
		/// throws ArgumentOutOfRangeException. Replacing it later does not change strings already
		/// cached, because filled slots are returned without reading the bytes again.
		/// </summary>
		internal static byte[] EncodedData;
		/// <summary>
		/// Memo of decoded strings, one slot per accessor and indexed by the number in the
		/// accessor's name; a null slot means not yet decoded. If the array itself is null, the
		/// first accessor call throws NullReferenceException. With fewer than 340 slots, the higher
		/// accessors throw IndexOutOfRangeException. Assigning a new array discards the memo, and
		/// later calls decode again.
		/// </summary>
		internal static String[] Cache;
		
		/// <summary>
		/// The length is a count of bytes, not characters, so a slice with multi-byte sequences
		/// yields a string shorter than its length. A slice that starts or ends inside a sequence
		/// does not throw: Encoding.UTF8 uses a replacement fallback, so it decodes those bytes to
		/// U+FFFD. If GetString throws, the slot is never written, so the next call to that
		/// accessor tries again.
		/// </summary>
		static String DecodeString(int index, int offset, int length) {
			// GetString never returns null, so once this line completes the slot gets a non-null
			// value, and the accessor's null check skips decoding on every later call.
			String value = System.Text.Encoding.UTF8.GetString(EncodedData, offset, length);
			// The decoded value is also returned directly, so the caller doesn't read Cache again.
			// If two calls race on the same empty slot, each decodes the same bytes, and whichever
			// store lands last leaves a string with the same content.
			Cache[index] = value;
			return value;
		}

		/// <summary>
		/// Slot 0 covers bytes 0 through 14 (offset 0, length 15), and String1 starts at 15 = 0 +
		/// 15. The index passed to DecodeString must equal the slot tested before the ??. Otherwise
		/// the test never sees the stored value, so each call decodes again, or it returns whatever
		/// another accessor stored in that slot.
		/// </summary>
		public static String String0() {
			// After the first call this returns the same string instance each time, so repeated
			// results of one accessor are equal by reference as well as by value.
			return Cache[0] ?? DecodeString(0, 0, 15);
		}

		/// <summary>
		/// Bytes 15 through 25. The next offset, 26, is 15 + 11: in every entry traced here an
		/// offset is the previous offset plus the previous length.
		/// </summary>
		public static String String1() {
			return Cache[1] ?? DecodeString(1, 15, 11);
		}

		/// <summary>
		/// A three-byte slice at 26 ends at 28, and String3 starts at 29. Because the slices are
		/// packed this way, changing the length of one entry shifts every later offset by the same
		/// amount.
		/// </summary>
		public static String String2() {
			return Cache[2] ?? DecodeString(2, 26, 3);
		}

		public static String String3() {
			return Cache[3] ?? DecodeString(3, 29, 5);
		}

		/// <summary>
		/// 34 + 10 = 44, String5's offset; String5's 29 bytes then run to 72, just before String6's
		/// single byte at 73.
		/// </summary>
		public static String String4() {
			return Cache[4] ?? DecodeString(4, 34, 10);
		}

		public static String String5() {
			return Cache[5] ?? DecodeString(5, 44, 29);
		}

		/// <summary>
		/// A one-byte slice decodes to exactly one character. That character is the byte's own
		/// value when the byte is below 0x80, and the replacement character otherwise, since no
		/// longer sequence fits.
		/// </summary>
		public static String String6() {
			return Cache[6] ?? DecodeString(6, 73, 1);
		}

		public static String String7() {
			return Cache[7] ?? DecodeString(7, 74, 25);
		}

		public static String String8() {
			return Cache[8] ?? DecodeString(8, 99, 1);
		}

		public static String String9() {
			return Cache[9] ?? DecodeString(9, 100, 48);
		}

		public static String String10() {
			return Cache[10] ?? DecodeString(10, 148, 8);
		}

		/// <summary>
		/// Spans 243 bytes, from 156 to 398; 156 + 243 = 399 is String12's offset. Decoding happens
		/// once per slot, so the work for a long slice is done only on the first call.
		/// </summary>
		public static String String11() {
			return Cache[11] ?? DecodeString(11, 156, 243);
		}

		public static String String12() {
			return Cache[12] ?? DecodeString(12, 399, 7);
		}

		public static String String13() {
			return Cache[13] ?? DecodeString(13, 406, 5);
		}

		/// <summary>
		/// Has the same length as String11 but a different offset (411), so the two slots are
		/// decoded from different bytes. Matching lengths don't make the strings equal.
		/// </summary>
		public static String String14() {
			return Cache[14] ?? DecodeString(14, 411, 243);
		}

		public static String String15() {
			return Cache[15] ?? DecodeString(15, 654, 6);
		}

		public static String String16() {
			return Cache[16] ?? DecodeString(16, 660, 7);
		}

		/// <summary>
		/// Length 0 yields a string with no characters, which is still non-null. It is therefore
		/// stored, and later calls return it from Cache. Because no bytes are consumed, String18
		/// begins at the same offset, 667.
		/// </summary>
		public static String String17() {
			return Cache[17] ?? DecodeString(17, 667, 0);
		}

		/// <summary>
		/// Starts at 667 like the zero-length String17, and 667 + 22 = 689 gives String19's offset.
		/// </summary>
		public static String String18() {
			return Cache[18] ?? DecodeString(18, 667, 22);
		}

		public static String String19() {
			return Cache[19] ?? DecodeString(19, 689, 23);
		}

		/// <summary>
		/// 712 + 66 = 778, where String21 begins; its 58 bytes end at 835, so String22 starts at
		/// 836.
		/// </summary>
		public static String String20() {
			return Cache[20] ?? DecodeString(20, 712, 66);
		}

		public static String String21() {
			return Cache[21] ?? DecodeString(21, 778, 58);
		}

		public static String String22() {
			return Cache[22] ?? DecodeString(22, 836, 59);
		}

		/// <summary>
		/// 895 + 261 = 1156, String24's offset. String24's 254 bytes then run to 1409, so String25
		/// starts at 1410.
		/// </summary>
		public static String String23() {
			return Cache[23] ?? DecodeString(23, 895, 261);
		}

		public static String String24() {
			return Cache[24] ?? DecodeString(24, 1156, 254);
		}

		public static String String25() {
			return Cache[25] ?? DecodeString(25, 1410, 21);
		}

		public static String String26() {
			return Cache[26] ?? DecodeString(26, 1431, 17);
		}

		public static String String27() {
			return Cache[27] ?? DecodeString(27, 1448, 10);
		}

		public static String String28() {
			return Cache[28] ?? DecodeString(28, 1458, 9);
		}

		public static String String29() {
			return Cache[29] ?? DecodeString(29, 1467, 11);
		}

		public static String String30() {
			return Cache[30] ?? DecodeString(30, 1478, 12);
		}

		public static String String31() {
			return Cache[31] ?? DecodeString(31, 1490, 12);
		}

		/// <summary>
		/// 1502 + 31 = 1533, which String33 uses as its offset.
		/// </summary>
		public static String String32() {
			return Cache[32] ?? DecodeString(32, 1502, 31);
		}

		public static String String33() {
			return Cache[33] ?? DecodeString(33, 1533, 4);
		}

		public static String String34() {
			return Cache[34] ?? DecodeString(34, 1537, 5);
		}

		/// <summary>
		/// A single byte at 1542; String36 follows at 1543. Slots 38 and 39 are likewise single
		/// bytes, at 1619 and 1620.
		/// </summary>
		public static String String35() {
			return Cache[35] ?? DecodeString(35, 1542, 1);
		}

		public static String String36() {
			return Cache[36] ?? DecodeString(36, 1543, 56);
		}

		public static String String37() {
			return Cache[37] ?? DecodeString(37, 1599, 20);
		}

		public static String String38() {
			return Cache[38] ?? DecodeString(38, 1619, 1);
		}

		public static String String39() {
			return Cache[39] ?? DecodeString(39, 1620, 1);
		}

		public static String String40() {
			return Cache[40] ?? DecodeString(40, 1621, 4);
		}

		/// <summary>
		/// 115 bytes from 1625 end at 1739, so String42 starts at 1740. Its 100 bytes end at 1839,
		/// just before String43's offset of 1840.
		/// </summary>
		public static String String41() {
			return Cache[41] ?? DecodeString(41, 1625, 115);
		}

		public static String String42() {
			return Cache[42] ?? DecodeString(42, 1740, 100);
		}

		public static String String43() {
			return Cache[43] ?? DecodeString(43, 1840, 23);
		}

		public static String String44() {
			return Cache[44] ?? DecodeString(44, 1863, 11);
		}

		public static String String45() {
			return Cache[45] ?? DecodeString(45, 1874, 10);
		}

		/// <summary>
		/// 1884 + 53 = 1937; String47 and String48 then take six bytes each, at 1937 and 1943.
		/// </summary>
		public static String String46() {
			return Cache[46] ?? DecodeString(46, 1884, 53);
		}

		public static String String47() {
			return Cache[47] ?? DecodeString(47, 1937, 6);
		}

		public static String String48() {
			return Cache[48] ?? DecodeString(48, 1943, 6);
		}

		public static String String49() {
			return Cache[49] ?? DecodeString(49, 1949, 7);
		}

		public static String String50() {
			return Cache[50] ?? DecodeString(50, 1956, 7);
		}

		/// <summary>
		/// At 352 bytes this is the longest slice among the accessors. 1963 + 352 = 2315 is
		/// String52's offset, where a one-byte slice follows.
		/// </summary>
		public static String String51() {
			return Cache[51] ?? DecodeString(51, 1963, 352);
		}

		public static String String52() {
			return Cache[52] ?? DecodeString(52, 2315, 1);
		}

		public static String String53() {
			return Cache[53] ?? DecodeString(53, 2316, 4);
		}

		public static String String54() {
			return Cache[54] ?? DecodeString(54, 2320, 5);
		}

		public static String String55() {
			return Cache[55] ?? DecodeString(55, 2325, 27);
		}

		public static String String56() {
			return Cache[56] ?? DecodeString(56, 2352, 7);
		}

		public static String String57() {
			return Cache[57] ?? DecodeString(57, 2359, 53);
		}

		public static String String58() {
			return Cache[58] ?? DecodeString(58, 2412, 56);
		}

		public static String String59() {
			return Cache[59] ?? DecodeString(59, 2468, 13);
		}

		public static String String60() {
			return Cache[60] ?? DecodeString(60, 2481, 11);
		}

		/// <summary>
		/// Two bytes at 2492, then String62 at 2494. A two-byte slice decodes to one or two
		/// characters, depending on whether the bytes form one UTF-8 sequence.
		/// </summary>
		public static String String61() {
			return Cache[61] ?? DecodeString(61, 2492, 2);
		}

		public static String String62() {
			return Cache[62] ?? DecodeString(62, 2494, 2);
		}

		public static String String63() {
			return Cache[63] ?? DecodeString(63, 2496, 53);
		}

		public static String String64() {
			return Cache[64] ?? DecodeString(64, 2549, 21);
		}

		public static String String65() {
			return Cache[65] ?? DecodeString(65, 2570, 64);
		}

		public static String String66() {
			return Cache[66] ?? DecodeString(66, 2634, 3);
		}

		public static String String67() {
			return Cache[67] ?? DecodeString(67, 2637, 33);
		}

		public static String String68() {
			return Cache[68] ?? DecodeString(68, 2670, 5);
		}

		public static String String69() {
			return Cache[69] ?? DecodeString(69, 2675, 1);
		}

		/// <summary>
		/// 2676 + 49 = 2725, String71's offset; String71's 83 bytes run to 2807, so String72 starts
		/// at 2808.
		/// </summary>
		public static String String70() {
			return Cache[70] ?? DecodeString(70, 2676, 49);
		}

		public static String String71() {
			return Cache[71] ?? DecodeString(71, 2725, 83);
		}

		public static String String72() {
			return Cache[72] ?? DecodeString(72, 2808, 18);
		}

		public static String String73() {
			return Cache[73] ?? DecodeString(73, 2826, 2);
		}

		public static String String74() {
			return Cache[74] ?? DecodeString(74, 2828, 21);
		}

		public static String String75() {
			return Cache[75] ?? DecodeString(75, 2849, 23);
		}

		public static String String76() {
			return Cache[76] ?? DecodeString(76, 2872, 1);
		}

		public static String String77() {
			return Cache[77] ?? DecodeString(77, 2873, 1);
		}

		public static String String78() {
			return Cache[78] ?? DecodeString(78, 2874, 22);
		}

		public static String String79() {
			return Cache[79] ?? DecodeString(79, 2896, 11);
		}

		public static String String80() {
			return Cache[80] ?? DecodeString(80, 2907, 25);
		}

		public static String String81() {
			return Cache[81] ?? DecodeString(81, 2932, 36);
		}

		public static String String82() {
			return Cache[82] ?? DecodeString(82, 2968, 72);
		}

		public static String String83() {
			return Cache[83] ?? DecodeString(83, 3040, 44);
		}

		public static String String84() {
			return Cache[84] ?? DecodeString(84, 3084, 14);
		}

		public static String String85() {
			return Cache[85] ?? DecodeString(85, 3098, 7);
		}

		public static String String86() {
			return Cache[86] ?? DecodeString(86, 3105, 30);
		}

		public static String String87() {
			return Cache[87] ?? DecodeString(87, 3135, 33);
		}

		public static String String88() {
			return Cache[88] ?? DecodeString(88, 3168, 20);
		}

		/// <summary>
		/// 3188 + 60 = 3248, where String90 starts.
		/// </summary>
		public static String String89() {
			return Cache[89] ?? DecodeString(89, 3188, 60);
		}

		public static String String90() {
			return Cache[90] ?? DecodeString(90, 3248, 17);
		}

		public static String String91() {
			return Cache[91] ?? DecodeString(91, 3265, 76);
		}

		public static String String92() {
			return Cache[92] ?? DecodeString(92, 3341, 14);
		}

		public static String String93() {
			return Cache[93] ?? DecodeString(93, 3355, 22);
		}

		public static String String94() {
			return Cache[94] ?? DecodeString(94, 3377, 26);
		}

		public static String String95() {
			return Cache[95] ?? DecodeString(95, 3403, 18);
		}

		public static String String96() {
			return Cache[96] ?? DecodeString(96, 3421, 14);
		}

		public static String String97() {
			return Cache[97] ?? DecodeString(97, 3435, 17);
		}

		public static String String98() {
			return Cache[98] ?? DecodeString(98, 3452, 20);
		}

		public static String String99() {
			return Cache[99] ?? DecodeString(99, 3472, 17);
		}

		public static String String100() {
			return Cache[100] ?? DecodeString(100, 3489, 24);
		}

		public static String String101() {
			return Cache[101] ?? DecodeString(101, 3513, 12);
		}

		public static String String102() {
			return Cache[102] ?? DecodeString(102, 3525, 56);
		}

		public static String String103() {
			return Cache[103] ?? DecodeString(103, 3581, 30);
		}

		public static String String104() {
			return Cache[104] ?? DecodeString(104, 3611, 17);
		}

		public static String String105() {
			return Cache[105] ?? DecodeString(105, 3628, 8);
		}

		public static String String106() {
			return Cache[106] ?? DecodeString(106, 3636, 1);
		}

		public static String String107() {
			return Cache[107] ?? DecodeString(107, 3637, 1);
		}

		public static String String108() {
			return Cache[108] ?? DecodeString(108, 3638, 16);
		}

		public static String String109() {
			return Cache[109] ?? DecodeString(109, 3654, 11);
		}

		public static String String110() {
			return Cache[110] ?? DecodeString(110, 3665, 10);
		}

		public static String String111() {
			return Cache[111] ?? DecodeString(111, 3675, 14);
		}

		/// <summary>
		/// Six bytes at 3689; 3689 + 6 = 3695 is String113's offset.
		/// </summary>
		public static String String112() {
			return Cache[112] ?? DecodeString(112, 3689, 6);
		}

		public static String String113() {
			return Cache[113] ?? DecodeString(113, 3695, 9);
		}

		public static String String114() {
			return Cache[114] ?? DecodeString(114, 3704, 16);
		}

		public static String String115() {
			return Cache[115] ?? DecodeString(115, 3720, 8);
		}

		public static String String116() {
			return Cache[116] ?? DecodeString(116, 3728, 23);
		}

		public static String String117() {
			return Cache[117] ?? DecodeString(117, 3751, 32);
		}

		public static String String118() {
			return Cache[118] ?? DecodeString(118, 3783, 17);
		}

		public static String String119() {
			return Cache[119] ?? DecodeString(119, 3800, 15);
		}

		public static String String120() {
			return Cache[120] ?? DecodeString(120, 3815, 25);
		}

		public static String String121() {
			return Cache[121] ?? DecodeString(121, 3840, 54);
		}

		public static String String122() {
			return Cache[122] ?? DecodeString(122, 3894, 56);
		}

		public static String String123() {
			return Cache[123] ?? DecodeString(123, 3950, 43);
		}

		public static String String124() {
			return Cache[124] ?? DecodeString(124, 3993, 9);
		}

		public static String String125() {
			return Cache[125] ?? DecodeString(125, 4002, 29);
		}

		public static String String126() {
			return Cache[126] ?? DecodeString(126, 4031, 44);
		}

		public static String String127() {
			return Cache[127] ?? DecodeString(127, 4075, 20);
		}

		public static String String128() {
			return Cache[128] ?? DecodeString(128, 4095, 29);
		}

		public static String String129() {
			return Cache[129] ?? DecodeString(129, 4124, 58);
		}

		/// <summary>
		/// 138 bytes from 4182; 4182 + 138 = 4320, String131's offset.
		/// </summary>
		public static String String130() {
			return Cache[130] ?? DecodeString(130, 4182, 138);
		}

		public static String String131() {
			return Cache[131] ?? DecodeString(131, 4320, 19);
		}

		public static String String132() {
			return Cache[132] ?? DecodeString(132, 4339, 22);
		}

		public static String String133() {
			return Cache[133] ?? DecodeString(133, 4361, 30);
		}

		public static String String134() {
			return Cache[134] ?? DecodeString(134, 4391, 30);
		}

		public static String String135() {
			return Cache[135] ?? DecodeString(135, 4421, 26);
		}

		public static String String136() {
			return Cache[136] ?? DecodeString(136, 4447, 43);
		}

		public static String String137() {
			return Cache[137] ?? DecodeString(137, 4490, 64);
		}

		public static String String138() {
			return Cache[138] ?? DecodeString(138, 4554, 110);
		}

		public static String String139() {
			return Cache[139] ?? DecodeString(139, 4664, 95);
		}

		/// <summary>
		/// 4759 + 131 = 4890, String141's offset; String141's 134 bytes end at 5023, so String142
		/// begins at 5024.
		/// </summary>
		public static String String140() {
			return Cache[140] ?? DecodeString(140, 4759, 131);
		}

		public static String String141() {
			return Cache[141] ?? DecodeString(141, 4890, 134);
		}

		public static String String142() {
			return Cache[142] ?? DecodeString(142, 5024, 17);
		}

		public static String String143() {
			return Cache[143] ?? DecodeString(143, 5041, 78);
		}

		public static String String144() {
			return Cache[144] ?? DecodeString(144, 5119, 20);
		}

		public static String String145() {
			return Cache[145] ?? DecodeString(145, 5139, 49);
		}

		public static String String146() {
			return Cache[146] ?? DecodeString(146, 5188, 25);
		}

		public static String String147() {
			return Cache[147] ?? DecodeString(147, 5213, 68);
		}

		/// <summary>
		/// 5281 + 103 = 5384, where String149 starts.
		/// </summary>
		public static String String148() {
			return Cache[148] ?? DecodeString(148, 5281, 103);
		}

		public static String String149() {
			return Cache[149] ?? DecodeString(149, 5384, 62);
		}

		public static String String150() {
			return Cache[150] ?? DecodeString(150, 5446, 31);
		}

		public static String String151() {
			return Cache[151] ?? DecodeString(151, 5477, 18);
		}

		public static String String152() {
			return Cache[152] ?? DecodeString(152, 5495, 3);
		}

		public static String String153() {
			return Cache[153] ?? DecodeString(153, 5498, 18);
		}

		public static String String154() {
			return Cache[154] ?? DecodeString(154, 5516, 10);
		}

		public static String String155() {
			return Cache[155] ?? DecodeString(155, 5526, 28);
		}

		public static String String156() {
			return Cache[156] ?? DecodeString(156, 5554, 5);
		}

		public static String String157() {
			return Cache[157] ?? DecodeString(157, 5559, 1);
		}

		/// <summary>
		/// 5560 + 26 = 5586, String159's offset.
		/// </summary>
		public static String String158() {
			return Cache[158] ?? DecodeString(158, 5560, 26);
		}

		public static String String159() {
			return Cache[159] ?? DecodeString(159, 5586, 52);
		}

		public static String String160() {
			return Cache[160] ?? DecodeString(160, 5638, 34);
		}

		public static String String161() {
			return Cache[161] ?? DecodeString(161, 5672, 35);
		}

		public static String String162() {
			return Cache[162] ?? DecodeString(162, 5707, 61);
		}

		public static String String163() {
			return Cache[163] ?? DecodeString(163, 5768, 43);
		}

		public static String String164() {
			return Cache[164] ?? DecodeString(164, 5811, 38);
		}

		public static String String165() {
			return Cache[165] ?? DecodeString(165, 5849, 64);
		}

		public static String String166() {
			return Cache[166] ?? DecodeString(166, 5913, 46);
		}

		public static String String167() {
			return Cache[167] ?? DecodeString(167, 5959, 36);
		}

		public static String String168() {
			return Cache[168] ?? DecodeString(168, 5995, 62);
		}

		public static String String169() {
			return Cache[169] ?? DecodeString(169, 6057, 44);
		}

		/// <summary>
		/// One byte at 6101, and String171 takes the single byte at 6102, so String172 starts at
		/// 6103.
		/// </summary>
		public static String String170() {
			return Cache[170] ?? DecodeString(170, 6101, 1);
		}

		public static String String171() {
			return Cache[171] ?? DecodeString(171, 6102, 1);
		}

		public static String String172() {
			return Cache[172] ?? DecodeString(172, 6103, 8);
		}

		public static String String173() {
			return Cache[173] ?? DecodeString(173, 6111, 4);
		}

		public static String String174() {
			return Cache[174] ?? DecodeString(174, 6115, 16);
		}

		public static String String175() {
			return Cache[175] ?? DecodeString(175, 6131, 25);
		}

		public static String String176() {
			return Cache[176] ?? DecodeString(176, 6156, 25);
		}

		public static String String177() {
			return Cache[177] ?? DecodeString(177, 6181, 41);
		}

		public static String String178() {
			return Cache[178] ?? DecodeString(178, 6222, 7);
		}

		public static String String179() {
			return Cache[179] ?? DecodeString(179, 6229, 7);
		}

		/// <summary>
		/// Five bytes at 6236 end at 6240; String181 takes two bytes at 6241, so String182 starts
		/// at 6243.
		/// </summary>
		public static String String180() {
			return Cache[180] ?? DecodeString(180, 6236, 5);
		}

		public static String String181() {
			return Cache[181] ?? DecodeString(181, 6241, 2);
		}

		public static String String182() {
			return Cache[182] ?? DecodeString(182, 6243, 22);
		}

		public static String String183() {
			return Cache[183] ?? DecodeString(183, 6265, 8);
		}

		public static String String184() {
			return Cache[184] ?? DecodeString(184, 6273, 5);
		}

		public static String String185() {
			return Cache[185] ?? DecodeString(185, 6278, 1);
		}

		public static String String186() {
			return Cache[186] ?? DecodeString(186, 6279, 19);
		}

		public static String String187() {
			return Cache[187] ?? DecodeString(187, 6298, 20);
		}

		public static String String188() {
			return Cache[188] ?? DecodeString(188, 6318, 25);
		}

		public static String String189() {
			return Cache[189] ?? DecodeString(189, 6343, 19);
		}

		public static String String190() {
			return Cache[190] ?? DecodeString(190, 6362, 25);
		}

		public static String String191() {
			return Cache[191] ?? DecodeString(191, 6387, 28);
		}

		public static String String192() {
			return Cache[192] ?? DecodeString(192, 6415, 29);
		}

		public static String String193() {
			return Cache[193] ?? DecodeString(193, 6444, 21);
		}

		/// <summary>
		/// 6465 + 93 = 6558; String195 then takes two bytes, so String196 starts at 6560.
		/// </summary>
		public static String String194() {
			return Cache[194] ?? DecodeString(194, 6465, 93);
		}

		public static String String195() {
			return Cache[195] ?? DecodeString(195, 6558, 2);
		}

		public static String String196() {
			return Cache[196] ?? DecodeString(196, 6560, 90);
		}

		public static String String197() {
			return Cache[197] ?? DecodeString(197, 6650, 61);
		}

		public static String String198() {
			return Cache[198] ?? DecodeString(198, 6711, 47);
		}

		public static String String199() {
			return Cache[199] ?? DecodeString(199, 6758, 17);
		}

		public static String String200() {
			return Cache[200] ?? DecodeString(200, 6775, 18);
		}

		public static String String201() {
			return Cache[201] ?? DecodeString(201, 6793, 62);
		}

		public static String String202() {
			return Cache[202] ?? DecodeString(202, 6855, 62);
		}

		public static String String203() {
			return Cache[203] ?? DecodeString(203, 6917, 42);
		}

		public static String String204() {
			return Cache[204] ?? DecodeString(204, 6959, 14);
		}

		public static String String205() {
			return Cache[205] ?? DecodeString(205, 6973, 13);
		}

		public static String String206() {
			return Cache[206] ?? DecodeString(206, 6986, 3);
		}

		public static String String207() {
			return Cache[207] ?? DecodeString(207, 6989, 63);
		}

		public static String String208() {
			return Cache[208] ?? DecodeString(208, 7052, 41);
		}

		public static String String209() {
			return Cache[209] ?? DecodeString(209, 7093, 58);
		}

		/// <summary>
		/// 7151 + 56 = 7207, String211's offset.
		/// </summary>
		public static String String210() {
			return Cache[210] ?? DecodeString(210, 7151, 56);
		}

		public static String String211() {
			return Cache[211] ?? DecodeString(211, 7207, 23);
		}

		public static String String212() {
			return Cache[212] ?? DecodeString(212, 7230, 55);
		}

		public static String String213() {
			return Cache[213] ?? DecodeString(213, 7285, 26);
		}

		public static String String214() {
			return Cache[214] ?? DecodeString(214, 7311, 64);
		}

		public static String String215() {
			return Cache[215] ?? DecodeString(215, 7375, 54);
		}

		public static String String216() {
			return Cache[216] ?? DecodeString(216, 7429, 34);
		}

		public static String String217() {
			return Cache[217] ?? DecodeString(217, 7463, 54);
		}

		public static String String218() {
			return Cache[218] ?? DecodeString(218, 7517, 88);
		}

		public static String String219() {
			return Cache[219] ?? DecodeString(219, 7605, 89);
		}

		public static String String220() {
			return Cache[220] ?? DecodeString(220, 7694, 93);
		}

		public static String String221() {
			return Cache[221] ?? DecodeString(221, 7787, 107);
		}

		public static String String222() {
			return Cache[222] ?? DecodeString(222, 7894, 73);
		}

		public static String String223() {
			return Cache[223] ?? DecodeString(223, 7967, 87);
		}

		public static String String224() {
			return Cache[224] ?? DecodeString(224, 8054, 101);
		}

		public static String String225() {
			return Cache[225] ?? DecodeString(225, 8155, 106);
		}

		/// <summary>
		/// 244 bytes from 8261 run to 8504, so String227 starts at 8505 and String228 at 8507.
		/// </summary>
		public static String String226() {
			return Cache[226] ?? DecodeString(226, 8261, 244);
		}

		public static String String227() {
			return Cache[227] ?? DecodeString(227, 8505, 2);
		}

		public static String String228() {
			return Cache[228] ?? DecodeString(228, 8507, 4);
		}

		public static String String229() {
			return Cache[229] ?? DecodeString(229, 8511, 4);
		}

		public static String String230() {
			return Cache[230] ?? DecodeString(230, 8515, 4);
		}

		public static String String231() {
			return Cache[231] ?? DecodeString(231, 8519, 19);
		}

		public static String String232() {
			return Cache[232] ?? DecodeString(232, 8538, 23);
		}

		public static String String233() {
			return Cache[233] ?? DecodeString(233, 8561, 5);
		}

		public static String String234() {
			return Cache[234] ?? DecodeString(234, 8566, 6);
		}

		public static String String235() {
			return Cache[235] ?? DecodeString(235, 8572, 6);
		}

		public static String String236() {
			return Cache[236] ?? DecodeString(236, 8578, 3);
		}

		public static String String237() {
			return Cache[237] ?? DecodeString(237, 8581, 14);
		}

		public static String String238() {
			return Cache[238] ?? DecodeString(238, 8595, 7);
		}

		public static String String239() {
			return Cache[239] ?? DecodeString(239, 8602, 5);
		}

		public static String String240() {
			return Cache[240] ?? DecodeString(240, 8607, 4);
		}

		public static String String241() {
			return Cache[241] ?? DecodeString(241, 8611, 3);
		}

		public static String String242() {
			return Cache[242] ?? DecodeString(242, 8614, 4);
		}

		public static String String243() {
			return Cache[243] ?? DecodeString(243, 8618, 5);
		}

		public static String String244() {
			return Cache[244] ?? DecodeString(244, 8623, 8);
		}

		public static String String245() {
			return Cache[245] ?? DecodeString(245, 8631, 7);
		}

		public static String String246() {
			return Cache[246] ?? DecodeString(246, 8638, 6);
		}

		public static String String247() {
			return Cache[247] ?? DecodeString(247, 8644, 6);
		}

		public static String String248() {
			return Cache[248] ?? DecodeString(248, 8650, 9);
		}

		/// <summary>
		/// The three nine-byte slices for slots 248 to 250 sit at 8650, 8659 and 8668, each
		/// starting 9 after the last; String251 then starts at 8677.
		/// </summary>
		public static String String249() {
			return Cache[249] ?? DecodeString(249, 8659, 9);
		}

		public static String String250() {
			return Cache[250] ?? DecodeString(250, 8668, 9);
		}

		public static String String251() {
			return Cache[251] ?? DecodeString(251, 8677, 8);
		}

		public static String String252() {
			return Cache[252] ?? DecodeString(252, 8685, 8);
		}

		public static String String253() {
			return Cache[253] ?? DecodeString(253, 8693, 8);
		}

		public static String String254() {
			return Cache[254] ?? DecodeString(254, 8701, 11);
		}

		public static String String255() {
			return Cache[255] ?? DecodeString(255, 8712, 8);
		}

		public static String String256() {
			return Cache[256] ?? DecodeString(256, 8720, 7);
		}

		public static String String257() {
			return Cache[257] ?? DecodeString(257, 8727, 11);
		}

		public static String String258() {
			return Cache[258] ?? DecodeString(258, 8738, 8);
		}

		public static String String259() {
			return Cache[259] ?? DecodeString(259, 8746, 12);
		}

		public static String String260() {
			return Cache[260] ?? DecodeString(260, 8758, 8);
		}

		public static String String261() {
			return Cache[261] ?? DecodeString(261, 8766, 30);
		}

		public static String String262() {
			return Cache[262] ?? DecodeString(262, 8796, 9);
		}

		public static String String263() {
			return Cache[263] ?? DecodeString(263, 8805, 7);
		}

		public static String String264() {
			return Cache[264] ?? DecodeString(264, 8812, 4);
		}

		public static String String265() {
			return Cache[265] ?? DecodeString(265, 8816, 12);
		}

		/// <summary>
		/// 8828 + 48 = 8876, where String267 begins.
		/// </summary>
		public static String String266() {
			return Cache[266] ?? DecodeString(266, 8828, 48);
		}

		public static String String267() {
			return Cache[267] ?? DecodeString(267, 8876, 17);
		}

		public static String String268() {
			return Cache[268] ?? DecodeString(268, 8893, 57);
		}

		public static String String269() {
			return Cache[269] ?? DecodeString(269, 8950, 59);
		}

		public static String String270() {
			return Cache[270] ?? DecodeString(270, 9009, 60);
		}

		public static String String271() {
			return Cache[271] ?? DecodeString(271, 9069, 5);
		}

		public static String String272() {
			return Cache[272] ?? DecodeString(272, 9074, 61);
		}

		public static String String273() {
			return Cache[273] ?? DecodeString(273, 9135, 7);
		}

		public static String String274() {
			return Cache[274] ?? DecodeString(274, 9142, 7);
		}

		public static String String275() {
			return Cache[275] ?? DecodeString(275, 9149, 7);
		}

		public static String String276() {
			return Cache[276] ?? DecodeString(276, 9156, 5);
		}

		public static String String277() {
			return Cache[277] ?? DecodeString(277, 9161, 60);
		}

		public static String String278() {
			return Cache[278] ?? DecodeString(278, 9221, 31);
		}

		public static String String279() {
			return Cache[279] ?? DecodeString(279, 9252, 58);
		}

		/// <summary>
		/// 9310 + 16 = 9326, String281's offset.
		/// </summary>
		public static String String280() {
			return Cache[280] ?? DecodeString(280, 9310, 16);
		}

		public static String String281() {
			return Cache[281] ?? DecodeString(281, 9326, 65);
		}

		public static String String282() {
			return Cache[282] ?? DecodeString(282, 9391, 10);
		}

		public static String String283() {
			return Cache[283] ?? DecodeString(283, 9401, 12);
		}

		public static String String284() {
			return Cache[284] ?? DecodeString(284, 9413, 69);
		}

		public static String String285() {
			return Cache[285] ?? DecodeString(285, 9482, 69);
		}

		public static String String286() {
			return Cache[286] ?? DecodeString(286, 9551, 20);
		}

		public static String String287() {
			return Cache[287] ?? DecodeString(287, 9571, 43);
		}

		public static String String288() {
			return Cache[288] ?? DecodeString(288, 9614, 26);
		}

		public static String String289() {
			return Cache[289] ?? DecodeString(289, 9640, 28);
		}

		public static String String290() {
			return Cache[290] ?? DecodeString(290, 9668, 8);
		}

		public static String String291() {
			return Cache[291] ?? DecodeString(291, 9676, 26);
		}

		public static String String292() {
			return Cache[292] ?? DecodeString(292, 9702, 26);
		}

		public static String String293() {
			return Cache[293] ?? DecodeString(293, 9728, 81);
		}

		public static String String294() {
			return Cache[294] ?? DecodeString(294, 9809, 8);
		}

		public static String String295() {
			return Cache[295] ?? DecodeString(295, 9817, 92);
		}

		public static String String296() {
			return Cache[296] ?? DecodeString(296, 9909, 68);
		}

		public static String String297() {
			return Cache[297] ?? DecodeString(297, 9977, 66);
		}

		/// <summary>
		/// 10043 + 110 = 10153, the offset of String299.
		/// </summary>
		public static String String298() {
			return Cache[298] ?? DecodeString(298, 10043, 110);
		}

		public static String String299() {
			return Cache[299] ?? DecodeString(299, 10153, 9);
		}

		public static String String300() {
			return Cache[300] ?? DecodeString(300, 10162, 39);
		}

		public static String String301() {
			return Cache[301] ?? DecodeString(301, 10201, 21);
		}

		public static String String302() {
			return Cache[302] ?? DecodeString(302, 10222, 27);
		}

		public static String String303() {
			return Cache[303] ?? DecodeString(303, 10249, 18);
		}

		public static String String304() {
			return Cache[304] ?? DecodeString(304, 10267, 22);
		}

		public static String String305() {
			return Cache[305] ?? DecodeString(305, 10289, 83);
		}

		/// <summary>
		/// 10372 + 31 = 10403, String307's offset.
		/// </summary>
		public static String String306() {
			return Cache[306] ?? DecodeString(306, 10372, 31);
		}

		public static String String307() {
			return Cache[307] ?? DecodeString(307, 10403, 14);
		}

		public static String String308() {
			return Cache[308] ?? DecodeString(308, 10417, 17);
		}

		public static String String309() {
			return Cache[309] ?? DecodeString(309, 10434, 10);
		}

		public static String String310() {
			return Cache[310] ?? DecodeString(310, 10444, 19);
		}

		public static String String311() {
			return Cache[311] ?? DecodeString(311, 10463, 76);
		}

		public static String String312() {
			return Cache[312] ?? DecodeString(312, 10539, 20);
		}

		public static String String313() {
			return Cache[313] ?? DecodeString(313, 10559, 21);
		}

		public static String String314() {
			return Cache[314] ?? DecodeString(314, 10580, 57);
		}

		public static String String315() {
			return Cache[315] ?? DecodeString(315, 10637, 43);
		}

		public static String String316() {
			return Cache[316] ?? DecodeString(316, 10680, 30);
		}

		/// <summary>
		/// Slots 317 and 318 take five bytes each, at 10710 and 10715, so String319 begins at
		/// 10720.
		/// </summary>
		public static String String317() {
			return Cache[317] ?? DecodeString(317, 10710, 5);
		}

		public static String String318() {
			return Cache[318] ?? DecodeString(318, 10715, 5);
		}

		public static String String319() {
			return Cache[319] ?? DecodeString(319, 10720, 6);
		}

		public static String String320() {
			return Cache[320] ?? DecodeString(320, 10726, 6);
		}

		public static String String321() {
			return Cache[321] ?? DecodeString(321, 10732, 19);
		}

		/// <summary>
		/// 124 bytes from 10751 end at 10874, so String323 starts at 10875.
		/// </summary>
		public static String String322() {
			return Cache[322] ?? DecodeString(322, 10751, 124);
		}

		public static String String323() {
			return Cache[323] ?? DecodeString(323, 10875, 4);
		}

		public static String String324() {
			return Cache[324] ?? DecodeString(324, 10879, 2);
		}

		/// <summary>
		/// 10881 + 98 = 10979, where String326 starts.
		/// </summary>
		public static String String325() {
			return Cache[325] ?? DecodeString(325, 10881, 98);
		}

		public static String String326() {
			return Cache[326] ?? DecodeString(326, 10979, 15);
		}

		public static String String327() {
			return Cache[327] ?? DecodeString(327, 10994, 104);
		}

		public static String String328() {
			return Cache[328] ?? DecodeString(328, 11098, 43);
		}

		/// <summary>
		/// 11098 + 43 = 11141 is this offset; its three bytes end at 11143, so String330 begins at
		/// 11144.
		/// </summary>
		public static String String329() {
			return Cache[329] ?? DecodeString(329, 11141, 3);
		}

		public static String String330() {
			return Cache[330] ?? DecodeString(330, 11144, 106);
		}

		public static String String331() {
			return Cache[331] ?? DecodeString(331, 11250, 44);
		}

		public static String String332() {
			return Cache[332] ?? DecodeString(332, 11294, 24);
		}

		public static String String333() {
			return Cache[333] ?? DecodeString(333, 11318, 25);
		}

		/// <summary>
		/// 11343 + 112 = 11455, String335's offset.
		/// </summary>
		public static String String334() {
			return Cache[334] ?? DecodeString(334, 11343, 112);
		}

		public static String String335() {
			return Cache[335] ?? DecodeString(335, 11455, 10);
		}

		public static String String336() {
			return Cache[336] ?? DecodeString(336, 11465, 4);
		}

		public static String String337() {
			return Cache[337] ?? DecodeString(337, 11469, 33);
		}

		public static String String338() {
			return Cache[338] ?? DecodeString(338, 11502, 15);
		}

		/// <summary>
		/// Last accessor. Its slice covers bytes 11517 through 11574, so EncodedData needs at least
		/// 11575 bytes to serve it. Slot 339 is the highest index used, which is why Cache needs
		/// 340 slots. An entry appended after it would take index 340 and offset 11575, and Cache
		/// would have to grow to at least 341 slots.
		/// </summary>
		public static String String339() {
			return Cache[339] ?? DecodeString(339, 11517, 58);
		}
	}
}
