/*
 * Gives each enemy a set of face sprites and shows only the chosen one. Awake clones the face
 * template under the enemy, collects its EnemyFace children ordered by face type, and shows a
 * random happy, normal or sad face. A hit switches to the hit face, and leaving the camera view
 * picks a new normal face for the next appearance.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.System.SSUtils;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Enemy.components
{
    public sealed class EnemyFaces : MonoBehaviour
    {
        private List<EnemyFace> faces;

        /// <summary>
        /// Count of the faces found in Awake; faces added later are not looped over.
        /// </summary>
        private int totalFaces;

        [UsedImplicitly]
        [SerializeField]
        private GameObject enemyFacesTemplates;

        #region METHODS

        private void Awake()
        {
            var instantiatedTemplates = (GameObject)Instantiate(enemyFacesTemplates);
            instantiatedTemplates.transform.parent = transform;
            instantiatedTemplates.transform.localPosition = Vector3.zero;
            instantiatedTemplates.SetActive(true);
            faces = instantiatedTemplates.GetComponentsInChildren<EnemyFace>().OrderBy(x => (int)x.EnemyFaceType).ToList();
            totalFaces = faces.Count;

            // Needs faces and totalFaces filled first, since ActivateFace loops over them.
            ActivateFace(RandomNormalFace());
        }

        public void SetHitFace()
        {
            ActivateFace(EnemyFaceType.Hit);
        }

        private EnemyFaceType RandomNormalFace()
        {
            return SSRandom.PickOne(EnemyFaceType.Happy, EnemyFaceType.Normal, EnemyFaceType.Sad);
        }

        private void ActivateFace(EnemyFaceType face)
        {
            // Every face whose type matches is shown and all others hidden; if no face has that
            // type, none is visible.
            for (var i = 0; i < totalFaces; ++i)
            {
                if (faces[i].EnemyFaceType == face)
                {
                    faces[i].ActivateFace();
                }
                else
                {
                    faces[i].DeactivateFace();
                }
            }
        }

        private void OnBecameInvisible()
        {
            ActivateFace(RandomNormalFace());
        }

        #endregion
    }
}
