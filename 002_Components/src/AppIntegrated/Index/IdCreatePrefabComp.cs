/*
 * Builds a syncer that instantiates, under the renderer, the prefab whose name matches the keyword
 * name found at idKey in the entity data. The syncer returns a cleanup that destroys that
 * instance.
 */
using System.Linq;
using UnityEngine;
using Nornerio.ClojureTool;

namespace AppIntegrated.Index
{
  public class IdCreatePrefabComp : MonoBehaviour
  {
    [Header("预设名称对应id的keyword的name")]
    public GameObject[] prefabs;

    public static RenderContext.Syncer MakeSyncer(object idKey)
    {
      return (renderer, data) =>
      {
        var comp = renderer.GetComponent<IdCreatePrefabComp>();
        var kidx = data.Get(idKey).CastKeyword();
        var prefabName = kidx?.Name;
        // If no name matches or the keyword is missing, nothing is created and the cleanup does
        // nothing.
        var p = comp.prefabs.FirstOrDefault(p => p.name == prefabName);
        GameObject ins = null;
        if (p != null)
        {
          ins = Instantiate(p, comp.transform);
        }

        return () =>
        {
          if (ins != null)
          {
            Destroy(ins);
          }
        };
      };
    }
  }
}
