using UnityEngine;

/// <summary>
/// InputManager
/// Singleton
///
/// - remotedebug_android / remotedebug_iphone; when running in the editor,
///    read the accelerometer as on the given platform.
///    Switched off automatically outside the editor.
/// - GetAnyTouch; true when Return is pressed.
/// - GetTouchOn; true when a touch (or mouse click) begins inside a region.
/// - GetRightPressed / GetLeftPressed; state of the arrow and A/D keys.
/// - GetAccelerometer; X axis of the device tilt on mobile, 0 elsewhere.
/// </summary>
public class InputManager : MonoBehaviour 
{
	static InputManager instance;
	public static InputManager Instance { get { return instance; } }
	
	bool buttonRightPressed;
	bool buttonLeftPressed;

	readonly KeyCode buttonRight = KeyCode.RightArrow;
	readonly KeyCode buttonLeft = KeyCode.LeftArrow;

	readonly KeyCode ALTbuttonRight = KeyCode.D;
	readonly KeyCode ALTbuttonLeft = KeyCode.A;

	bool ALTbuttonRightPressed;
	bool ALTbuttonLeftPressed;

	public bool remotedebug_android = true;
	public bool remotedebug_iphone = true;
	
	
	void Awake()
	{
		// Outside the editor both flags are forced off, so desktop builds read no tilt.
		if(Application.platform != RuntimePlatform.WindowsEditor && 
		    Application.platform != RuntimePlatform.OSXEditor)
		{
			remotedebug_android = false;
			remotedebug_iphone = false;
		}
		
		// With both on, the Android branch of GetAccelerometer answers first.
		if(remotedebug_iphone && remotedebug_android)
		{
			Debug.LogWarning("RemoteDebug Activated to Two Platforms!");
		}
		
		instance = this;
		buttonLeftPressed = false;
		buttonRightPressed = false;
	}

	/// <summary>
	/// Each flag latches from KeyDown until KeyUp, giving a held state across frames.
	/// </summary>
	void Update()
	{
		//Left arrow
		if(!buttonLeftPressed)
		{
			if(Input.GetKeyDown(buttonLeft))
			{
				buttonLeftPressed = true;
			}
		}
		else if (Input.GetKeyUp(buttonLeft))
			buttonLeftPressed = false;

		//Right arrow
		if(!buttonRightPressed)
		{
			if(Input.GetKeyDown(buttonRight))
			{
				buttonRightPressed = true;
			}
		}
		else if (Input.GetKeyUp(buttonRight))
			buttonRightPressed = false;

		//A key
		if(!ALTbuttonLeftPressed)
		{
			if(Input.GetKeyDown(ALTbuttonLeft))
			{
				ALTbuttonLeftPressed = true;
			}
		}
		else if (Input.GetKeyUp(ALTbuttonLeft))
			ALTbuttonLeftPressed = false;
			
		//D key
		if(!ALTbuttonRightPressed)
		{
			if(Input.GetKeyDown(ALTbuttonRight))
			{
				ALTbuttonRightPressed = true;
			}
		}
		else if (Input.GetKeyUp(ALTbuttonRight))
		{
			ALTbuttonRightPressed = false;
		}
	}

	public bool GetAnyTouch()
	{
		return(Input.GetKeyDown(KeyCode.Return));
	}

	/// <summary>
	/// Only touches in their Began phase count, so a held finger fires once. Edges are exclusive,
	/// positions are screen pixels, and the mouse is checked only when there are no touches.
	/// </summary>
	public bool GetTouchOn(Rect region)
	{
		bool touchon = false;

		if(Input.touchCount > 0)
		{
			// Stops at the first matching touch.
			for(int i = 0; !touchon && i < Input.touchCount; i++)
			{
				if (Input.touches[i].phase == TouchPhase.Began)
				{
					if(Input.touches[i].position.x > region.xMin)
						if(Input.touches[i].position.x < region.xMax)
							if(Input.touches[i].position.y > region.yMin)
								if(Input.touches[i].position.y < region.yMax)
									touchon = true;
				}
			}
		}
		else if(Input.GetMouseButtonDown(0))
		{
			if(Input.mousePosition.x > region.xMin)
				if(Input.mousePosition.x < region.xMax)
					if(Input.mousePosition.y > region.yMin)
						if(Input.mousePosition.y < region.yMax)
							touchon = true;
		}

		return touchon;
	}

	public bool GetLeftPressed()
	{
		return (buttonLeftPressed || ALTbuttonLeftPressed);
	}

	public bool GetRightPressed()
	{
		return (buttonRightPressed || ALTbuttonRightPressed);
	}

	public float GetAccelerometer()
	{
		//Android
		if(Application.platform == RuntimePlatform.Android || remotedebug_android)
			return Input.acceleration.x;
		//iPhone
		else if(Application.platform == RuntimePlatform.IPhonePlayer || remotedebug_iphone)
			return Input.acceleration.x;
		else
			return 0f;
	}

	
	void OnGUI()
	{
	}
}
