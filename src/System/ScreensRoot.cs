/*
 * Keeps its game object, children included, alive across scene loads, starting from MBBAwake.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System
{
  public sealed class ScreensRoot : Bases.MonoBehaviourBase
  {
    protected override void MBBAwake()
    {
      base.MBBAwake();
      DontDestroyOnLoad(this);
    }
  }
}
