// Stand-in for 2D Toolkit (tk2d): tk2dSprite, tk2dTextMesh, tk2dCamera, tk2dCameraAnchor,
// tk2dUIMask and tk2dUIItem, with only the members the game uses. Nothing is drawn: sprites and
// text meshes keep their state; the UI items get pointer events from a hidden driver that
// hit-tests their BoxColliders under the mouse each frame.

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Stand-in for tk2dSprite: colour, own scale and the name of the sprite shown.</summary>
public class tk2dSprite : MonoBehaviour
{
    [SerializeField] private Color spriteColor = Color.white;
    [SerializeField] private Vector3 spriteScale = Vector3.one;
    [SerializeField] private string currentSpriteName;

    public Color color
    {
        get { return spriteColor; }
        set { spriteColor = value; }
    }

    /// <summary>The sprite's own scale (separate from transform.localScale).</summary>
    public Vector3 scale
    {
        get { return spriteScale; }
        set { spriteScale = value; }
    }

    /// <summary>Name given to the last SetSprite call (null before any).</summary>
    public string spriteName
    {
        get { return currentSpriteName; }
    }

    /// <summary>Shows the sprite of that name from the collection (here: records the name).</summary>
    public bool SetSprite(string name)
    {
        currentSpriteName = name;
        return true;
    }
}

/// <summary>Stand-in for tk2dTextMesh: the text and colour it shows.</summary>
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string shownText = "";
    [SerializeField] private Color shownColor = Color.white;

    public string text
    {
        get { return shownText; }
        set { shownText = value ?? ""; }
    }

    public Color color
    {
        get { return shownColor; }
        set { shownColor = value; }
    }
}

/// <summary>Stand-in for tk2dCamera: the native resolution the game is laid out for, and its Camera.</summary>
public class tk2dCamera : MonoBehaviour
{
    [SerializeField] private Vector2 nativeResolution;

    public Vector2 NativeResolution
    {
        get { return nativeResolution; }
        set { nativeResolution = value; }
    }

    /// <summary>The Camera component on the same GameObject.</summary>
    public new Camera camera
    {
        get { return GetComponent<Camera>(); }
    }
}

/// <summary>Stand-in for tk2dCameraAnchor: the camera the object is anchored to.</summary>
public class tk2dCameraAnchor : MonoBehaviour
{
    [SerializeField] private Camera anchorCamera;

    public Camera AnchorCamera
    {
        get { return anchorCamera; }
        set { anchorCamera = value; }
    }
}

/// <summary>Stand-in for tk2dUIMask (no members used).</summary>
public class tk2dUIMask : MonoBehaviour
{
}

/// <summary>
/// Stand-in for tk2dUIItem: pointer events for an object with a BoxCollider. It has no message
/// methods of its own; subscribing to any event registers the item with the hidden driver.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
    private Action onDown, onUp, onClick, onRelease, onHoverOver, onHoverOut;
    // Not copied by Instantiate: a clone registers itself on its own first subscription.
    [NonSerialized] private bool registered;

    /// <summary>Button 0 went down over this item.</summary>
    public event Action OnDown
    {
        add { onDown += value; Register(); }
        remove { onDown -= value; }
    }

    /// <summary>Button 0 went up after going down over this item (wherever the pointer now is).</summary>
    public event Action OnUp
    {
        add { onUp += value; Register(); }
        remove { onUp -= value; }
    }

    /// <summary>Button 0 went down and up over this item.</summary>
    public event Action OnClick
    {
        add { onClick += value; Register(); }
        remove { onClick -= value; }
    }

    /// <summary>Press on this item finished (after OnUp and any OnClick).</summary>
    public event Action OnRelease
    {
        add { onRelease += value; Register(); }
        remove { onRelease -= value; }
    }

    /// <summary>The pointer came over this item.</summary>
    public event Action OnHoverOver
    {
        add { onHoverOver += value; Register(); }
        remove { onHoverOver -= value; }
    }

    /// <summary>The pointer left this item.</summary>
    public event Action OnHoverOut
    {
        add { onHoverOut += value; Register(); }
        remove { onHoverOut -= value; }
    }

    private void Register()
    {
        if (!registered)
        {
            registered = true;
            tk2dUIManager.Register(this);
        }
        tk2dUIManager.EnsureDriver();
    }

    internal void RaiseDown() { if (onDown != null) onDown(); }
    internal void RaiseUp() { if (onUp != null) onUp(); }
    internal void RaiseClick() { if (onClick != null) onClick(); }
    internal void RaiseRelease() { if (onRelease != null) onRelease(); }
    internal void RaiseHoverOver() { if (onHoverOver != null) onHoverOver(); }
    internal void RaiseHoverOut() { if (onHoverOut != null) onHoverOut(); }
}

/// <summary>
/// Hidden driver for tk2dUIItem events. Each frame it maps the mouse to the world through the main
/// camera (1 world unit per screen pixel, screen origin at the camera position) and picks the
/// registered item under it.
/// </summary>
internal sealed class tk2dUIManager : MonoBehaviour
{
    private static readonly List<tk2dUIItem> items = new List<tk2dUIItem>();
    private static tk2dUIManager driver;

    private tk2dUIItem hovered;
    private tk2dUIItem pressed;

    internal static void Register(tk2dUIItem item)
    {
        items.Add(item);
    }

    internal static void EnsureDriver()
    {
        if (driver != null)
        {
            return;
        }

        var go = new GameObject("tk2dUIManager");
        UnityEngine.Object.DontDestroyOnLoad(go);
        driver = go.AddComponent<tk2dUIManager>();
    }

    private void Update()
    {
        items.RemoveAll(item => item == null);

        tk2dUIItem over = ItemUnderPointer();

        if (over != hovered)
        {
            tk2dUIItem old = hovered;
            hovered = over;
            if (old != null) old.RaiseHoverOut();
            if (over != null) over.RaiseHoverOver();
        }

        if (Input.GetMouseButtonDown(0) && over != null)
        {
            pressed = over;
            over.RaiseDown();
        }

        if (pressed == null)
        {
            pressed = null; // the pressed item was destroyed
        }
        else if (Input.GetMouseButtonUp(0) || !Input.GetMouseButton(0))
        {
            tk2dUIItem item = pressed;
            pressed = null;
            item.RaiseUp();
            if (item != null && item == over) item.RaiseClick();
            if (item != null) item.RaiseRelease();
        }
    }

    /// <summary>The alive, active and enabled item whose enabled BoxCollider contains the pointer in x and y; the nearest (smallest z) if several.</summary>
    private static tk2dUIItem ItemUnderPointer()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return null;
        }

        Vector3 point = cam.transform.position + Input.mousePosition;

        tk2dUIItem best = null;
        float bestZ = 0f;
        foreach (tk2dUIItem item in items)
        {
            if (item == null || !item.isActiveAndEnabled)
            {
                continue;
            }

            BoxCollider box = item.GetComponent<BoxCollider>();
            if (box == null || !box.enabled)
            {
                continue;
            }

            Bounds bounds = box.bounds;
            if (point.x < bounds.min.x || point.x > bounds.max.x || point.y < bounds.min.y || point.y > bounds.max.y)
            {
                continue;
            }

            float z = item.transform.position.z;
            if (best == null || z <= bestZ)
            {
                best = item;
                bestZ = z;
            }
        }

        return best;
    }
}
