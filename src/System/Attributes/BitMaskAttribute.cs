/*
 * Inspector attribute that keeps the Type passed to its constructor in PropType, for a property
 * drawer to read.
 */
using UnityEngine;
using System;

namespace Assets.Scripts.System.Attributes
{
    public class BitMaskAttribute : PropertyAttribute
    {
        public readonly Type PropType;

        public BitMaskAttribute(Type aType)
        {
            PropType = aType;
        }
    }
}
