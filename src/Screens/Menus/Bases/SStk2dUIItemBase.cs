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
        /// Handlers are added on every enable and removed on every disable, so each is subscribed
        /// once while the item is enabled.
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
        /// Unity calls this as a message when the item is disabled, pairing with OnEnable.
        /// </summary>
        private void OnDisable()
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
