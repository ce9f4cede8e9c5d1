/*
 * Recolors a tank model for its side by assigning one of two three-material palettes to the
 * renderer on this object and to a fixed list of named child parts: blue when the caller passes
 * true, red otherwise. The single method does all the work on each call and looks up every part by
 * name again each time, so it can be called repeatedly to switch a tank between sides. Both
 * branches set the same 49 renderers in the same order and differ only in which three materials
 * they use. A part added to one branch must therefore be added to the other to keep the palettes
 * matching.
 */
using UnityEngine;

public class TankColorSwap : MonoBehaviour
{
	/// <summary>
	/// Blue palette used when ChangeColor is passed true. Light goes only on this object's own
	/// renderer, Mid on girders, turrets and wheels, and Dark on armor, barrels, side skirts and
	/// tracks.
	/// </summary>
	public Material blueLight;
	public Material blueMid;
	public Material blueDark;

	/// <summary>
	/// Red counterpart of the blue palette, used when ChangeColor is passed false, with the same
	/// Light, Mid and Dark roles part for part.
	/// </summary>
	public Material redLight;
	public Material redMid;
	public Material redDark;

	/// <summary>
	/// Each statement finds a part by name, fetches its Renderer and replaces its material, with
	/// nothing cached between statements or calls. Transform.Find with a plain name searches only
	/// direct children, so nested parts are reached through their group object, for example this
	/// object, then Armor - Medium, then Armor - Back. If a name is missing or a found object has
	/// no Renderer, the chained call throws and the method stops there, leaving the parts above
	/// that statement recolored and those below it unchanged.
	/// </summary>
	public void ChangeColor(bool isFriendly)
	{
		// true selects the blue palette; the else branch repeats the identical sequence with the
		// red palette.
		if (isFriendly)
		{
			// The root body is the only part that gets the Light material.
			transform.GetComponent<Renderer>().material = blueLight;

			// The four medium armor plates sit under the Armor - Medium group and all take Dark.
			transform.Find("Armor - Medium").Find("Armor - Back").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Medium").Find("Armor - Front").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Medium").Find("Armor - Left").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Medium").Find("Armor - Right").GetComponent<Renderer>().material = blueDark;

			// Heavy armor has nine plates under its own group, also Dark. Both armor groups are
			// recolored on every call, so both must exist under these exact names for the method
			// to finish.
			transform.Find("Armor - Heavy").Find("Armor - Front Corner L").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Front Corner R").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Lower Glacis Back").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Lower Glacis Front").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Top B").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Top Corner L").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Top Corner R").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Top F").GetComponent<Renderer>().material = blueDark;
			transform.Find("Armor - Heavy").Find("Armor - Top Full").GetComponent<Renderer>().material = blueDark;

			// Both barrel variants are recolored on every call, so each must be present as a
			// direct child.
			transform.Find("Barrel - Standard").GetComponent<Renderer>().material = blueDark;
			transform.Find("Barrel - Suppressed").GetComponent<Renderer>().material = blueDark;

			// The two main girders take Mid, while their side skirts take Dark.
			transform.Find("Girder - L").GetComponent<Renderer>().material = blueMid;
			transform.Find("Girder - R").GetComponent<Renderer>().material = blueMid;
			transform.Find("Girder - Side Skirt L").GetComponent<Renderer>().material = blueDark;
			transform.Find("Girder - Side Skirt R").GetComponent<Renderer>().material = blueDark;

			// All three turret variants get Mid on every call.
			transform.Find("Turret - Closed").GetComponent<Renderer>().material = blueMid;
			transform.Find("Turret - Open").GetComponent<Renderer>().material = blueMid;
			transform.Find("Turret - None").GetComponent<Renderer>().material = blueMid;

			// Ten bare wheels, L1 to L5 and R1 to R5, sit under the Wheels - Bare group and take
			// Mid.
			transform.Find("Wheels - Bare").Find("Wheels - Bare L1").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L2").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L3").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L4").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L5").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R1").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R2").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R3").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R4").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R5").GetComponent<Renderer>().material = blueMid;

			// The tracked group holds fourteen wheels, L1 to L5 and R1 to R5 plus LB, LF, RB and
			// RF, and all of them take Mid.
			transform.Find("Wheels - Tracked").Find("Wheels - L1").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L2").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L3").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L4").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L5").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - LB").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - LF").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R1").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R2").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R3").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R4").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R5").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - RB").GetComponent<Renderer>().material = blueMid;
			transform.Find("Wheels - Tracked").Find("Wheels - RF").GetComponent<Renderer>().material = blueMid;
			// The two track meshes are the only parts in the wheel groups that take Dark.
			transform.Find("Wheels - Tracked").Find("Wheels - Tracks L").GetComponent<Renderer>().material = blueDark;
			transform.Find("Wheels - Tracked").Find("Wheels - Tracks R").GetComponent<Renderer>().material = blueDark;
		}
		else
		{
			// Red path: the same 49 parts as the blue branch, with redLight on the root, redDark
			// on armor, barrels, skirts and tracks, and redMid on girders, turrets and wheels.
			transform.GetComponent<Renderer>().material = redLight;

			transform.Find("Armor - Medium").Find("Armor - Back").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Medium").Find("Armor - Front").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Medium").Find("Armor - Left").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Medium").Find("Armor - Right").GetComponent<Renderer>().material = redDark;

			transform.Find("Armor - Heavy").Find("Armor - Front Corner L").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Front Corner R").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Lower Glacis Back").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Lower Glacis Front").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Top B").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Top Corner L").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Top Corner R").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Top F").GetComponent<Renderer>().material = redDark;
			transform.Find("Armor - Heavy").Find("Armor - Top Full").GetComponent<Renderer>().material = redDark;

			transform.Find("Barrel - Standard").GetComponent<Renderer>().material = redDark;
			transform.Find("Barrel - Suppressed").GetComponent<Renderer>().material = redDark;

			transform.Find("Girder - L").GetComponent<Renderer>().material = redMid;
			transform.Find("Girder - R").GetComponent<Renderer>().material = redMid;
			transform.Find("Girder - Side Skirt L").GetComponent<Renderer>().material = redDark;
			transform.Find("Girder - Side Skirt R").GetComponent<Renderer>().material = redDark;

			transform.Find("Turret - Closed").GetComponent<Renderer>().material = redMid;
			transform.Find("Turret - Open").GetComponent<Renderer>().material = redMid;
			transform.Find("Turret - None").GetComponent<Renderer>().material = redMid;

			transform.Find("Wheels - Bare").Find("Wheels - Bare L1").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L2").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L3").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L4").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare L5").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R1").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R2").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R3").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R4").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Bare").Find("Wheels - Bare R5").GetComponent<Renderer>().material = redMid;

			transform.Find("Wheels - Tracked").Find("Wheels - L1").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L2").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L3").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L4").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - L5").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - LB").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - LF").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R1").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R2").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R3").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R4").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - R5").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - RB").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - RF").GetComponent<Renderer>().material = redMid;
			transform.Find("Wheels - Tracked").Find("Wheels - Tracks L").GetComponent<Renderer>().material = redDark;
			transform.Find("Wheels - Tracked").Find("Wheels - Tracks R").GetComponent<Renderer>().material = redDark;
		}
	}
}
