/*
 * Stores values by string key, each with an expiry time taken from the local clock. Past that time
 * an entry reads as missing, but it stays in the dictionary until it is overwritten or removed.
 */
using System;
using System.Collections.Generic;

namespace Nornerio.Bamboo.Utils
{
	public class CachePool<T>
	{
		TimeSpan defaultValidityPeriod;

		public CachePool(TimeSpan validityPeriod)
		{
			defaultValidityPeriod = validityPeriod;
		}

		public void Add(string key, T t, TimeSpan? validityPeriod = null)
		{
			// Adding an existing key replaces its entry and restarts its lifetime.
			caches[key] = Cache.Create(t, validityPeriod ?? defaultValidityPeriod);
		}

		Dictionary<string, Cache> caches = new Dictionary<string, Cache>();

		struct Cache
		{
			public T Object;

			DateTime expiredTime;

			public bool IsValid()
			{
				// The expiry is exclusive, so at exactly expiredTime the entry is already invalid.
				return DateTime.Now < expiredTime;
			}

			public static Cache Create(T obj, TimeSpan validityPeriod)
			{
				return new Cache()
				{
					Object = obj,
					expiredTime = DateTime.Now + validityPeriod
				};
			}
		}

		public bool TryGet(string key, out T t)
		{
			var exist = caches.TryGetValue(key, out var cache) && cache.IsValid();
			// A missing or expired entry yields default(T) and false.
			t = exist ? cache.Object : default;
			return exist;
		}

		public void Remove(string key)
		{
			caches.Remove(key);
		}
	}
}
