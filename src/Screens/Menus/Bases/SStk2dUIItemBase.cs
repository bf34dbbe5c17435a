#region

using Assets.Scripts.Screens.Menus.Interfaces;
using UnityEngine;

#endregion

namespace Assets.Scripts.Screens.Menus.Bases
{
    /// <summary>
    /// The companion IMenuItem on this GameObject is what the pointer handlers act for.
    /// </summary>
    [RequireComponent(typeof(IMenuItem))]
    public class SStk2dUIItemBase : tk2dUIItem
    {
        public IMenuItem menuItem;

        /// <summary>
        /// Handlers are added on every enable. Repeated enables without a removal in between stack
        /// duplicate subscriptions.
        /// </summary>
        private void OnEnable()
        {
            OnDown += OnDownHandler;
            OnUp += OnUpHandler;
            OnClick += OnClickHandler;
            OnRelease += OnReleaseHandler;
            OnHoverOut += OnHoverOutHandler;
            OnHoverOver += OnHoverOverHandler;
        }

        /// <summary>
        /// The name is Destroy rather than OnDestroy, so Unity does not call this as a message.
        /// </summary>
        private void Destroy()
        {
            OnDown -= OnDownHandler;
            OnUp -= OnUpHandler;
            OnClick -= OnClickHandler;
            OnRelease -= OnReleaseHandler;
            OnHoverOut -= OnHoverOutHandler;
            OnHoverOver -= OnHoverOverHandler;
        }

        private void Awake()
        {
            menuItem = GetComponent(typeof(IMenuItem)) as IMenuItem;
        }

        protected virtual void OnDownHandler()
        {
        }

        protected virtual void OnUpHandler()
        {
        }

        protected virtual void OnClickHandler()
        {
        }

        protected virtual void OnReleaseHandler()
        {
        }

        protected virtual void OnHoverOverHandler()
        {
        }

        protected virtual void OnHoverOutHandler()
        {
        }
    }
}
