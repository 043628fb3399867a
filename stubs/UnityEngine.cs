// Stands in for the Unity engine, which cannot run here: only the members that AnimatorProxy
// calls, with values kept in memory. It plays no animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public enum AnimatorControllerParameterType
    {
        Bool,
        Float,
        Int,
        Trigger,
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;

        /// <summary>
        /// Unity derives this hash with Animator.StringToHash; this stub uses string.GetHashCode,
        /// which .NET may vary between runs.
        /// </summary>
        public int nameHash => this.name.GetHashCode();
    }

    public record struct AnimatorStateInfo(int fullPathHash, float normalizedTime);

    public class Animator
    {
        public readonly AnimatorControllerParameter[] parameters;
        public readonly bool[] InTransition;
        readonly AnimatorStateInfo[] m_states;
        readonly Dictionary<int, object> m_values = new();

        public Animator(int layerCount, params AnimatorControllerParameter[] parameters)
        {
            this.parameters = parameters;
            this.InTransition = new bool[layerCount];
            this.m_states = new AnimatorStateInfo[layerCount];
        }

        public int layerCount => this.InTransition.Length;
        public bool IsInTransition(int layer) => this.InTransition[layer];
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => this.m_states[layer];

        public bool GetBool(int nameHash) => (bool)this.m_values.GetValueOrDefault(nameHash, false);
        public float GetFloat(int nameHash) => (float)this.m_values.GetValueOrDefault(nameHash, 0f);
        public int GetInteger(int nameHash) => (int)this.m_values.GetValueOrDefault(nameHash, 0);

        public void SetBool(string name, bool value) => this.m_values[name.GetHashCode()] = value;
        public void SetFloat(string name, float value) => this.m_values[name.GetHashCode()] = value;
        public void SetInteger(string name, int value) => this.m_values[name.GetHashCode()] = value;

        public void Play(int stateHash, int layer, float normalizedTime) => this.m_states[layer] = new(stateHash, normalizedTime);
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsNotNull(object value)
        {
            // On null, Unity throws AssertionException; this stub throws a plain Exception.
            if (value == null)
                throw new System.Exception("Value is null.");
        }
    }
}
