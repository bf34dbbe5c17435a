/*
 * A generic keyboard-driven menu over the items of type T found among this object's children. On
 * awake it collects the items sorted by GameObject name and numbers them. Subclasses then attach
 * per-state actions, and the initial item is selected. Selection, navigation and activation all
 * work by running an item's Normal, Selected or Active action. Vertical input moves to the
 * previous or next enabled, selectable item with wrap-around, and the action key runs the current
 * item's Active action. CurrentMenuItemIndex is the shared cursor, and subclass actions update it
 * too.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Screens.Menus.Interfaces;
using Assets.Scripts.Screens.Menus.MenuItems.Bases;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.EventHandlers;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.SSUtils;
using JetBrains.Annotations;
using UnityEngine;
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;

#endregion

namespace Assets.Scripts.Screens.Menus.Bases
{
    public abstract  class MenuBase<T> : MonoBehaviourBase where T : MenuItemBase<T>
    {
            #region Public fields

            [SerializeField]
            [JetBrains.Annotations.UsedImplicitly]
            private GameObject background;

            /// <summary>
            /// Sorted by GameObject name, so an item's index, and every index-based action in
            /// subclasses, follows the names in the hierarchy.
            /// </summary>
            protected List<T> MenuItems;

            protected int CurrentMenuItemIndex;
            protected int InitialMenuItemIndex;
            protected KeyInputEventsHandler KeyInputEventsHandler;

            #endregion

            protected enum RelativePosition
            {
                Next,
                Previous
            }

            /// <summary>
            /// When true, every activation of the parent screen puts the selection back on
            /// InitialMenuItemIndex.
            /// </summary>
            protected bool ResetOnScreenChange = true;

            private int TotalMenuItems
            {
                get { return MenuItems == null ? 0 : MenuItems.Count; }
            }

            protected override void MBBAwake()
            {
                base.MBBAwake();

                Init();
            }

            /// <summary>
            /// Order matters: actions must be added before SelectOnlyInitialMenuItem, because
            /// running a state that has no registered action fails in the item's dictionary lookup.
            /// </summary>
            private void Init()
            {
                FillMenuItemListWithAllMenuItemsInChildren();
                SetupCommonActions();
                SetupSpecificActions();

                SelectOnlyInitialMenuItem();
            }

            protected abstract void SetupSpecificActions();

            private void FillMenuItemListWithAllMenuItemsInChildren()
            {
                MenuItems =
                    transform.GetComponentsInChildren<T>().OrderBy(x => x.name).ToList();

                for (var i = 0; i < TotalMenuItems; i++)
                {
                    MenuItems[i].IndexInList = i;
                }
            }

            protected void RunNormalActionForAllButThisItem(IMenuItem menuItem)
            {
                for (var i = 0; i < TotalMenuItems; i++)
                {
                    // This is a reference comparison after a cast, so menuItem must be a T.
                    if (MenuItems[i] == (T) menuItem)
                        continue;
                    MenuItems[i].RunActionForState(MenuItemState.Normal);
                }
            }

            protected virtual void PutAllMenuItemsInNormalState()
            {
                for (var i = 0; i < TotalMenuItems; i++)
                {
                    MenuItems[i].RunActionForState(MenuItemState.Normal);
                }
            }

            protected void RunCurrentlySelectedMenuItemAction()
            {
                MenuItems[CurrentMenuItemIndex].RunActionForState(MenuItemState.Active);
            }

            /// <summary>
            /// The chosen item's Selected action runs twice, once in each call; both helpers leave
            /// it Selected and all others Normal.
            /// </summary>
            protected void SelectOnlyThisMenuItem(int itemIndex)
            {
                SelectMenuItem(itemIndex);
                DeSelectAllButThisMenuItem(itemIndex);
            }

            protected void SelectOnlyInitialMenuItem()
            {
                SelectMenuItem(InitialMenuItemIndex);
                DeSelectAllButThisMenuItem(InitialMenuItemIndex);
            }

            /// <summary>
            /// Clamps rather than wraps: with 4 items, 9 becomes 3 and -2 becomes 0. The previous
            /// item is set to Normal before the new one is Selected, so reselecting the same index
            /// still ends Selected.
            /// </summary>
            protected void SelectMenuItem(int itemIndex)
            {

                var newIndex = itemIndex;

                while (newIndex > MenuItems.Count - 1) newIndex--;
                while (newIndex < 0) newIndex++;

                MenuItems[CurrentMenuItemIndex].RunActionForState(MenuItemState.Normal);
                MenuItems[newIndex].RunActionForState(MenuItemState.Selected);
                CurrentMenuItemIndex = newIndex;
            }

            protected void DeSelectAllButThisMenuItem(int itemIndex)
            {
                for (var i = 0; i < MenuItems.Count; i++)
                {
                    var menuItem = MenuItems[i];
                    var state = i != itemIndex ? MenuItemState.Normal : MenuItemState.Selected;
                    menuItem.RunActionForState(state);
                }
            }

            protected void SelectMenuItem(RelativePosition position)
            {
                SelectMenuItem(GetMenuItemIndexFromRelativePosition(position));
            }

            private bool MenuItemIsEnabledAndSelectable(int index)
            {
                return MenuItems[index].gameObject.activeInHierarchy && MenuItems[index].Selectable;
            }

            /// <summary>
            /// Steps with wrap-around: with 4 items, NextIndex(3) is 0 and PreviousIndex(0) is 3.
            /// </summary>
            private int NextIndex(int fromIndex)
            {
                return fromIndex == TotalMenuItems - 1 ? 0 : fromIndex + 1;
            }
            private int PreviousIndex(int fromIndex)
            {
                return fromIndex == 0 ? MenuItems.Count -1 : fromIndex - 1;
            }

            /// <summary>
            /// Steps away from the current index and skips items that are inactive in the hierarchy
            /// or not Selectable. The count guard allows at most TotalMenuItems + 1 extra steps, so
            /// if nothing qualifies the search stops and returns whatever index it reached. Example
            /// with 4 items, current 1 and item 2 inactive: Next tries 2, then returns 3.
            /// </summary>
            protected int GetMenuItemIndexFromRelativePosition(RelativePosition pos)
            {
                var index = 0;
                var count = 0;

                switch (pos)
                {
                    case RelativePosition.Next:
                        index = NextIndex(CurrentMenuItemIndex);
                        while (!MenuItemIsEnabledAndSelectable(index) && count++ <= TotalMenuItems)
                            index = NextIndex(index);
                        return index;
                    case RelativePosition.Previous:
                        index = PreviousIndex(CurrentMenuItemIndex);
                        while (!MenuItemIsEnabledAndSelectable(index) && count++ <= TotalMenuItems)
                            index = PreviousIndex(index);
                        return index;
                    default:
                        return InitialMenuItemIndex;
                }
            }
            protected void SetBackgroundActive(bool flag)
            {
                // A missing background is logged against this GameObject and otherwise ignored.
                if (background.IsNull())
                {
                    Debug.LogError("there's no background on this menu", gameObject);
                    return;
                }
                background.SetActive(flag);
            }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.GameStart|StandardEventsTypesToListen.GameOver|StandardEventsTypesToListen.ScreenChange; }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();

            // Adds a KeyInputEventsHandler component to this GameObject and routes a single press
            // of each key to the virtual handlers below, which subclasses can override.
            KeyInputEventsHandler = gameObject.AddComponent<KeyInputEventsHandler>();

            KeyInputEventsHandler.Register(KeyCode.ActionKey, KeyEvent.Down, KeyHoldTrigger.Once, ActionKeyHandler);
            KeyInputEventsHandler.Register(KeyCode.CancelKey, KeyEvent.Down, KeyHoldTrigger.Once, CancelKeyHandler);
            KeyInputEventsHandler.Register(KeyCode.VerticalAxis, KeyEvent.Down, KeyHoldTrigger.Once, VerticalAxisHandler);
        }

        protected virtual void ActionKeyHandler()
        {
            RunCurrentlySelectedMenuItemAction();
        }

        protected virtual void CancelKeyHandler(){}

        protected virtual void VerticalAxisHandler()
        {
            // A positive raw axis value moves to the lower index; anything else, including 0,
            // moves to the next one.
            var axis = InputUtils.GetAxisRaw(KeyCode.VerticalAxis);

            SelectMenuItem( axis > 0 ? RelativePosition.Previous : RelativePosition.Next);
        }

        protected abstract void SetupCommonActions();

        protected override void OnParentScreenActivates()
        {
            base.OnParentScreenActivates();

            if(ResetOnScreenChange) SelectOnlyThisMenuItem(InitialMenuItemIndex);
        }
    }
}
