/*
 * Forwards Unity's OnEnable and OnDisable callbacks to two UnityEvents set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace AppIntegrated.EntityBridge.ActionComp
{
  public class EnableEventComp : MonoBehaviour
  {
    // ReSharper disable once FieldCanBeMadeReadOnly.Local
    [SerializeField] private UnityEvent onEnable  = null;
    [SerializeField] private UnityEvent onDisable = null;

    private void OnEnable()
    {
      // Runs every time the object becomes active, not only the first time.
      onEnable.Invoke();
    }

    private void OnDisable()
    {
      onDisable.Invoke();
    }
  }
}
