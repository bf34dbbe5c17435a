/*
 * Sways the object's z rotation back and forth without end once it starts. The name check removes
 * the component only when the name contains neither Normal nor Moon.
 */
using Assets.Scripts.System.Bases;
using Holoville.HOTween;
using UnityEngine;

// ReSharper disable once CheckNamespace
public sealed class NormalMoon : MonoBehaviourBase
{
  protected override void MBBStart()
  {
    base.MBBStart();

    if (!name.Contains("Normal") && !name.Contains("Moon"))
    {
      Debug.LogError("This script should only be in objects whose names contain NormalStar", gameObject);
      Destroy(this);
      return;
    }

    // Integer Random.Range excludes its upper bound, so the tween lasts 1 second and aims at a
    // whole angle from -20 to 19.
    Go.to(transform, Random.Range(1, 2),
      new GoTweenConfig().rotation(
        new Vector3(0,
          0,
          Random.Range(-20, 20)), false)
        .setIterations(-1, GoLoopType.PingPong));
  }
}
