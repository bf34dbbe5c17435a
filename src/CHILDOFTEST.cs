/*
 * Creates 1000 sibling objects, then logs how long a Transform.IsChildOf check against a given
 * parent takes, and times 1000 comparisons against the root.
 */
using UnityEngine;

public class CHILDOFTEST : MonoBehaviour
{
    public Transform AlledgedParent;

    void Start()
    {
        float dbg = Time.realtimeSinceStartup;
        for (int i = 0; i < 1000; i++) {
            GameObject no = new GameObject();
            no.transform.parent = transform.parent;
        }
        if (transform.IsChildOf(AlledgedParent)) {
            Debug.LogError(name + " IS CHILD OF " + AlledgedParent.name);
        }
        // This first duration also covers creating the 1000 objects, not just the IsChildOf check.
        Debug.LogError(name + " ELAPSED TIME "+(Time.realtimeSinceStartup - dbg));
        // Restarts the clock so the second IsChildOf check is timed alone.
        dbg = Time.realtimeSinceStartup;
        if (transform.IsChildOf(AlledgedParent))
        {
            Debug.LogWarning(name + " IS CHILD OF " + AlledgedParent.name);
        }
        Debug.LogWarning(name + " ELAPSED TIME " + (Time.realtimeSinceStartup - dbg));
        dbg = Time.realtimeSinceStartup;
        int x = 0;
        for (int i = 0; i < 1000; i++)
        {
            // x ends at 1000, or 0 if this object is itself the root.
            if (transform != transform.root) x++;
        }
        Debug.LogWarning(name + " MADE "+x+ " calls. ELAPSED TIME " + (Time.realtimeSinceStartup - dbg));
    }
}
