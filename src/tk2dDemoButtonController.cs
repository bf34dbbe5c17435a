using UnityEngine;

/// <summary>
/// Button controller for the "Dynamic Text Demo" demo. Rotates the button to the left or right when the respective links are tapped.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour 
{
	/// <summary>
	/// Degrees per second about the local up axis. Update scales it by frame time, so 4 gives one
	/// full turn every 90 seconds.
	/// </summary>
	private float spinSpeed = 0.0f;
	
	// Update is called once per frame
	void Update () 
	{
        // Spins the button at the specified speed for a frame.
        // spinSpeed will be 0 if the user has stopped spinning
        // the button after tapping a link.
        transform.Rotate (Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// Spins the button to the left, by setting the spinSpeed. Called from
	/// the user tapping a link in a specific component.
	/// </summary>
    private void SpinLeft()
    {
        spinSpeed = 4;
    }
    
	/// <summary>
	/// Spins the button to the right, by setting the spinSpeed. Called from
	/// the user tapping a link in a specific component.
	/// </summary>
    private void SpinRight()
    {
        // A negative speed reverses the direction. Its size matches SpinLeft, so both directions
        // turn at the same rate.
        spinSpeed = -4;
    }
	
	/// <summary>
	/// Stops the button from spinning, by resetting the spinSpeed. Called from
	/// the user tapping a link in a specific component.
	/// </summary>
    private void StopSpinning()
    {
        spinSpeed = 0;
    }
}
