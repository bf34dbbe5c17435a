/*
 * Spawns AmountToBeCreated clouds once at start, through the generic ObjectsSpawner base.
 */
using Assets.Scripts.Screens.Objects.Bases;
using Assets.Scripts.System;

namespace Assets.Scripts.Screens.PlayArea {
    internal class CloudsSpawner : ObjectsSpawner<Cloud> {

        protected override void MBBStart() {
            base.MBBStart();
            Spawn(AmountToBeCreated);
        }
    }
}
