using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player.Components
{
    [UsedImplicitly]
    public sealed class PlayerBomb : MonoBehaviour
    {
        public BorderStars BorderStars { get; private set; }

        /// <summary>
        /// Each bomb registers itself and starts disabled, so the disabled count begins with one
        /// per bomb.
        /// </summary>
        private void Awake()
        {
            BorderStars = GetComponent<BorderStars>();
            PlayerBombs.RegisterBombObject( this );
            DisableBomb();
        }

        /// <summary>
        /// This counter is shared across all bombs; enabling a bomb already shown, or disabling one
        /// already hidden, leaves it alone.
        /// </summary>
        public static int TotalDisabledBombs { get; private set; }

        public void DisableBomb()
        {
            if( !BorderStars.gameObject.activeSelf ) return;
            BorderStars.gameObject.SetActive( false );
            TotalDisabledBombs++;
        }

        public void EnableBomb()
        {
            if( BorderStars.gameObject.activeSelf ) return;
            BorderStars.gameObject.SetActive( true );
            TotalDisabledBombs--;
        }
    }
}
