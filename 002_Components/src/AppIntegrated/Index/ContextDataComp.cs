/*
 * Attaches an arbitrary context data object to a GameObject.
 */
using UnityEngine;

namespace AppIntegrated.Index
{
  public class ContextDataComp : MonoBehaviour
  {
    public object ContextData;
  }
}
