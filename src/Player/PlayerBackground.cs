/*
 * Exposes this object's tk2dSprite, looking it up on first access and caching it; the lookup
 * repeats whenever the cache reads as null.
 */
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player
{
    [RequireComponent(typeof(tk2dSprite)), UsedImplicitly]
    public class PlayerBackground : MonoBehaviour
    {
        private tk2dSprite sprite;

        public tk2dSprite Sprite
        {
            get
            {
                if( sprite.IsNull() )
                    sprite = GetComponent<tk2dSprite>();
                return sprite;
            }
        }
    }
}
