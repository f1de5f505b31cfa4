/*
 * Finds which public instance fields and properties of a type take part in binding, pairing each
 * with a reflection-based updater that reads and writes it and with its bind info. A member uses
 * the first IBindInfo attribute found on it; when autoBindInfo is set, a member without one binds
 * under its own name as optional with a null default, and otherwise it is skipped. Fields are
 * yielded before properties. BindInfoCache keeps the resulting array for each combination of type,
 * autoBindInfo and binding flags, so the reflection runs once per combination.
 */
using Nornerio.CoreData.Pattern;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Nornerio.Bamboo.Parsers
{
	public class BindInfoCache
	{
		Dictionary<string, IEnumerable<(IMemberUpdater MemberUpdater, IBindInfo Info)>> _cache = new Dictionary<string, IEnumerable<(IMemberUpdater MemberUpdater, IBindInfo Info)>>();
		public IEnumerable<(IMemberUpdater MemberUpdater, IBindInfo Info)> GetBindInfos(Type type, bool autoBindInfo, BindingFlags flags = BindingFlags.Public | BindingFlags.Instance)
		{
			// The key joins the type's name, the auto flag and the flags text, such as
			// "MyType_True_Instance, Public".
			var key = $"{type}_{autoBindInfo}_{flags}";
			if(!_cache.TryGetValue(key, out var infos))
			{
				// ToArray forces the lazy iterator, so reflection runs once and every later caller
				// with this key receives the same array.
				infos = BindInfoHelper.GetBindInfos(type, autoBindInfo, flags).ToArray();
				_cache.Add(key, infos);
			}
			return infos;
		}
	}

	public static class BindInfoHelper
	{
		public static IEnumerable<(IMemberUpdater MemberUpdater, IBindInfo Info)> GetBindInfos(Type type, bool autoBindInfo, BindingFlags flags = BindingFlags.Public | BindingFlags.Instance)
		{
			// GetBindInfos is an iterator, so this check and all reflection run only when the
			// result is enumerated; a null type gives an empty sequence.
			if(type == null)
			{
				yield break;
			}

			foreach (var field  in type.GetFields(flags))
			{
				var attributes = field.GetCustomAttributes(typeof(IBindInfo), true);
				IBindInfo bindInfo = null;
				// No attribute means the member is skipped unless autoBindInfo asks for it to bind
				// by its own name.
				if(attributes.Length == 0)
				{
					if(!autoBindInfo)
					{
						continue;
					}
					bindInfo = new MemberNameBindInfo()
					{
						MemberName = field.Name
					};
				}
				else
				{
					// When several matching attributes are present, only the first one returned is
					// used.
					bindInfo = attributes[0] as IBindInfo;
				}

				if (bindInfo != null)
				{
					yield return new ValueTuple<IMemberUpdater, IBindInfo>
					(
						new FieldUpdater(field)
						, bindInfo
					);
				}
			}
			foreach (var property in type.GetProperties(flags))
			{
				// Properties follow the same rules as fields above, each wrapped in a
				// PropertyUpdater.
				var attributes = property.GetCustomAttributes(typeof(IBindInfo), true);
				IBindInfo bindInfo = null;
				if (attributes.Length == 0)
				{
					if (!autoBindInfo)
					{
						continue;
					}
					bindInfo = new MemberNameBindInfo()
					{
						MemberName = property.Name
					};
				}
				else
				{
					bindInfo = attributes[0] as IBindInfo;
				}
				if (bindInfo != null)
				{
					yield return new ValueTuple<IMemberUpdater, IBindInfo>
					(
						new PropertyUpdater(property)
						, bindInfo
					);
				}
			}
		}

		/// <summary>
		/// Gives field access through the IMemberUpdater interface by delegating each member to the
		/// wrapped FieldInfo.
		/// </summary>
		class FieldUpdater : IMemberUpdater
		{
			FieldInfo _fieldInfo;
			public FieldUpdater(FieldInfo fieldInfo)
			{
				_fieldInfo = fieldInfo;
			}

			public Type ValueType => _fieldInfo.FieldType;

			/// <summary>
			/// Readonly fields and const fields report as not writeable; SetValue itself does not
			/// check this.
			/// </summary>
			public bool Writeable => !_fieldInfo.IsInitOnly && !_fieldInfo.IsLiteral;

			/// <summary>
			/// Holds a value only for const fields, whose value is stored in metadata.
			/// </summary>
			public object GetRawConstantValue()
			{
				return _fieldInfo.GetRawConstantValue();
			}

			public object GetValue(object obj)
			{
				return _fieldInfo.GetValue(obj);
			}

			public void SetValue(object obj, object value)
			{
				_fieldInfo.SetValue(obj, value);
			}
		}

		/// <summary>
		/// Gives property access through the IMemberUpdater interface by delegating each member to
		/// the wrapped PropertyInfo.
		/// </summary>
		class PropertyUpdater : IMemberUpdater
		{
			PropertyInfo _propInfo;
			public PropertyUpdater(PropertyInfo fieldInfo)
			{
				_propInfo = fieldInfo;
			}
			public Type ValueType => _propInfo.PropertyType;

			/// <summary>
			/// True whenever the property has a set accessor.
			/// </summary>
			public bool Writeable => _propInfo.CanWrite;

			public object GetRawConstantValue()
			{
				return _propInfo.GetRawConstantValue();
			}

			public object GetValue(object obj)
			{
				return _propInfo.GetValue(obj);
			}

			public void SetValue(object obj, object value)
			{
				_propInfo.SetValue(obj, value);
			}
		}

		/// <summary>
		/// Bind info made for members without an attribute: the bind name is the member name, there
		/// is no default value, and the pull group is Optional.
		/// </summary>
		class MemberNameBindInfo : IBindInfo
		{
			public string MemberName { get; set; }

			public string GetBindName()
			{
				return MemberName;
			}

			public object GetDefaultValue()
			{
				return null;
			}

			public PullGroup GetPullGroup()
			{
				return PullGroup.Optional;
			}
		}
	}
}
