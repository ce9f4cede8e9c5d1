// The engine's part for the firing range: Unity would load this scene and its prefabs from files,
// which are not written here, so they are built in code on the real scripts. Materials and sprites are blank.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;

public static class FiringRange
{
	/// <summary>
	/// The tank prefab that the player is cloned from; GameControl also gets it as displayTonk.
	/// </summary>
	public static GameObject Tonk;
	public static GameControl Control;
	/// <summary>
	/// The clone of Tonk that is in the scene, renamed to plain Tonk after Instantiate.
	/// </summary>
	public static Initialization Player;

	// The scene: weapons under Resources "Weapons", terrain, settings, GameControl and the player's tank.
	public static void Build()
	{
		// The cannon is made first because both split lists of the custom weapon point at it.
		GameObject cannon = Weapon("Cannon", 60, 3);
		WeaponBasic custom = Weapon("Custom Weapon", 10, 1).GetComponent<WeaponBasic>();
		custom.splitObjects.Add(cannon);
		custom.apexShootSplitObjects.Add(cannon);
		custom.apexShootSplitCount = 3;
		custom.instantiateObject = Prefab("Crater");
		// Resources keeps the order assets are added in, so LoadAll on Weapons yields cannon,
		// Scatter, Custom Weapon in that order.
		Resources.Add("Weapons", cannon);
		Resources.Add("Weapons", Weapon("Scatter", 15, 2, 5));
		Resources.Add("Weapons", custom.gameObject);
		Tonk = BuildTonk();
		new GameObject("Terrain").AddComponent<TerrainCollider>();
		new GameObject("Preference Settings").AddComponent<PreferenceSettings>();
		BuildSettingsMenu();
		var control = new GameObject("Game Control");
		// The object is switched off before GameControl is added because AddComponent awakes a
		// behaviour at once only on an active object in the scene. This lets displayTonk be set
		// first, and SetActive(true) then awakes the tree with it in place.
		control.SetActive(false);
		Control = control.AddComponent<GameControl>();
		Control.displayTonk = Tonk;
		control.SetActive(true);
		// Instantiate copies the whole prefab tree and points references inside it at the copies,
		// such as the damage number, HUD fields and axles. It places the copy half a unit up and
		// awakes it. The copy comes named Tonk(Clone), hence the rename.
		Player = Object.Instantiate(Tonk, new Vector3(0, 0.5f, 0), Quaternion.identity).GetComponent<Initialization>();
		Player.name = "Tonk";
	}

	public static GameObject Weapon(string name, int damage, float explosionSize, int projectileCount = 1)
	{
		GameObject weapon = Prefab(name);
		weapon.tag = "Projectile";
		weapon.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		WeaponBasic basic = weapon.AddComponent<WeaponBasic>();
		basic.weaponName = name;
		basic.damage = damage;
		basic.explosionSize = explosionSize;
		basic.projectileCount = projectileCount;
		// The spread is 10 only with several projectiles: Scatter (5) gets 10, while Cannon and
		// Custom Weapon (1 each) get 0.
		basic.spread = projectileCount > 1 ? 10 : 0;
		basic.image = new Sprite();
		basic.explosionColor = new Material("Explosion");
		weapon.AddComponent<Rigidbody>();
		weapon.AddComponent<MeshCollider>();
		weapon.AddComponent<MeshRenderer>();
		return weapon;
	}

