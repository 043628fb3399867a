/*
 * Keeps a set of secondary Animators in step with one primary Animator. Awake caches the primary's
 * parameter list, and UpdateAnimationState copies each non-ignored parameter value to every
 * non-null secondary by name. It then moves any secondary whose layer-0 state differs into the
 * primary's state at the same normalized time. Calls are skipped while the primary is
 * transitioning unless forced.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;


public class AnimatorProxy : MonoBehaviour
{
    public Animator PrimaryAnimator;

    public List<Animator> SecondaryAnimators;

    public List<string> IgnoredParameters;

    AnimatorControllerParameter[] m_primaryParameters;
    
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Awake()
    {
        Assert.IsNotNull(this.PrimaryAnimator);
        // Cached once, so parameters added to the controller later are not mirrored.
        this.m_primaryParameters = this.PrimaryAnimator.parameters;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateAnimationState(bool force = false)
    {
        // With force false, nothing is copied while layer 0 is transitioning, or layers 1 or 2
        // when they exist.
        if (!force && this.IsInTrasition(this.PrimaryAnimator))
            return;

        var primaryStateInfo = this.PrimaryAnimator.GetCurrentAnimatorStateInfo(0);
        // Values are read from the primary by hash but written by name, so each secondary needs
        // parameters with the same names.
        foreach (AnimatorControllerParameter parameter in this.m_primaryParameters)
        {
            if (this.IgnoredParameters.Contains(parameter.name))
                continue;

            foreach (Animator secondaryAnimator in this.SecondaryAnimators)
            {
                if (secondaryAnimator == null)
                    continue;

                switch (parameter.type)
                {
                    case AnimatorControllerParameterType.Bool:
                        secondaryAnimator.SetBool(parameter.name, this.PrimaryAnimator.GetBool(parameter.nameHash));
                        break;
                    case AnimatorControllerParameterType.Float:
                        secondaryAnimator.SetFloat(parameter.name, this.PrimaryAnimator.GetFloat(parameter.nameHash));
                        break;
                    case AnimatorControllerParameterType.Int:
                        secondaryAnimator.SetInteger(parameter.name, this.PrimaryAnimator.GetInteger(parameter.nameHash));
                        break;
                    case AnimatorControllerParameterType.Trigger:
                        // A trigger is only copied while it is set on the primary, so an unset
                        // trigger never clears anything on a secondary.
                        if (this.PrimaryAnimator.GetBool(parameter.nameHash))
                            secondaryAnimator.SetBool(parameter.name, this.PrimaryAnimator.GetBool(parameter.nameHash));
                        break;
                }
            }
        }

        foreach (Animator secondaryAnimator in this.SecondaryAnimators)
        {
            if (secondaryAnimator != null)
            {
                var secondaryStateInfo = secondaryAnimator.GetCurrentAnimatorStateInfo(0);
                // Play is called only on a mismatch, so a secondary already in that state keeps
                // its own playback time.
                if (primaryStateInfo.fullPathHash != secondaryStateInfo.fullPathHash)
                {
                    secondaryAnimator.Play(primaryStateInfo.fullPathHash, 0, primaryStateInfo.normalizedTime);
                }
            }
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    bool IsInTrasition(Animator animator)
    {
        // Layers 1 and 2 are checked only when there are at least three layers. With two layers,
        // only layer 0 counts.
        return animator.IsInTransition(0) || (3 <= animator.layerCount && (animator.IsInTransition(1) || animator.IsInTransition(2)));
    }
}
