/*
 * Exception for a failed parse that records the field name, target type and input text, and prints
 * all three after the message.
 */
using System;

namespace Nornerio.Bamboo.Parsers
{
	public class ParseErrorException : Exception
	{
		public string Field { get; private set; }

		public Type Target { get; private set; }

		public string Input { get; private set; }

		public ParseErrorException(string field, Type target, string input, string message) : base(message)
		{
			Field = field;
			Target = target;
			Input = input;
		}

		public override string ToString()
		{
			return $"{Message}\nTarget:{Target}, {Field}\nInput:{Input}";
		}
	}
}
