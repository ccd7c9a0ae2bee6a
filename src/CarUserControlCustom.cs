using UnityEngine;

[RequireComponent(typeof (CarController))]
public class CarUserControlCustom : MonoBehaviour
{
    private CarController car; // the car controller we want to use

    public GUITexture gasButton;

    [HideInInspector]
    public float accelerator = 0;
    [HideInInspector]
    public float sideSteer = 0;

    private void Awake()
    {
        // get the car controller
        car = GetComponent<CarController>();
    }

    private void FixedUpdate()
    {
        // pass the input to the car!
        sideSteer = Input.acceleration.x;
        if (Input.touchCount > 0)
        {
            accelerator = 0.0f;
            foreach (Touch touch in Input.touches)
            {
                // Only a touch held (still or sliding) on the gas button gives full throttle.
                if ((touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) && gasButton.HitTest(touch.position))
                {
                    accelerator = 1.0f;
                    break;
                }
            }
        }
        else if (car.CurrentSpeed > 1)
        {
            // With no touch, a small negative input lets the car coast down while speed is above
            // 1.
            accelerator = -0.01f;
        }
        else
        {
            accelerator = 0.0f;
        }

        car.Move(sideSteer, accelerator);
    }
}
