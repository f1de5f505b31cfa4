using System;
using System.Collections.Generic;
using Nornerio.ClojureTool;
using UnityEngine;

/// <summary>
/// Reads Clojure data as the app's values. Global and partial, so every part of the app finds it by one
/// name and can add its readers beside these.
/// </summary>
public static partial class DataConverter
{
  public static Vector3 CastVector3(object o, Vector3 def = default) => o.CastVector3(def);

  public static HashSet<T> CastHashSet<T>(object o, Func<object, T> cast) => o.CastHashSet(cast);
}
