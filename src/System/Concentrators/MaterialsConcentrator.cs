/*
 * Publishes a material assigned in the inspector through a static property once start-up reaches
 * DoAfterSSWakeUp; until then RoomObjectsHoveringFill is null. ExecuteInEditMode makes the
 * component's event functions run in the editor as well.
 */
using Assets.Scripts.System.ThirdParty;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System.Concentrators
{
    [ExecuteInEditMode]
    public sealed class MaterialsConcentrator : Singleton<MaterialsConcentrator>
    {
        [UsedImplicitly]
        [SerializeField]
        private Material roomObjectsHoveringFill;

        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public static Material RoomObjectsHoveringFill { get; private set; }

        public override void DoAfterSSWakeUp()
        {
            base.DoAfterSSWakeUp();

            // Runs after the base call even when that call returned early, so the material is
            // copied again on every call.
            RoomObjectsHoveringFill = roomObjectsHoveringFill;
        }
    }
}
