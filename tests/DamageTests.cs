using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class DamageTests : Scene
{
	[Fact]
	public void ArmourBlocksItsShareWhileItLastsAndTheNumbersShowTheDamage()
	{
		Deaths deaths = player.GetComponent<Deaths>();
		(player.armorBlock, player.armor) = (0.4f, 50);
		deaths.DamageTank(100);
		Assert.Equal((440, 0), (player.healthCurrent, player.armor));
		deaths.DamageTank(100);
		Assert.Equal(340, player.healthCurrent);
		player.armor = 100;
		deaths.DamageTank(50, true, true);
		Assert.Equal((290, 100), (player.healthCurrent, player.armor));
		Engine.Run(1);

		TextMeshPro[] numbers = All<DamageNumber>().Select(n => n.GetComponent<TextMeshPro>()).ToArray();
		Assert.Equal(new[] { "100", "60", "100", "50" }, numbers.Select(n => n.text));
		Assert.Equal(new[] { 20f, 12, 20, 10 }, numbers.Select(n => n.fontSize));
		Assert.Equal(Color.blue, numbers[0].color);
	}

	[Fact]
	public void ADamageNumberRisesThenVanishesAfterItsTime()
	{
		player.GetComponent<Deaths>().DamageTank(25);
		Engine.Run(1);
		DamageNumber number = Assert.Single(All<DamageNumber>());
		Assert.False(number.GetComponent<SphereCollider>().enabled);
		Assert.True(number.transform.position.y > 2.5f);
		Engine.Run(13);
		Assert.True(number.GetComponent<SphereCollider>().enabled);
		Engine.Run(60);
		Assert.True(number == null);
	}

	[Fact]
	public void TheInspectorFlagAndGameControlDealDamage()
	{
		DealDamage inspector = player.GetComponent<DealDamage>();
		(inspector.dealDamage, inspector.damageToDeal) = (true, 30);
		Engine.Run(2);
		Assert.Equal((470, false), (player.healthCurrent, inspector.dealDamage));

		(player.armorBlock, player.armor) = (0.4f, 100);
		GameControl.DealDamage(player.gameObject, 100);
		GameControl.DealDamage(FiringRange.Control.gameObject, 100);
		Assert.Equal((410, 0), (player.healthCurrent, player.armor));
	}

	[Fact]
	public void BuffsAndDebuffsStartAndEndAfterTheirDuration()
	{
		ModifierHandler handler = player.GetComponent<ModifierHandler>();
		handler.ApplyBuff(GameControl.Buffs.Shield, 3, 0.5f);
		foreach (string flag in new[] { "applyDebuff", "applyBuff" }) typeof(ModifierHandler).GetField(flag, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(handler, true);
		Engine.Run(2);
		Assert.Equal(new[] { "Applied Shield at 3 strength for 0.5 seconds.", "Applied Slowness at 0 strength for 0 seconds.", "Applied Speed at 0 strength for 0 seconds." }, Debug.logs.Where(l => l.StartsWith("Applied")));
		Engine.Run(20);
		Assert.Equal(new[] { "Effect Slowness at 0 ended", "Effect Speed at 0 ended" }, Debug.logs.Where(l => l.StartsWith("Effect")));
		Engine.Run(10);
		Assert.Contains("Effect Shield at 3 ended", Debug.logs);
	}
}
