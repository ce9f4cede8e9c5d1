using UnityEngine;
using Xunit;

public class MovementTests : Scene
{
	/// <summary>
	/// trackInfos[0] holds both tracks of a tracked tank. Wheeled tanks use wheelInfos.
	/// </summary>
	WheelInfos Tracks => player.GetComponent<Movement>().trackInfos[0];

	(float, float, float, float) Torques(WheelInfos axle) => (axle.leftWheel.motorTorque, axle.rightWheel.motorTorque, axle.leftWheel.brakeTorque, axle.rightWheel.brakeTorque);

	/// <summary>
	/// Keys stay down for exactly one frame. With no keys, it runs one frame with nothing pressed.
	/// </summary>
	void Press(params KeyCode[] keys)
	{
		foreach (KeyCode key in keys) Input.SetKey(key, true);
		Engine.Run(1);
		foreach (KeyCode key in keys) Input.SetKey(key, false);
	}

	[Fact]
	public void TracksDriveTurnBrakeAndMoveTheTank()
	{
		float z = player.transform.position.z;
		Hold(KeyCode.W, 60);
		Assert.Equal((400f, 400f, 0f, 0f), Torques(Tracks));
		Assert.True(player.transform.position.z > z + 1);
		Assert.True(player.velocity > 3);

		Press(KeyCode.A);
		Assert.Equal((-400f, 400f, 0f, 0f), Torques(Tracks));
		Press(KeyCode.D, KeyCode.S);
		// Turning right while reversing drives the right track backward at full torque and the
		// left one forward at a quarter of it.
		Assert.Equal((100f, -400f, 0f, 0f), Torques(Tracks));
		Press();
		// With no key held, both tracks brake at 200.
		Assert.Equal((0f, 0f, 200f, 200f), Torques(Tracks));
		Input.SetKey(KeyCode.W, true);
		// Space brakes at 800 even while W stays held, and that stops the tank.
		Hold(KeyCode.Space, 60);
		Assert.Equal((800f, 800f), (Tracks.leftWheel.brakeTorque, Tracks.rightWheel.brakeTorque));
		Assert.True(player.velocity < 0.5f);
	}

	[Fact]
	public void NoTorquePastTopSpeed()
	{
		player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 31);
		Press(KeyCode.W);
		Assert.Equal((0f, 0f, 0f, 0f), Torques(Tracks));
	}

	[Fact]
	public void WheelsSteerByTheTurnRate()
	{
		Initialization car = Object.Instantiate(FiringRange.Tonk).GetComponent<Initialization>();
		// The part is chosen before the first frame, because Start reads it then.
		car.tracks = Initialization.TrackParts.wheels;
		Engine.Run(1);
		WheelInfos axle = car.GetComponent<Movement>().wheelInfos[0];

		Press(KeyCode.W, KeyCode.A);
		// W with A steers the wheel to -45. D alone brakes at the acceleration value and steers to
		// +45.
		Assert.Equal((car.acceleration, car.acceleration, 0f, 0f), Torques(axle));
		Assert.Equal(-45f, axle.leftWheel.steerAngle);
		Press(KeyCode.D);
		Assert.Equal((0f, 0f, car.acceleration, car.acceleration), Torques(axle));
		Assert.Equal(45f, axle.rightWheel.steerAngle);
	}

	[Fact]
	public void NothingMovesAPausedOrDeadTank()
	{
		player.paused = true;
		Press(KeyCode.W);
		// A paused or dead tank gets a brake of 400 and no torque, whatever is pressed.
		Assert.Equal((0f, 0f, 400f, 400f), Torques(Tracks));
		player.paused = false;
		player.healthCurrent = 0;
		Press(KeyCode.W);
		Assert.Equal((0f, 0f, 400f, 400f), Torques(Tracks));
	}

	[Fact]
	public void OnlyAHardLandingDamagesTheTank()
	{
		// Ten frames let the tank settle before the drops. Falling at 10 costs nothing; falling at
		// 30 costs between 130 and 150 health.
		Engine.Run(10);
		player.transform.position += new Vector3(0, 3, 0);
		player.GetComponent<Rigidbody>().velocity = new Vector3(0, -10, 0);
		Engine.Run(30);
		Assert.Equal(500, player.healthCurrent);

		player.transform.position += new Vector3(0, 3, 0);
		player.GetComponent<Rigidbody>().velocity = new Vector3(0, -30, 0);
		Engine.Run(10);
		Assert.InRange(player.healthCurrent, 350, 370);
	}
}
