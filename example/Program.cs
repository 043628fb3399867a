/*
 * Builds a primary and a secondary stub Animator that share four parameters and gives both to an
 * AnimatorProxy. It runs the proxy's private Awake, then sets every parameter and a layer-0 state
 * on the primary. After one UpdateAnimationState call it prints what the secondary reports.
 */
#:project ../src/AnimatorProxy.csproj
// Does Unity's part: fills the fields as the Inspector would, sends Awake, then updates.
using System.Reflection;
using UnityEngine;
using static UnityEngine.AnimatorControllerParameterType;

AnimatorControllerParameter[] parameters =
{
    new() { name = "Grounded", type = Bool },
    new() { name = "Speed", type = Float },
    new() { name = "Combo", type = Int },
    new() { name = "Jump", type = Trigger },
};
var primary = new Animator(1, parameters);
var secondary = new Animator(1, parameters);
var proxy = new AnimatorProxy { PrimaryAnimator = primary, SecondaryAnimators = new() { secondary }, IgnoredParameters = new() };
// Awake is a non-public instance method, so it must be looked up with these binding flags; the
// null-forgiving operator assumes the lookup finds it.
typeof(AnimatorProxy).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(proxy, null);

primary.SetBool("Grounded", true);
primary.SetFloat("Speed", 2.5f);
primary.SetInteger("Combo", 3);
primary.SetBool("Jump", true);
primary.Play(7, 0, 0.4f);
proxy.UpdateAnimationState();

Console.WriteLine($"Grounded {secondary.GetBool(parameters[0].nameHash)}, Speed {secondary.GetFloat(parameters[1].nameHash)}, "
    + $"Combo {secondary.GetInteger(parameters[2].nameHash)}, Jump {secondary.GetBool(parameters[3].nameHash)}");
Console.WriteLine(secondary.GetCurrentAnimatorStateInfo(0));
