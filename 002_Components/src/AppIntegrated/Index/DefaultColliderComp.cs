/*
 * Holds a collider reference and a click UnityEvent set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace AppIntegrated.Index
{
  public class DefaultColliderComp : MonoBehaviour
  {
    public Collider defaultCollider;
    public UnityEvent defaultClickAction;
  }
}
