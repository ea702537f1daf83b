/*
 * Drives a wheel-collider vehicle once per physics step, reading the shared input fields that
 * GameUIController writes into GameController. The rear wheels get motor and brake torque, and the
 * front wheels steer from the device's sideways tilt. While the game is paused, Move is skipped
 * and the rear wheels are braked instead.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
		public WheelCollider wheelRearLeft;
		public WheelCollider wheelRearRight;
		public WheelCollider wheelFrontLeft;
	    public WheelCollider wheelFrontRight;
		public float currentSpeed;

        public float lowestSteerAtSpeed = 50;
        public float lowSpeedSteerAngle = 10;
        public float heighSpeedSteerAngle = 1;

        public float decelerationSpeed = 30;
        public int maxTorque = 50;

        public float maxForwardSpeed = 150;
        public float maxBackwardSpeed = 50;
        // Use this for initialization
        void Start ()
    {
        // Keeps the x of the centre of mass but moves it to y -0.9 and z 0.5, which puts more of
        // the car's weight low down.
        rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, -0.9f, 0.5f);
	}

		void FixedUpdate ()
    {
        if (!GameController.gamePaused)
        {
            Move();
        }
        if (GameController.gamePaused)
        {
            // An infinite brake torque holds the car still while paused. Move overwrites it on the
            // first unpaused step.
            wheelRearRight.brakeTorque = float.PositiveInfinity;
            wheelRearLeft.brakeTorque = float.PositiveInfinity;
        }
    }
		private void Move ()
		{		
            // Derives speed from rear-left wheel radius and rpm. For example, radius 0.5 at 100
            // rpm gives 6 * 0.5 * 100 * 60 / 1000 = 18, which is then rounded to a whole number.
            currentSpeed = 6 * wheelRearLeft.radius * wheelRearLeft.rpm * 60 / 1000;
            currentSpeed = Mathf.Round(currentSpeed);
            

		    // Drive torque is applied only while speed lies strictly between -maxBackwardSpeed and
		    // maxForwardSpeed (-50 and 150 by default). Outside that range the torque is zeroed
		    // and the car coasts.
		    if (currentSpeed < maxForwardSpeed && currentSpeed > -maxBackwardSpeed)
		    {
                wheelRearRight.motorTorque = maxTorque * GameController.verticalAxis;
                wheelRearLeft.motorTorque = maxTorque * GameController.verticalAxis;
		    }
		    else
		    {
		        wheelRearRight.motorTorque = 0;
		        wheelRearLeft.motorTorque = 0;
		    }
	
		    // The brake button wins, with twice maxTorque (100 by default). With no throttle held,
		    // the light decelerationSpeed brake (30) slows the car. Otherwise the brakes are
		    // released.
		    if (GameController.haveBreakAxis)
		    {
                wheelRearRight.brakeTorque = maxTorque*2;
                wheelRearLeft.brakeTorque = maxTorque*2;
		    }
		    else if (!GameController.haveVerticalAxisInput)
		    {
                wheelRearRight.brakeTorque = decelerationSpeed;
                wheelRearLeft.brakeTorque = decelerationSpeed;
		    }
		    else
		    {
		        wheelRearRight.brakeTorque = 0;
		        wheelRearLeft.brakeTorque = 0;
		    }

           //  SID ZA VOLANTOM
            float speedFactor = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
            // Lerp clamps speedFactor to 0..1, so the steer limit falls from 10 at rest to 1 at
            // lowestSteerAtSpeed and above. At 25 it is 5.5, which the tilt value then scales.
            float currentSteerAngle = Mathf.Lerp(lowSpeedSteerAngle, heighSpeedSteerAngle, speedFactor);
            currentSteerAngle *= Input.acceleration.x;
            wheelFrontLeft.steerAngle = currentSteerAngle;
            wheelFrontRight.steerAngle = currentSteerAngle;
	}

		public void Brake ()
		{
		}
}
