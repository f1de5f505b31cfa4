/*
 * Converts strings into EDN-friendly forms, either escaping special characters for use inside a
 * string literal or rewriting identifiers into lower-case hyphenated names.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;


namespace Nornerio.Bamboo.EDN
{
	public static class EdnStringConverter
	{
		private static readonly Dictionary<char, string> charToEscapeSequenceDict = new Dictionary<char, string>()
		{
			{'\\', @"\\"},
			{'"', @"\"""},
			{'\r', @"\r"},
			{'\f', @"\f"},
			{'\n', @"\n"},
			{'\t', @"\t"},
			{'\b', @"\b"},
		};
		/// <summary>
		/// Each character found in the dictionary is replaced by its escape sequence and every
		/// other character is copied unchanged, so a tab becomes backslash-t; no surrounding quotes
		/// are added, and a null input throws when the loop starts.
		/// </summary>
		public static string ConvertStringToEscapeLiteral(string inputStr)
		{
			StringBuilder strBuilder = new StringBuilder();
			foreach (var charValue in inputStr)
			{
				if (charToEscapeSequenceDict.ContainsKey(charValue))
				{
					strBuilder.Append(charToEscapeSequenceDict[charValue]);
				}
				else
				{
					strBuilder.Append(charValue);
				}
			}

			return strBuilder.ToString();
		}

		/// <summary>
		/// Underscores become hyphens first, then a hyphen goes before each upper-case letter that
		/// follows a lower-case one, and the post-increment steps past the inserted hyphen. For
		/// example, "MyValue_Name" becomes "My-Value-Name" and then "my-value-name", while "_id"
		/// becomes "-id" and then "id" after TrimStart.
		/// </summary>
		public static string ToEdnStyleString(this string str)
		{
			var        name   = str.Replace("_", "-");
			for (int i = 1; i < name.Length; i++)
			{
				if (char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
				{
					name = name.Insert(i++, "-");
				}
			}

			return name.ToLower(CultureInfo.CurrentCulture).TrimStart('-');
		}
	}
}
