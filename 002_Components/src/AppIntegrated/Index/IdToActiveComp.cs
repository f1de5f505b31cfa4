/*
 * Builds a syncer that activates each listed object whose name equals the keyword name at idKey
 * and deactivates the others.
 */
using UnityEngine;
using Nornerio.ClojureTool;

namespace AppIntegrated.Index
{
  public class IdToActiveComp : MonoBehaviour
  {
    [Header("物体名称对应id的keyword的name")]
    public GameObject[] gos;

    public static RenderContext.Syncer MakeSyncer(object idKey)
    {
      return (renderer, data) =>
      {
        var comp = renderer.GetComponent<IdToActiveComp>();
        var kidx = data.Get(idKey).CastKeyword();
        // A missing keyword gives null, which deactivates every entry. The syncer returns no
        // cleanup.
        var prefabName = kidx?.Name;
        foreach (var p in comp.gos)
        {
          if (p != null)
          {
            p.SetActive(p.name == prefabName);
          }
        }

        return null;
      };
    }
  }
}
