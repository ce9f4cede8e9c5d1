// The start: builds the firing range (FiringRange.cs) and plays a short round through the Unity stand-in
// as a player would, printing what the HUD shows and the enemy's health.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

FiringRange.Build();
// The seed is set after Build, so the random values drawn from here on repeat from run to run.
UnityEngine.Random.InitState(3);
Initialization player = FiringRange.Player;
Engine.Run(1);
Hud("start");

while (player.reloadTime > 0) Engine.Run(1);
Hud("reloaded");

// The key counts from the next frame; 90 frames of 1/60 s each make the 1.5 s in the label.
Input.SetKey(GameControl.gc.forward, true);
Engine.Run(90);
Input.SetKey(GameControl.gc.forward, false);
Hud("driven 1.5 s");
Input.SetKey(GameControl.gc.handBrake, true);
Engine.Run(60);
Input.SetKey(GameControl.gc.handBrake, false);
Hud("handbrake 1 s");

FiringRange.Control.SpawnTonk();
Engine.Run(60);
// The tank made by SpawnTonk is taken as the last entry of tankList.
Initialization enemy = GameControl.tankList.Last();
Console.WriteLine($"enemy spawned at {enemy.transform.position}: {enemy.tracks}, {enemy.girders}, {enemy.armorLevel} armour, {enemy.turret} turret, {enemy.barrel} barrel, health {enemy.healthCurrent}/{enemy.healthMax}");

// Mouse X turns the turret and mouse Y raises the barrel (sensitivity -5: five degrees a unit).
Vector3 target = enemy.transform.position - player.turretObject.transform.position;
// The height difference is measured from the muzzle, while the horizontal offset is measured from
// the turret.
target.y = enemy.transform.position.y - player.muzzle.transform.position.y;
// The bearing of the target minus the hull's heading, so the turn is relative to the hull.
float yaw = Mathf.Rad2Deg * MathF.Atan2(target.x, target.z) - player.transform.eulerAngles.y;
float distance = new Vector3(target.x, 0, target.z).magnitude;
// This is the lower launch angle that reaches a point distance away and target.y up, at speed 100
// under gravity 11.772: tan θ = (v² − √(v⁴ − g(g·d² + 2·y·v²))) / (g·d).
float g = 11.772f, v2 = 100 * 100, pitch = Mathf.Rad2Deg * MathF.Atan((v2 - MathF.Sqrt(v2 * v2 - g * (g * distance * distance + 2 * target.y * v2))) / (g * distance));
// Wraps yaw into −180..180 before scaling. For example, a yaw of 200 gives (740 % 360) − 180 =
// −160, which is −32 axis units.
Input.SetAxis("Mouse X", ((yaw + 540) % 360 - 180) / 5);
Input.SetAxis("Mouse Y", pitch / 5);
// The axes are held for one frame only, then zeroed so the aim stops moving.
Engine.Run(1);
Input.SetAxis("Mouse X", 0);
Input.SetAxis("Mouse Y", 0);
Engine.Run(130);
// The barrel's x angle reads as 360 minus the raise, so 355 means 5 degrees up.
Console.WriteLine($"turret turned to {player.turretObject.transform.localEulerAngles.y:F1} degrees, barrel raised {360 - player.barrelObject.transform.localEulerAngles.x:F1} degrees, for a target {distance:F0} m away");

Input.SetMouseButton(0, true);
Engine.Run(70);
Hud("charged");
Input.SetMouseButton(0, false);
// Three readings taken 30 frames (0.5 s) apart after the release.
for (int i = 0; i < 3; i++)
{
	Engine.Run(30);
	Console.WriteLine($"  {Time.time:F1} s: enemy health {enemy.healthCurrent}/{enemy.healthMax}, armour {enemy.armor}, overhead display \"{enemy.healthDisplayText.GetComponent<TextMeshPro>().text}\"");
}
Hud("after the shot");

// Reads the HUD components FiringRange attached: TextMeshProUGUI text for the labels and Image
// fillAmount for the bars.
void Hud(string when)
{
	string Text(GameObject o) => o.GetComponent<TextMeshProUGUI>().text;
	Console.WriteLine($"[{when}] health {Text(player.healthText)} | armour {Text(player.armorText)} | speed {Text(player.speedText)} | weapon {Text(player.weaponName)}{Text(player.weaponAmount)} | power {player.powerBar.GetComponent<Image>().fillAmount:F2} | reload {player.reloadBar.GetComponent<Image>().fillAmount:P0}");
}
