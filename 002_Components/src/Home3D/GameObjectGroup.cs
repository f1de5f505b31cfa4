/*
 * Turns a set of GameObjects on or off. An item that has an IActiveDelegate component handles the
 * request itself instead of being toggled directly.
 */
using UnityEngine;

namespace Home3D
{
  public class GameObjectGroup  : MonoBehaviour
  {
    [SerializeField] private GameObject[] items;

    public void SetActive(bool active)
    {
      foreach (var item in items)
      {
        var del = item.GetComponent<IActiveDelegate>();
        if (del != null)
        {
          del.SetActive(active);
        }
        else
        {
          item.SetActive(active);
        }
      }
    }
  }
}
