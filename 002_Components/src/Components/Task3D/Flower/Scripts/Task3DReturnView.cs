/*
 * MonoBehaviour with no members, so attaching it adds no behavior.
 */
using UnityEngine;


namespace Components.Task3D.Flower.Scripts
{
    public class Task3DReturnView : MonoBehaviour
    {
    }
}
