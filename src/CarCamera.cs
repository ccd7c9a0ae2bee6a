using UnityEngine;

public class CarCamera : MonoBehaviour {

	// This script is designed to be placed on the MAIN CAMERA.
	// The camera will be positioned behind a target object,
	// generally a player controlled racing car etc.
	
	// Drag the target that the camera should follow here.
	public Transform target;	
	
	public Transform player;
	
	public Transform[] cameraSwitchView;
	
	// Scaling for GUI
	private Vector3 scale;
	public float originalWidth = 1024; // define here the original resolution
	public float originalHeight = 768; // you used to create the GUI contents
	
	public GUISkin skin;
	private float yVelocity = 0.0f;
	private int Switch = 0;
	private float backAngle = 0.0f;
	public float smooth = 0.3f;
	public float distance = 5.0f;
	public float haight = 5.0f;
	public float Angle = 20.0f;

	// The camera can be told to stay out of anything on this layer (for example - the car itself!)
	public LayerMask lineOfSightMask = 0;

	public Texture2D CameraTx;
	public Texture2D restart;
	public Texture2D pauseTextureOn;
	public Texture2D pauseTextureOff;
	private Texture2D pauseTexture;
	
	public Texture2D audioOn;
	public Texture2D audioOff;
	Texture2D audioTexture;
	
	private bool help = false;
	private CarController carScript;
	private int Score = 0;
	
	void Awake()
	{
		// Sound is on by default on first launch. Because the stored value is only 0 or 1, the ==
		// 1 test in Awake works.
		if (!PlayerPrefs.HasKey("GameSound")) {
			PlayerPrefs.SetInt("GameSound", 1);
		}
		
		AudioListener.volume = PlayerPrefs.GetInt("GameSound");
		
		if(AudioListener.volume == 1)
		audioTexture = audioOn;
		else
		audioTexture = audioOff;	
	}

	void Start()
	{
		// Get the car script into a variable - we need this for the speed, gear, etc. variables
		// that we read to determine the camera position.
		carScript = target.GetComponent<CarController>();
		
		//Pause Texture
		pauseTexture = pauseTextureOn;
	}    

	// Score rises once per fixed time step while the gas is held, so not while paused.
	void FixedUpdate()
	{
		if (carScript.AccelInput > 0.8f)
		{
			Score++;
		}
	}

	void Update()
	{
		// Make the camera field of view increase from 60-75 as the car's
		// current speed increases (just a neat effect):
		camera.fieldOfView = Mathf.Clamp(carScript.CurrentSpeed / 20 + 60, 60, 75);
			
		if (Input.GetKeyDown(KeyCode.C))
		{
			Switch ++;
			// Switch runs from 0 to the number of switch views. 0 is the chase view, and n uses
			// cameraSwitchView[n - 1]. Going past the last view wraps back to the chase view.
			if(Switch > cameraSwitchView.Length)
			Switch = 0;
		}
		
		if(Switch == 0)
		{
			// NOTE: This leans in the direction of the BACK of the car - NOT the wheels.
			if (carScript.GearNum == 0 && carScript.CurrentSpeed < -2.0f)
			{
				backAngle = 180.0f;
			}
			else
			{
				backAngle = 0.0f;
			}
			
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y+backAngle, ref yVelocity, smooth);
			
			transform.eulerAngles = new Vector3(Angle, angle, 0);
			
			// We will draw a line from the target point (which is just above the car)
			// back to the camera, and keep it within this variable so we can do things
			// such as adjust the camera position if it might be too close to a wall.
			// We use the negative Z direction because the camera is aimed down the positive Z axis.
			Vector3 direction = transform.rotation * -Vector3.forward;
	
			// Length of the camera-to-car line
			float targetDistance = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), direction);
			// The camera sits on the ray from a point haight above the car, at distance or nearer
			// if a wall is hit.
			transform.position = target.position + new Vector3(0, haight, 0) + direction * targetDistance;
		}
		else
		{
			// Switch Camera
			transform.position = cameraSwitchView[Switch-1].position;
			transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch-1].rotation, Time.deltaTime * 10);
		}
	}

	// Move the camera as close to the desired position as possible, unless a wall is in the way...
	float AdjustLineOfSight(Vector3 target, Vector3 direction)
	{
		RaycastHit hit;

		// Work out how far away the nearest wall (or whatever object with the Layer lineOfSightMask) is.
		// we will have to stop the camera dead at this point, as if we were to go any nearer, or rotate
		// on the spot, the wall would come between the camera and the car, hiding it from the viewer!
        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        {
			// The camera stops at the hit point, so the wall never sits between it and the car.
			return hit.distance;
		}
		else
		{
			return distance;
		}
	}
	
	public void OnGUI()
	{
		// Button rects are in 1024x768 units. On a 2048x1536 screen the scale is 2 on both axes.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // this in vertical
		scale.z = 1;
		
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if (GUI.Button(new Rect(500,20,340,80), restart, ""))
		{
			Application.LoadLevel("GamePlay");
		}
		
		//Pause Button
		if (GUI.Button(new Rect(380,10,200,170), pauseTexture, ""))
		{
			if(help == false)
			{
				help = true;
				// A timeScale of 0 freezes physics and deltaTime-based motion, but GUI buttons
				// still respond.
				Time.timeScale = 0f;	
				pauseTexture = pauseTextureOff;
			}else
			{
				help = false;
				Time.timeScale = 1f;
				pauseTexture = pauseTextureOn;
			}
		}
		
		if(help == true)
		GUI.Label(new Rect(540,400,200,50), "Tilt to Steer\nRight paddle to accelerate.\nLeft paddle to brake & reverse.", skin.customStyles[10]);
			
		if (GUI.Button(new Rect(860,10,200,170), audioTexture, ""))
		{
			// The mute state is saved as 0 or 1 so Awake restores it on the next launch.
			if(AudioListener.volume != 0)
			{
				AudioListener.volume = 0;
				PlayerPrefs.SetInt("GameSound", 0);
				audioTexture = audioOff;	
			}else
			{
				AudioListener.volume = 1;
				PlayerPrefs.SetInt("GameSound", 1);
				audioTexture = audioOn;	
			}
		}
		
		if (GUI.Button(new Rect(150,20,200,198), CameraTx, ""))
		{
			Switch ++;
			if(Switch > cameraSwitchView.Length)
			Switch = 0;
		}
		
		// Display some basic GUI to show current speed/gear/revs/throttle
		GUI.Box(new Rect(5,5,60,100),"");
        GUI.Label(new Rect(10,10,100,10), "Score: "+Score, skin.label);
		// 2.237 converts m/s to mph, so 10 m/s shows 22 mph. Abs shows reverse speed as positive.
		GUI.Label(new Rect(10,20,100,10), "Speed: " + System.Math.Abs(Mathf.RoundToInt(carScript.CurrentSpeed * 2.237f)) + " mph", skin.label);
    	// GearNum starts at 0, so it is shown from 1.
    	GUI.Label(new Rect(10,30,100,10), "Gear: " + (carScript.GearNum + 1) + "/" + carScript.NumGears, skin.label);
        GUI.Label(new Rect(10,40,100,10), "Revs: " + System.Math.Abs(Mathf.RoundToInt(carScript.RevsFactor * 100)) + "%", skin.label);
        GUI.Label(new Rect(10,50,100,10), "Throttle: " + Mathf.RoundToInt(carScript.AccelInput * 100) + "%", skin.label);
			
        if (Input.GetKeyDown(KeyCode.R))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		
		// Restoring the matrix stops this scaling from affecting other GUI drawn afterwards.
		GUI.matrix = svMat; // restore matrix
	}
}
