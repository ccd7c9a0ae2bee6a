using UnityEngine;

public class CarController : MonoBehaviour
{
	// Drives the car from the steer and accel inputs, and works out its gear and revs from its speed.
	public float maxSpeed = 60;          // top speed, in m/s
	public float maxReverseSpeed = 10;   // top speed in reverse, in m/s
	public float acceleration = 8;       // m/s gained each second at full accel
	public float brakePower = 20;        // m/s lost each second at full brake
	public float turnSpeed = 90;         // degrees turned each second at full steer and top speed
	public int NumGears = 5;

	public float CurrentSpeed { get; private set; } // negative when reversing
	public int GearNum { get; private set; }        // from 0
	public float RevsFactor { get; private set; }   // 0 to 1 through the current gear
	public float AccelInput { get; private set; }

	public void Move(float steer, float accel)
	{
		AccelInput = accel = Mathf.Clamp(accel, -1, 1);
		if (CurrentSpeed * accel < 0)
		{
			// Input against the motion brakes, and the car stops before it can turn round.
			float braked = CurrentSpeed + accel * brakePower * Time.deltaTime;
			CurrentSpeed = braked * CurrentSpeed > 0 ? braked : 0;
		}
		else
		{
			CurrentSpeed = Mathf.Clamp(CurrentSpeed + accel * acceleration * Time.deltaTime, -maxReverseSpeed, maxSpeed);
		}

		// Each gear covers an equal share of the top speed; the revs climb through it.
		float gears = System.Math.Abs(CurrentSpeed) / maxSpeed * NumGears;
		GearNum = System.Math.Min((int)gears, NumGears - 1);
		RevsFactor = Mathf.Clamp(gears - GearNum, 0, 1);

		transform.eulerAngles += new Vector3(0, Mathf.Clamp(steer, -1, 1) * turnSpeed * CurrentSpeed / maxSpeed * Time.deltaTime, 0);
		transform.position += transform.rotation * Vector3.forward * CurrentSpeed * Time.deltaTime;
	}
}
