/*
 * xUnit tests that run AnimatorProxy against stub Animators. For each test, a helper builds a
 * proxy over the fields' primary and secondary and calls Awake through reflection. The test then
 * changes the primary, calls UpdateAnimationState, and reads back what reached the secondary.
 * xUnit creates a new instance for each test, so the fields start fresh every time.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static UnityEngine.AnimatorControllerParameterType;

public class AnimatorProxyTests
{
    static readonly AnimatorControllerParameter[] Parameters =
    {
        new() { name = "Grounded", type = Bool },
        new() { name = "Speed", type = Float },
        new() { name = "Combo", type = Int },
        new() { name = "Jump", type = Trigger },
    };

    /// <summary>
    /// Not readonly, because tests replace it before calling the helper so the proxy wraps the
    /// replacement.
    /// </summary>
    Animator m_primary = new(1, Parameters);
    readonly Animator m_secondary = new(1, Parameters);

    // Fills the fields as the Inspector would and sends Awake as Unity does.
    AnimatorProxy Awake()
    {
        // The secondary list holds a null ahead of the real secondary, so every update runs with
        // that empty entry present.
        var proxy = new AnimatorProxy { PrimaryAnimator = this.m_primary, SecondaryAnimators = new() { null, this.m_secondary }, IgnoredParameters = new() };
        typeof(AnimatorProxy).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(proxy, BindingFlags.DoNotWrapExceptions, null, null, null);
        return proxy;
    }

    [Fact]
    public void AwakeKeepsThePrimarysParametersAndFailsWithoutAPrimary()
    {
        // Assert.Same requires Awake to keep the primary's own parameters array, not a copy.
        Assert.Same(Parameters, typeof(AnimatorProxy).GetField("m_primaryParameters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Awake()));
        this.m_primary = null;
        Assert.Throws<System.Exception>(() => this.Awake());
    }

    [Fact]
    public void UpdateMirrorsThePrimaryOntoEachSecondary()
    {
        var proxy = this.Awake();
        this.m_primary.SetBool("Grounded", true);
        this.m_primary.SetFloat("Speed", 2f);
        this.m_primary.SetInteger("Combo", 3);
        this.m_primary.SetBool("Jump", true);
        this.m_primary.Play(7, 0, 0.4f);

        proxy.UpdateAnimationState();

        Assert.True(this.m_secondary.GetBool(Parameters[0].nameHash));
        Assert.Equal(3, this.m_secondary.GetInteger(Parameters[2].nameHash));
        Assert.Equal(7, this.m_secondary.GetCurrentAnimatorStateInfo(0).fullPathHash);

        // On the second update, the test expects Speed to stay 2 because it is now ignored. It
        // expects Jump to stay true after the primary clears it. It expects the state time to stay
        // at 0.4 rather than 0.9.
        proxy.IgnoredParameters.Add("Speed");
        this.m_primary.SetFloat("Speed", 5f);
        this.m_primary.SetBool("Jump", false);
        this.m_primary.Play(7, 0, 0.9f);
        proxy.UpdateAnimationState();

        Assert.Equal(2f, this.m_secondary.GetFloat(Parameters[1].nameHash));
        Assert.True(this.m_secondary.GetBool(Parameters[3].nameHash));
        Assert.Equal(0.4f, this.m_secondary.GetCurrentAnimatorStateInfo(0).normalizedTime);
    }

    /// <summary>
    /// Rows give the primary's layer count, which layer is in transition, the force flag and the
    /// expected copy. One layer in transition copies only when forced. With two layers, layer 1 in
    /// transition still copies. With three layers, layer 1 or 2 in transition blocks the copy.
    /// </summary>
    [Theory]
    [InlineData(1, 0, false, false)]
    [InlineData(1, 0, true, true)]
    [InlineData(2, 1, false, true)]
    [InlineData(3, 1, false, false)]
    [InlineData(3, 2, false, false)]
    public void ATransitionHoldsTheUpdateUnlessForced(int layers, int layerInTransition, bool force, bool copied)
    {
        this.m_primary = new(layers, Parameters);
        this.m_primary.SetBool("Grounded", true);
        this.m_primary.InTransition[layerInTransition] = true;

        this.Awake().UpdateAnimationState(force);

        // The secondary starts with Grounded false, so reading true shows the copy happened.
        Assert.Equal(copied, this.m_secondary.GetBool(Parameters[0].nameHash));
    }
}
