/*
 * Converts between strings, booleans and hexadecimal text, with booleans written as "1" or "0" and
 * read back without regard to case.
 */
using System;
using System.Globalization;
namespace Nornerio.Bamboo
{
	public static class Converter
	{
		public static bool ToBool(string str)
		{
			// Only "1" or "true" in any case yields true; null, empty or any other text yields
			// false.
			return "1".Equals(str, StringComparison.OrdinalIgnoreCase) || "true".Equals(str, StringComparison.OrdinalIgnoreCase);
		}

		public static string ToIntStr(this bool value)
		{
			return value ? "1" : "0";
		}

		public static string ToHexStr(this int value)
		{
			return value.ToString("X");
		}

		public static string ToHexStr(this int value, int hexStrMinLength)
		{
			// The number after X is the minimum digit count, so 255 with length 4 uses format "X4"
			// and gives "00FF".
			return value.ToString(string.Format("X{0}", hexStrMinLength));
		}

		public static int HexStrToInt(string hexStr)
		{
			// Takes bare hex digits only, so "FF" gives 255 and a "0x" prefix throws
			// FormatException.
			return int.Parse(hexStr, NumberStyles.AllowHexSpecifier);
		}
	}
}
