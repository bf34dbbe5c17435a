/*
 * Shows or hides one face graphic of an enemy by toggling its renderer; EnemyFaces chooses which
 * face to show by comparing each face's serialized EnemyFaceType.
 */
using Assets.Scripts.System.Bases;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Enemy
{
    public sealed class EnemyFace : MonoBehaviourBase
    {
        [UsedImplicitly]
        [SerializeField]
        private EnemyFaceType enemyFaceType;

        #region PROPERTIES

        public EnemyFaceType EnemyFaceType
        {
            get { return enemyFaceType; }
        }

        #endregion

        #region METHODS

        public void ActivateFace()
        {
            renderer.enabled = true;
        }

        public void DeactivateFace()
        {
            renderer.enabled = false;
        }

        #endregion
    }
}