	/// <summary>
	/// Assembles the tank prefab and returns its root. The parts are made before anything looks
	/// them up by name: the turret and barrel placement, then Axle.
	/// </summary>
	static GameObject BuildTonk()
	{
		GameObject root = Prefab("Tonk");
		Initialization tank = root.AddComponent<Initialization>();
		Movement movement = root.AddComponent<Movement>();
		Inventory inventory = root.AddComponent<Inventory>();
		InventoryScroll scroll = root.AddComponent<InventoryScroll>();
		root.AddComponent<UIController>();
		Deaths deaths = root.AddComponent<Deaths>();
		root.AddComponent<DealDamage>();
		TankColorSwap colors = root.AddComponent<TankColorSwap>();
		root.AddComponent<ModifierHandler>();
		CustomWeaponCreation creator = root.AddComponent<CustomWeaponCreation>();
		root.AddComponent<Rigidbody>().mass = 750;
		root.AddComponent<MeshRenderer>();
		root.AddComponent<BoxCollider>();

		// Group names and prefixes must match the paths Axle searches. The tracked group must hold
		// Wheels - L1 and Wheels - R1; the bare group must hold Wheels - Bare L1 and Wheels - Bare
		// R1.
		Group(root, "Wheels - Tracked", "Wheels - ", "L1,L2,L3,L4,L5,LB,LF,R1,R2,R3,R4,R5,RB,RF,Tracks L,Tracks R");
		Group(root, "Wheels - Bare", "Wheels - Bare ", "L1,L2,L3,L4,L5,R1,R2,R3,R4,R5");
		Group(root, "Armor - Medium", "Armor - ", "Back,Front,Left,Right");
		Group(root, "Armor - Heavy", "Armor - ", "Front Corner L,Front Corner R,Lower Glacis Back,Lower Glacis Front,Top B,Top Corner L,Top Corner R,Top F,Top Full");
		Group(root, null, "Girder - ", "L,R,Side Skirt L,Side Skirt R");
		Group(root, null, "Turret - ", "Closed,Open,None");
		Group(root, null, "Barrel - ", "Standard,Suppressed");
		// These groups have no parent group, so their parts are direct children of the root and
		// Find reaches them by name. These positions replace the ones Group gave them.
		foreach (string turret in new[] { "Turret - Closed", "Turret - Open", "Turret - None" }) root.transform.Find(turret).localPosition = new Vector3(0, 0.9f, 0);
		foreach (string barrel in new[] { "Barrel - Standard", "Barrel - Suppressed" })
		{
			root.transform.Find(barrel).localPosition = new Vector3(0, 1, 1);
			root.transform.Find(barrel).gameObject.AddComponent<RotationConstraint>();
		}
		Child(root, "Camera - Third Person", new Vector3(0, 2.6f, -5.3f)).AddComponent<Camera>().gameObject.tag = "MainCamera";
		Child(root, "Camera - Aim", new Vector3(0, 1.2f, 1.2f)).AddComponent<Camera>().gameObject.tag = "MainCamera";
		// The flash sits at z 2.4 and the muzzle point at z 2.6, ahead of the barrels at z 1.
		Child(root, "MuzzleFlash", new Vector3(0, 1, 2.4f)).AddComponent<MeshRenderer>();
		Child(root, "Muzzle", new Vector3(0, 1, 2.6f));
		Child(root, "Escape Menu").SetActive(false);

		// Each HUD object is read through its UI component.
		GameObject hud = Child(root, "HUD");
		string[] setInStart = { "barrelObject", "turretObject", "cameraThirdPerson", "cameraAim", "muzzleFlash", "muzzle" };
		// Every public GameObject field of Initialization, except the six in setInStart, gets a
		// HUD child of the same name and is set to it. The tests run in order, and DisplayText and
		// DisplayBar come before plain Text and Bar because those names also end in Text or Bar.
		// For example, healthDisplayText gets a world-space TextMeshPro, healthText a
		// TextMeshProUGUI and powerBar an Image. A name matching no test gets an empty object.
		foreach (FieldInfo f in typeof(Initialization).GetFields().Where(f => f.FieldType == typeof(GameObject) && !setInStart.Contains(f.Name)))
		{
			GameObject o = Child(hud, f.Name);
			if (f.Name.EndsWith("DisplayText")) o.AddComponent<TextMeshPro>();
			else if (f.Name.EndsWith("DisplayBar")) o.AddComponent<SpriteRenderer>();
			else if (f.Name.EndsWith("Text") || f.Name == "weaponName" || f.Name == "weaponAmount") o.AddComponent<TextMeshProUGUI>();
			else if (f.Name.EndsWith("Bar") || f.Name == "weaponImage") o.AddComponent<Image>();
			f.SetValue(tank, o);
		}

		inventory.inventoryScreen = Child(root, "Inventory");
		inventory.inventoryScreen.SetActive(false);
		GameObject background = Child(inventory.inventoryScreen, "Background");
		GameObject itemList = Child(background, "Item List", new Vector3(0, 110, 0));
		// The root's scroll and both arrow scrolls all move the same Item List transform; only
		// Scroll Up has isTop set.
		Set(scroll, "movingPart", itemList.transform);
		foreach (string arrow in new[] { "Scroll Up", "Scroll Down" })
		{
			InventoryScroll arrowScroll = Child(background, arrow).AddComponent<InventoryScroll>();
			arrowScroll.isTop = arrow == "Scroll Up";
			Set(arrowScroll, "movingPart", itemList.transform);
		}
		// The inventory tile is a prefab of its own, so its three display fields point at that
		// tile's own children.
		GameObject tile = Prefab("Inventory Weapon");
		InventoryWeapon tileScript = tile.AddComponent<InventoryWeapon>();
		Set(tileScript, "weaponNameObject", Child(tile, "Name").AddComponent<TextMeshProUGUI>());
		Set(tileScript, "weaponImageObject", Child(tile, "Image").AddComponent<Image>());
		Set(tileScript, "weaponCountObject", Child(tile, "Count").AddComponent<TextMeshProUGUI>());
		Set(inventory, "inventoryWeaponPrefab", tile);
		Set(inventory, "inventoryDividerPrefab", Prefab("Inventory Divider"));

		// Damage Number is a child of the tank, so Instantiate repoints each clone's Deaths at its
		// own copy. It starts inactive, with its collider off.
		GameObject number = Child(root, "Damage Number", new Vector3(0, 2, 0));
		number.SetActive(false);
		number.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		number.AddComponent<TextMeshPro>();
		number.AddComponent<DamageNumber>();
		number.AddComponent<Rigidbody>();
		number.AddComponent<SphereCollider>().enabled = false;
		deaths.damageNumber = number;
		deaths.deadTexture = new Material("Dead");
		// Each public Material field of TankColorSwap gets a blank material named after the field.
		foreach (FieldInfo f in typeof(TankColorSwap).GetFields().Where(f => f.FieldType == typeof(Material))) f.SetValue(colors, new Material(f.Name));

		// The tracked axle does not steer and the bare one does; both take their wheel parts from
		// the groups built above.
		movement.trackInfos = new List<WheelInfos> { Axle(root, "Track", "Wheels - Tracked/Wheels - ", false) };
		movement.wheelInfos = new List<WheelInfos> { Axle(root, "Wheel", "Wheels - Bare/Wheels - Bare ", true) };

		// Each input of the weapon creator is read through the component that its variable's type asks for;
		// the creator's inspector values: no lifetime, full gravity (gravityMod is a percentage), three projectiles a split.
		(creator.lifeTime, creator.gravityMod, creator.splitNumber) = (-1, 100, 3);
		GameObject form = Child(root, "Weapon Creator");
		creator.pageNumberObject = Child(form, "Page Number").AddComponent<TextMeshProUGUI>();
		// Each public GameObject field of the creator becomes a child input on the form. Its start
		// value comes from the public field with the same name once every "Input" is removed, so
		// xInput reads x. When no such field exists, the value is null. This is why the creator's
		// values are set before this loop.
		foreach (FieldInfo f in typeof(CustomWeaponCreation).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			GameObject input = Child(form, f.Name);
			object variable = typeof(CustomWeaponCreation).GetField(f.Name.Replace("Input", ""))?.GetValue(creator);
			// The tests run in order, so a name caught by an earlier test never becomes a toggle
			// or slider. A slider whose variable is not a float starts at 0, and a name matching
			// no test gets an empty object.
			if (f.Name == "weaponCodeBox") input.AddComponent<TMP_InputField>();
			else if (f.Name.EndsWith("PageButton")) input.AddComponent<Button>();
			else if (f.Name == "instantiateObjectInput" || f.Name == "debuffInput") input.AddComponent<TMP_Dropdown>();
			else if (variable is bool on) input.AddComponent<Toggle>().isOn = on;
			else if (f.Name.EndsWith("Input")) input.AddComponent<Slider>().value = variable is float value ? value : 0;
			f.SetValue(creator, input);
		}
		return root;
	}

