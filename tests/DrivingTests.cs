/*
 * Drives cars with typed mouse, touch and axis commands and checks wheel torques, steering, button
 * sprites and engine pitch. It then covers the waypoint-following traffic car and Max getting into
 * and out of cars. Mouse tests run as platform 7 (WindowsEditor) and touch tests as 11 (Android).
 * Wheels reads one value from each of a car's four wheel colliders, so each expectation is an
 * array of four.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class DrivingTests
{
	/// <summary>
	/// Gas is 18 motor torque on each of the four wheels; Idle is zero on all of them.
	/// </summary>
	static readonly float[] Gas = { 18, 18, 18, 18 }, Idle = { 0, 0, 0, 0 };

	[Fact]
	public void MouseDriving()
	{
		Chase(4, 7);
		AudioSource engine = Get<CarController>("Car0").carIdle_audio;
		// Holding the gas sprite drives every wheel, swaps in the pressed sprite and raises engine
		// pitch to 1.01 after one frame and to about 1.41 after 60. Releasing lowers pitch by 0.02
		// in one frame.
		Shell.Run("mouse Gas; down; frames");
		Assert.Equal(Gas, Wheels("Car0", w => w.motorTorque));
		Assert.Equal("Race-2", Get<SpriteRenderer>("Gas").sprite.name);
		Assert.Equal(1.01f, engine.pitch, 4);
		Shell.Run("frames 59");
		Assert.InRange(engine.pitch, 1.4f, 1.42f);
		float top = engine.pitch;
		Shell.Run("up; frames");
		Assert.Equal(Idle, Wheels("Car0", w => w.motorTorque));
		Assert.Equal("Race-1", Get<SpriteRenderer>("Gas").sprite.name);
		Assert.Equal(top - 0.02f, engine.pitch, 4);

		// Brake puts 144 on each wheel while held and nothing once released.
		Shell.Run("mouse Break; down; frames");
		Assert.Equal(new[] { 144f, 144f, 144f, 144f }, Wheels("Car0", w => w.brakeTorque));
		Assert.Equal("Brake-2", Get<SpriteRenderer>("Break").sprite.name);
		Shell.Run("up; frames");
		Assert.Equal(Idle, Wheels("Car0", w => w.brakeTorque));

		// A click on the gear switches it to reverse, which makes the gas torque -18; a second
		// click goes back to drive.
		Shell.Run(Click("gear") + "; mouse Gas; down; frames");
		Assert.Equal("reverse", Get<SpriteRenderer>("gear").sprite.name);
		Assert.Equal(new[] { -18f, -18f, -18f, -18f }, Wheels("Car0", w => w.motorTorque));
		Shell.Run("up; frames; " + Click("gear"));
		Assert.Equal("drive-1", Get<SpriteRenderer>("gear").sprite.name);
	}

	[Fact]
	public void ReleasingAwayFromGasKeepsIt()
	{
		Chase(4, 7);
		// Dragging off Gas before releasing puts the mouse-up outside the button, and the torque
		// stays on.
		Shell.Run("mouse Gas; down; frames; mouse 100 400; frames; up; frames 2");
		Assert.Equal(Gas, Wheels("Car0", w => w.motorTorque));
	}

	[Fact]
	public void TouchDriving()
	{
		Chase();
		// With touch, lifting the finger ends the press even after it has moved off the button.
		// Break dragged to (100, 400) keeps braking until the lift.
		Shell.Run("touch 1 Gas; frames");
		Assert.Equal(Gas, Wheels("Car0", w => w.motorTorque));
		Shell.Run("lift 1; frames 2");
		Assert.Equal(Idle, Wheels("Car0", w => w.motorTorque));

		Shell.Run("touch 2 Break; frames; touch 2 100 400; frames");
		Assert.Equal(new[] { 144f, 144f, 144f, 144f }, Wheels("Car0", w => w.brakeTorque));
		Shell.Run("lift 2; frames 2");
		Assert.Equal(Idle, Wheels("Car0", w => w.brakeTorque));
	}

	[Fact]
	public void SteeringByAxisMouseAndTouch()
	{
		Chase(4, 7);
		CarController car = Get<CarController>("Car0");
		// Ten frames of full axis input and one at rest leave steer at 80/27 degrees; forty more
		// frames at full axis reach 278/27. The wheel collider's steer angle and the front disc's
		// local yaw follow steer.
		Shell.Run("axis 1; frames 10; axis 0; frames");
		Assert.Equal(80 / 27f, car.steer, 4);
		Assert.Equal(car.steer, Get<WheelCollider>("Car0_wheel1").steerAngle);
		Assert.Equal(Quaternion.Euler(0, car.steer, 0), Get("Car0_frdisk0").transform.localRotation);
		Shell.Run("axis 1; frames 40");
		Assert.Equal(278 / 27f, car.steer, 4);

		// The wheel's centre is at (162.5, 159.5); dragging clockwise from -11 to -69 degrees turns it by 58.
		foreach ((int platform, string drag, string release) in new[] {
			(7, "mouse 262.5 140; down; frames; mouse 200 60; frames 2", "up; frames"),
			(11, "touch 1 262.5 140; frames; touch 1 200 60; frames; touch 1 180 60; frames", "lift 1; frames") })
		{
			Chase(4, platform);
			car = Get<CarController>("Car0");
			Shell.Run(drag);
			// On-screen wheel degrees over 27 give steer, so the 58-degree turn gives 58/27. One
			// frame after release the wheel has come back 14 degrees, to 44/27. It reaches 0
			// within 4 frames, since 44 is less than 4 × 14.
			Assert.Equal(58 / 27f, car.steer, 4);
			Shell.Run(release);
			Assert.Equal(44 / 27f, car.steer, 4);
			Shell.Run("frames 4");
			Assert.Equal(0, car.steer);
		}
	}

	[Fact]
	public void TrafficCarFollowsWaypoints()
	{
		Chase();
		GameObject thief = Get("Thief");
		TrafficCarController traffic = thief.GetComponent<TrafficCarController>();
		// The thief drives at 600 torque a wheel. At z 77 its waypoint index moves to 1, and after
		// 120 frames its heading points at that waypoint within 0.01. Moving it to (38, 0, 80)
		// sets the index back to 0.
		Assert.Equal(new[] { 600f, 600f, 600f, 600f }, Wheels("Thief", w => w.motorTorque));
		Shell.Run("move Thief 0 0 77; frames");
		Assert.Equal(1, traffic.waypoint);
		Shell.Run("frames 120");
		Vector3 way = Get("Thief_waypoint1").transform.position - thief.transform.position;
		Assert.True(Vector3.Distance(way * (1 / way.magnitude), thief.transform.forward) < 0.01f);
		Shell.Run("move Thief 38 0 80; frames");
		Assert.Equal(0, traffic.waypoint);
	}

	[Fact]
	public void TrafficCarBrakesOverSpeedLimitOrBeforeObstacle()
	{
		Chase();
		// Car0 at z 32.05, in the thief's way, cuts its torque and brakes with half its mass. With
		// the way clear it drives at 600 again, and at speed 20 it stops driving.
		Shell.Run("move Car0 0 0 32.05; frames 2");
		Assert.Equal(Idle, Wheels("Thief", w => w.motorTorque));
		Assert.Equal(Get("Thief").rigidbody.mass * 0.5f, Get<WheelCollider>("Thief_wheel0").brakeTorque);
		Shell.Run("move Car0 0 0 0; frames");
		Assert.Equal(600, Get<WheelCollider>("Thief_wheel0").motorTorque);
		Assert.Equal(0, Get<WheelCollider>("Thief_wheel0").brakeTorque);
		Shell.Run("velocity Thief 0 0 20; frames 2");
		Assert.Equal(Idle, Wheels("Thief", w => w.motorTorque));
	}

	[Fact]
	public void MaxGetsIntoACarAndOut()
	{
		Chase();
		GameObject car = Get("Car_Standard"), max = Get("MAX");
		SmoothFollow follow = Get<SmoothFollow>("Main Camera");
		Assert.False(Get("drive").activeSelf);
		// At x 22.5, Max is close enough to Car_Standard for the drive button to show.
		Shell.Run("move MAX 22.5 0 0; frames");
		Assert.True(Get("drive").activeSelf);

		// Getting in hands the car to the player controller and swaps the on-foot buttons for the
		// driving controls and leave. Max is hidden and the camera moves to 5.5 behind and 3 up.
		// Max stays 1.393 from the car as it moves.
		Shell.Run("send MAX isNear; frames");
		Assert.True(car.GetComponent<CarController>().enabled && car.GetComponent<Rotation>().enabled);
		Assert.False(car.GetComponent<TrafficCarController>().enabled);
		Assert.Equal(new[] { true, false, false, false, true }, new[] { "controls", "punch", "walk", "drive", "leave" }.Select(n => Get(n).activeSelf));
		Assert.Equal((car.transform, 5.5f, 3f), (follow.target, follow.distance, follow.height));
		Assert.False(max.activeSelf);
		Shell.Run("move Car_Standard 25 0 5; frames");
		Assert.Equal(1.393f, Vector3.Distance(max.transform.position, car.transform.position), 3);

		// Leaving undoes all of it, unparents Max and puts the camera back to 3.25 and 0.75. Max
		// keeps the same 1.393 offset, and walking away to (40, 0, 20) hides the drive button
		// again.
		Shell.Run("send MAX leaveCar; frames");
		Assert.False(car.GetComponent<CarController>().enabled || car.GetComponent<Rotation>().enabled);
		Assert.Equal(new[] { false, true, true, true, false }, new[] { "controls", "punch", "walk", "drive", "leave" }.Select(n => Get(n).activeSelf));
		Assert.Equal((max.transform, 3.25f, 0.75f), (follow.target, follow.distance, follow.height));
		Assert.True(max.activeSelf);
		Assert.Null(max.transform.parent);
		Assert.Equal(1.393f, Vector3.Distance(max.transform.position, car.transform.position), 3);
		Shell.Run("move MAX 40 0 20; frames");
		Assert.False(Get("drive").activeSelf);
	}

	[Fact]
	public void TrafficCarHandsOverWhenMaxIsNear()
	{
		Chase();
		GameObject car = Get("Car_Standard");
		TrafficCarController traffic = car.GetComponent<TrafficCarController>();
		// isNear sent to the car does nothing while Max is far away. Once he is at x 22.5, it
		// makes the car kinematic and hands it over just as getting in does.
		Shell.Run("send Car_Standard isNear; frames");
		Assert.True(traffic.enabled && Get("MAX").activeSelf);

		Shell.Run("move MAX 22.5 0 0; frames; send Car_Standard isNear; frames");
		Assert.True(car.rigidbody.isKinematic);
		Assert.True(car.GetComponent<CarController>().enabled && car.GetComponent<Rotation>().enabled);
		Assert.True(Get("controls").activeSelf);
		Assert.False(Get("walk").activeSelf);
		SmoothFollow follow = Get<SmoothFollow>("Main Camera");
		Assert.Equal((car.transform, 5.5f, 3f), (follow.target, follow.distance, follow.height));
		Assert.False(Get("MAX").activeSelf);
		Assert.False(traffic.enabled);
	}
}
