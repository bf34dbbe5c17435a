/*
 * Spawns AmountToBeCreated PowerUpBase objects with the base ObjectsSpawner once, when MBBStart
 * runs.
 */
using Assets.Scripts.Player.Bases;
using Assets.Scripts.System;

namespace Assets.Scripts.Screens.PlayArea
{
  public sealed class UltimateDyeSpawner : ObjectsSpawner<PowerUpBase>
  {
    protected override void MBBStart()
    {
      base.MBBStart();
      Spawn(AmountToBeCreated);
    }
  }
}