	/// <summary>
	/// Builds one axle: two WheelColliders at x −1 and 1, 0.3 below the root and scaled to 0.6. It
	/// also takes the L1 and R1 parts from the group named before the slash. For example, Wheels -
	/// Bare/Wheels - Bare gives Find(Wheels - Bare), then Find(Wheels - Bare L1).
	/// </summary>
	static WheelInfos Axle(GameObject root, string kind, string wheels, bool steering)
	{
		var axle = new WheelInfos { steering = steering };
		axle.leftWheel = Child(root, "Wheel Collider - " + kind + " L", new Vector3(-1, -0.3f, 0)).AddComponent<WheelCollider>();
		axle.rightWheel = Child(root, "Wheel Collider - " + kind + " R", new Vector3(1, -0.3f, 0)).AddComponent<WheelCollider>();
		axle.leftWheel.transform.localScale = axle.rightWheel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		axle.leftCollider = root.transform.Find(wheels.Split('/')[0]).Find(wheels.Split('/')[1] + "L1");
		axle.rightCollider = root.transform.Find(wheels.Split('/')[0]).Find(wheels.Split('/')[1] + "R1");
		return axle;
	}

	// Parts: each with a renderer and a disabled MeshCollider, spread around the hull.
	static void Group(GameObject root, string group, string prefix, string names)
	{
		GameObject parent = group == null ? root : Child(root, group);
		foreach (string name in names.Split(','))
		{
			// The index is the number of parts already under the parent plus the length of the
			// name. This keeps x in −1..1, y at 0.3 or 0.6 and z in −2..2. For example, the first
			// tracked wheel L1 has 0 siblings and length 2, so i = 2 gives (1, 0.3, 0). L2 then
			// has 1 sibling, so i = 3 gives (−1, 0.6, 1). Parts put straight on the root also
			// count the root's earlier children.
			int i = parent.transform.Cast<Transform>().Count() + name.Length;
			GameObject part = Child(parent, prefix + name, new Vector3(i % 3 - 1, 0.3f + i % 2 * 0.3f, i % 5 - 2));
			part.AddComponent<MeshRenderer>();
			part.AddComponent<MeshCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Builds a scene object, not a prefab. It holds the two preference buttons, each handed its
	/// label through its text field, and a sensitivity slider starting at 5 whose Value child
	/// carries SliderNumberAssign.
	/// </summary>
	static void BuildSettingsMenu()
	{
		GameObject menu = new GameObject("Settings Menu");
		// Each label starts with the untoggled setting's text, which the buttons' Start leaves as it is.
		TextMeshProUGUI auto = Child(menu, "Auto Weapon Selection Text").AddComponent<TextMeshProUGUI>(), inventory = Child(menu, "Inventory Preference Text").AddComponent<TextMeshProUGUI>();
		(auto.text, inventory.text) = ("Alphabetical", "Hold and Release");
		Set(Child(menu, "Auto Weapon Selection").AddComponent<AutoWeaponSelection>(), "text", auto.gameObject);
		Set(Child(menu, "Inventory Preference").AddComponent<InventoryPreferenceButtons>(), "text", inventory.gameObject);
		GameObject slider = Child(menu, "Sensitivity Slider");
		slider.AddComponent<Slider>().value = 5;
		GameObject value = Child(slider, "Value");
		value.AddComponent<TextMeshProUGUI>();
		value.AddComponent<SliderNumberAssign>();
	}

	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		Engine.MakePrefab(prefab);
		return prefab;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition = default)
	{
		var child = new GameObject(name);
		// With worldPositionStays false, the local position set next is relative to the parent;
		// the default puts the child at the parent's origin.
		child.transform.SetParent(parent.transform, false);
		child.transform.localPosition = localPosition;
		return child;
	}

	/// <summary>
	/// Reaches public and non-public instance fields by name. A name that GetField cannot find
	/// makes it return null, so SetValue throws a NullReferenceException.
	/// </summary>
	static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
}
