/*
 * The base for menu items. Each item holds one action per MenuItemState, keyed by the state's int
 * value, and its menu runs these actions to switch the item between states.
 */
#region

using System;
using System.Collections.Generic;
using Assets.Scripts.Screens.Menus.Interfaces;
using Assets.Scripts.Screens.Menus.MenuItems.Extra;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.EventHandlers;
using UnityEngine;

#endregion

namespace Assets.Scripts.Screens.Menus.MenuItems.Bases
{
    [RequireComponent(typeof(SStk2dUIItem))]
    public abstract class MenuItemBase<T> : MonoBehaviour, IMenuItem where T : MenuItemBase<T>
    {
            [HideInInspector]
            public int IndexInList;

            [HideInInspector]
            public bool Selectable = true;

            /// <summary>
            /// Adding again for the same state replaces the earlier action; running a state that
            /// was never added throws KeyNotFoundException from the dictionary indexer.
            /// </summary>
            protected readonly Dictionary<int, Action> StateToAction = new Dictionary<int, Action>();

            public virtual void AddAction(MenuItemState state, Action handler)
            {
                StateToAction[(int)state] = handler;
            }

            public virtual void RunActionForState(MenuItemState state)
            {
                StateToAction[(int)state]();
            }
    }
}
