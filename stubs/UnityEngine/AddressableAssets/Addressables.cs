// Stand-in for Unity's Addressables: assets loaded by key from what the build registers (StandInAssets.Register);
// a key the build lacks loads a blank placeholder of the asked type, named by the key.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine.AddressableAssets
{
    public struct AsyncOperationHandle<T>
    {
        public Task<T> Task { get; internal set; }
        public T Result => Task.Result;
    }

    public static class Addressables
    {
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object, new() =>
            new AsyncOperationHandle<T> { Task = System.Threading.Tasks.Task.FromResult(StandInAssets.Find<T>(key?.ToString())) };

        public static void Release<T>(AsyncOperationHandle<T> handle) { }
    }

    /// <summary>The assets of the build, by key.</summary>
    public static class StandInAssets
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string key, Object asset) => assets[key] = asset;

        public static void Unregister(string key) => assets.Remove(key);

        internal static T Find<T>(string key) where T : Object, new() =>
            key != null && assets.TryGetValue(key, out var a) && a is T t ? t : new T { name = key };
    }
}
