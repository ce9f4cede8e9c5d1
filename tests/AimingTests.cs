using UnityEngine;
using Xunit;

public class AimingTests : Scene
{
	BarrelRotation Barrel => player.barrelObject.GetComponent<BarrelRotation>();

	static void Mouse(float x, float y, int frames)
	{
		Input.SetAxis("Mouse X", x);
		Input.SetAxis("Mouse Y", y);
		Engine.Run(1);
		Input.SetAxis("Mouse X", 0);
		Input.SetAxis("Mouse Y", 0);
		Engine.Run(frames);
	}

	static void Scroll(float y)
	{
		Input.mouseScrollDelta = new Vector2(0, y);
		Engine.Run(1);
		Input.mouseScrollDelta = new Vector2(0, 0);
	}

	[Fact]
	public void TheMouseTurnsTheTurretAndRaisesTheBarrelWithinTheClamps()
	{
		Mouse(2, 0, 3);
		Assert.Equal(6, player.turretObject.transform.localEulerAngles.y, 1);
		Engine.Run(10);
		Assert.Equal(10, player.turretObject.transform.localEulerAngles.y, 1);

		Mouse(0, 20, 40);
		Assert.Equal(315, player.barrelObject.transform.localEulerAngles.x, 1);
		Mouse(0, -40, 60);
		Assert.Equal(10, player.barrelObject.transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void WithoutTurretTheBarrelTurnsWithinTheHorizontalClamp()
	{
		Initialization tank = Object.Instantiate(FiringRange.Tonk).GetComponent<Initialization>();
		tank.turret = Initialization.TurretParts.none;
		Engine.Run(1);
		player.paused = true;

		Mouse(-20, 0, 45);
		Assert.Equal(330, tank.barrelObject.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void RightMouseScopesInAndOutAndTheWheelZooms()
	{
		Click(1);
		Assert.True(Barrel.isAiming && player.cameraAim.activeSelf && player.aimDot.activeSelf);
		Assert.False(player.cameraThirdPerson.activeSelf || player.healthHUD.activeSelf);

		Scroll(1);
		Assert.Equal((45f, 1), (player.cameraAim.GetComponent<Camera>().fieldOfView, Barrel.zoomLevel));
		Assert.Equal(-4.2f, Barrel.sensitivityCurrent, 3);
		Scroll(-1);
		Scroll(-1);
		Assert.Equal((75f, -1), (player.cameraAim.GetComponent<Camera>().fieldOfView, Barrel.zoomLevel));

		Click(1);
		Assert.False(Barrel.isAiming || player.cameraAim.activeSelf || player.aimDot.activeSelf);
		Assert.True(player.cameraThirdPerson.activeSelf && player.healthHUD.activeSelf);
		Assert.Equal(-5, Barrel.sensitivityCurrent);
	}
}
