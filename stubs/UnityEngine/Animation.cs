// Stand-in for UnityEngine: animators and their controllers. An animator keeps its parameters and the triggers set
// on it; with no state machine to run, it stays in its entry state. Nothing moves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object
    {
        public virtual AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    /// <summary>A controller whose clips, each named after the clip it replaces, can be swapped.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public override AnimationClip[] animationClips
        {
            get => runtimeAnimatorController?.animationClips.Select(c => overrides.TryGetValue(c.name, out var o) ? o : c).ToArray() ?? new AnimationClip[0];
            set { }
        }

        public AnimationClip this[string name]
        {
            get => overrides.TryGetValue(name, out var c) ? c : runtimeAnimatorController?.animationClips.FirstOrDefault(a => a.name == name);
            set => overrides[name] = value;
        }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
        public int nameHash => Animator.StringToHash(name);
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public int fullPathHash { get; internal set; }
        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        readonly HashSet<int> triggers = new HashSet<int>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimatorControllerParameter[] parameters { get; set; } = new AnimatorControllerParameter[0];

        public static int StringToHash(string name) => (name ?? "").Aggregate(17, (h, c) => unchecked(h * 31 + c));

        public void SetInteger(string name, int value) => ints[StringToHash(name)] = value;

        public int GetInteger(string name) => ints.TryGetValue(StringToHash(name), out var v) ? v : 0;

        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;

        public bool GetBool(string name) => bools.TryGetValue(StringToHash(name), out var v) && v;

        public void SetTrigger(string name) => triggers.Add(StringToHash(name));

        public void ResetTrigger(string name) => triggers.Remove(StringToHash(name));

        /// <summary>Whether the trigger is set and not consumed; no state machine consumes it here.</summary>
        public bool IsTriggerSet(string name) => triggers.Contains(StringToHash(name));

        /// <summary>The entry state of the layer.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
    }
}
