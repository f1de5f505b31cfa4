/*
 * Tells whether a type is a ValueTuple of one to eight elements, optionally checking its base
 * types as well.
 */
using System;
namespace Nornerio.Bamboo.Utils
{
	public static class TypeExtension
	{
		public static bool IsValueTupleType(this Type type, bool checkBaseTypes = false)
		{
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}
			while (type != null)
			{
				if (type.IsGenericType)
				{
					var tupleType = type.GetGenericTypeDefinition();
					// Open generic definitions match as well, since the definition returns itself.
					// Tuples longer than seven elements still match, because they use the
					// eight-parameter form with a nested rest element.
					if (tupleType == typeof(ValueTuple<>) ||
						tupleType == typeof(ValueTuple<,>) ||
						tupleType == typeof(ValueTuple<,,>) ||
						tupleType == typeof(ValueTuple<,,,>) ||
						tupleType == typeof(ValueTuple<,,,,>) ||
						tupleType == typeof(ValueTuple<,,,,,>) ||
						tupleType == typeof(ValueTuple<,,,,,,>) ||
						tupleType == typeof(ValueTuple<,,,,,,,>))
					{
						return true;
					}
				}
				if (!checkBaseTypes)
				{
					break;
				}
				// The walk ends at object, whose BaseType is null.
				type = type.BaseType;
			}
			return false;
		}
	}
}
