/*
 * Tracks the left mouse button and the root object under the cursor, then raises a click when a
 * release happens over the same object as the press. Each physics step while the cursor is inside
 * the main camera's rendering area, a raycast updates the current object before the button is
 * checked. The component subscribes to its own down and up events to record the objects under the
 * cursor at press and at release. The scene's origin point object is used whenever the ray hits
 * nothing.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Concentrators;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Input.Clicks;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers.Bases;
using Assets.Scripts.System.SSUtils;
using JetBrains.Annotations;
using UnityEngine;
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;
using Camera = UnityEngine.Camera;

namespace Assets.Scripts.System.Managers.InputManager
{
    [UsedImplicitly]
    public sealed class PointerInput : KeyInputBase< OnClickDown, OnClickUp >
    {
        private Camera mainCamera;
        private GameObject originPoint;

        public Vector3 CurrentCursorPosition
        {
            get { return Input.mousePosition; }
        }

        public GameObject LastClickedObject { get; private set; }
        public int LastClickedObjectHash { get; private set; }

        public GameObject CurrentObjectUnderCursor { get; private set; }
        public int CurrentObjectUnderCursorHash { get; private set; }

        public GameObject ObjectUnderCursorOnLastMouseDown { get; private set; }
        public int ObjectUnderCursorOnLastMouseDownHash { get; private set; }

        public GameObject ObjectUnderCursorOnLastMouseUp { get; private set; }
        public int ObjectUnderCursorOnLastMouseUpHash { get; private set; }

        private bool mouseKeyIsDown;
        private bool cursorIsInsideObject;

        private OnClick onClick;

        protected override void MBBStart()
        {
            base.MBBStart();

            // All tracked objects start as the origin point, so their hash reads never meet a null
            // object.
            mainCamera = Camera.main;
            originPoint = SceneObjectsConcentrator.OriginPoint;

            SetCurrentGOUnderCursor(originPoint);

            SetObjectUnderCursorOnLastMouseDown(originPoint);
            SetObjectUnderCursorOnLastMouseUp(originPoint);

            SetLastClickedObject(originPoint);
        }

        protected override void KeyInputHandler()
        {
            // Outside the camera area, neither object tracking nor button handling runs, so a
            // release there is not noticed until the cursor comes back.
            if (!SSUtils.SSRenderingUtils.PointIsIn.CameraRenderingArea(CurrentCursorPosition, mainCamera))
            {
                return;
            }

            CheckObjectsUnderCursor();

            HandleKey(KeyCode.LeftMouse);
        }

        protected override void RegisterInitialKeyStatuses()
        {
            // Only the left mouse button is registered and polled.
            KeyStatusFlags.Add((int)KeyCode.LeftMouse, KeyEvent.Up);
        }

        private void CheckObjectsUnderCursor()
        {
            Ray ray = mainCamera.ScreenPointToRay(CurrentCursorPosition);

            RaycastHit rayHitInfo;

            Physics.Raycast(ray, out rayHitInfo);

            // The Raycast result is not used; a miss leaves the hit struct at its default, whose
            // point is the zero vector.
            if (rayHitInfo.point == Vector3.zero)
            {
                SetCurrentGOUnderCursor(originPoint);

                return;
            }

            // Stores the root of the hit collider's object, so hits on child colliders count as
            // hits on the same object.
            SetCurrentGOUnderCursor(rayHitInfo.collider.gameObject.RootGameObject());
        }

        private void SetCurrentGOUnderCursor(GameObject currentObjectUnderCursor)
        {
            CurrentObjectUnderCursor = currentObjectUnderCursor;
            CurrentObjectUnderCursorHash = CurrentObjectUnderCursor.GetHashCode();
        }

        private void SetObjectUnderCursorOnLastMouseDown(GameObject objectUnderCursorOnLastMouseDown)
        {
            ObjectUnderCursorOnLastMouseDown = objectUnderCursorOnLastMouseDown;
            // The hash comes from CurrentObjectUnderCursor, not from the argument. Both callers
            // pass CurrentObjectUnderCursor, so the stored object and hash agree.
            ObjectUnderCursorOnLastMouseDownHash = CurrentObjectUnderCursor.GetHashCode();
        }

        private void SetObjectUnderCursorOnLastMouseUp(GameObject objectUnderCursorOnLastMouseUp)
        {
            ObjectUnderCursorOnLastMouseUp = objectUnderCursorOnLastMouseUp;
            ObjectUnderCursorOnLastMouseUpHash = objectUnderCursorOnLastMouseUp.GetHashCode();
        }

        private void SetLastClickedObject(GameObject lastClickedObject)
        {
            LastClickedObject = lastClickedObject;
            LastClickedObjectHash = lastClickedObject.GetHashCode();
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.None; }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();

            OnKeyDown = new OnClickDown(this);
            OnKeyUp = new OnClickUp(this);

            onClick = new OnClick(this);
        }

        /// <summary>
        /// Subscribing to its own down and up events lets the handlers below run whenever the base
        /// class raises them.
        /// </summary>
        protected override void HandleEventListeners(AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);

            EventsManager.Listener< OnClickDown >(addOrRemove, OnClickDownHandler);
            EventsManager.Listener< OnClickUp >(addOrRemove, OnClickUpHandler);
        }

        /// <summary>
        /// The base class raises a down event every step the button is held. This guard records the
        /// pressed object only on the first one.
        /// </summary>
        private void OnClickDownHandler(OnClickDown e)
        {
            if (mouseKeyIsDown)
            {
                return;
            }

            mouseKeyIsDown = true;

            SetObjectUnderCursorOnLastMouseDown(CurrentObjectUnderCursor);
        }

        private void OnClickUpHandler(OnClickUp e)
        {
            mouseKeyIsDown = false;

            SetObjectUnderCursorOnLastMouseUp(CurrentObjectUnderCursor);

            // For example, press over A and release over A gives a click on A. Press over A and
            // release over B updates the release object but raises no click.
            if (ObjectUnderCursorOnLastMouseUpHash == ObjectUnderCursorOnLastMouseDownHash)
            {
                SetLastClickedObject(ObjectUnderCursorOnLastMouseDown);

                EventsManager.Raise(onClick);
            }
        }
    }
}
