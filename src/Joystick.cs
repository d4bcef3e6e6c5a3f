using UnityEngine;

/// <summary>
/// Start folds the transform's viewport position into pixelInset. Other scripts must not move this
/// transform after Start.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {
	
	static Joystick[] joysticks;					// A static collection of all joysticks
	bool enumeratedJoysticks = false;
	/// <summary>
	/// A tap within 0.3 s of the previous one raises tapCount instead of restarting it at 1.
	/// </summary>
	static float tapTimeDelta = 0.3f;				// Time allowed between taps
	
	public Vector2 position = Vector2.zero;
	private Vector2 tempPosVec;
	private int lastFingerId = -1;
	


	public float radius = 10.0f;
	private int tapCount;							// Current tap count

	private float tapTimeWindow;					// How much time there is left for a tap to occur
	
	private GUITexture gui;						// Joystick graphic
	private Rect defaultRect;						// Default position / extents of the joystick graphic
	
	private Vector2 guiTouchOffset;					// Offset to apply to touch input
	private Vector2 guiCenter;						// Center of joystick
	
	void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		// Cache the default values
		defaultRect = gui.pixelInset;
		// The transform position is a screen fraction, so x = 0.1 on a 1000-px-wide screen adds
		// 100 px.
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		// Zeroed so the graphic is placed by pixelInset alone and the offset is not applied twice.
		transform.position = Vector3.zero;
		
		// Store the default touch and center position based on the default rect
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;
		guiCenter.x = defaultRect.x + guiTouchOffset.x;
		guiCenter.y = defaultRect.y + guiTouchOffset.y;
		
	}

	public Vector2 getGUICenter(){
		return guiCenter;
	}

	void Disable()
	{
		gameObject.active = false;
	}

	void ResetJoystick()
	{
		// Release the finger control and set the joystick back to the default position
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		position = Vector2.zero;
		tempPosVec = Vector2.zero;	
		
	}

	public bool IsFingerDown()
	{
		return (lastFingerId != -1);
	}
	
	public void LatchedFinger( int fingerId )
	{
		// Another joystick has latched this finger.  If this joystick was using this finger, reset it
		if (lastFingerId == fingerId)
			ResetJoystick();
	}

	/// <summary>
	/// The finger latch is lost on any frame with no touches, and when the latched finger's touch
	/// ends.
	/// </summary>
	void Update()
	{
		// Get all joysticks
		if (!enumeratedJoysticks)
		{
			// Collect all joysticks in the game, so we can relay finger latching messages
			joysticks = (Joystick[])FindObjectsOfType(typeof(Joystick));
			enumeratedJoysticks = true;
		}

		int count = Input.touchCount;
		
		// Adjust the tap time window while it still available
		if (tapTimeWindow > 0)
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;
		
		if (count == 0)
			ResetJoystick();
		else
		{
			for(int i = 0; i < count; i++)
			{
				Touch touch = Input.GetTouch(i);
				Vector2 guiTouchPos = touch.position;
				
				bool shouldLatchFinger = false;
				if (gui.HitTest(touch.position))
				{
					shouldLatchFinger = true;
				}
				
				// Latch the finger if this is a new touch
				if (shouldLatchFinger && (lastFingerId == -1 || lastFingerId != touch.fingerId))
				{
					
					lastFingerId = touch.fingerId;
					
					
					// Accumulate taps if it is within the time window
					if (tapTimeWindow > 0)
						tapCount++;
					else
					{
						tapCount = 1;
						tapTimeWindow = tapTimeDelta;
					}
					
					// Tell other joysticks we've latched this finger
					foreach (Joystick j in joysticks)
					{
						
						if (j != this)
						{
							j.LatchedFinger(touch.fingerId);
						}
						
						
					}
				}				
				
				
				
				if (lastFingerId == touch.fingerId)
				{
					// Override the tap count with what the iPhone SDK reports if it is greater
					// This is a workaround, since the iPhone SDK does not currently track taps
					// for multiple touches
					if (touch.tapCount > tapCount)
						tapCount = touch.tapCount;
					
					// Offset of the touch from the stick centre, in pixels.
					tempPosVec.Set(  guiTouchPos.x - guiCenter.x, guiTouchPos.y - guiCenter.y  );
					
					// Get a direction vector from our gui joystick center to the touch position
					tempPosVec = Vector2.ClampMagnitude(tempPosVec, radius);
					
					//keep the center of stick in the range in joystick
					guiTouchPos = tempPosVec + guiCenter;
					
					//assign a new position of the control coordinate
					Rect r = gui.pixelInset;
					r.x = guiTouchPos.x - guiTouchOffset.x;
					r.y = guiTouchPos.y - guiTouchOffset.y;
					gui.pixelInset = r;
					
					// The knob is drawn at the release point first; then the reset puts it back at
					// the default rect.
					if(touch.phase == TouchPhase.Ended){
						ResetJoystick();
					}
					
				}
			}
		}
		// Each axis ends in [-1, 1]. A radius of zero would divide by zero here.
		position.x = tempPosVec.x / radius;
		position.y = tempPosVec.y / radius;
	}
}
