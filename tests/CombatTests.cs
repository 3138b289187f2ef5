/*
 * Checks combat by playing levels with scripted input: gun fire wearing down and destroying a
 * house, rockets locking on and homing, an enemy helicopter's targets and states, and the gun's
 * firing cone. One test calls the enemy's OnTriggerEnter directly with bare colliders instead of
 * waiting for contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play {
	static MissionCtrl Mission => Get<MissionCtrl>("a_Mission");

	[Fact]
	public void GunsDamageAndDestroyAHouseAndTheBaseHpFalls() {
		OpenLevel(1);
		TakeOff();
		Forward(() => Plane.transform.position.z > 60);
		Descend(36);
		var house = Mission.houses[0];
		Do("press shot", "wait 1");
		Assert.True(Plane.gun.isShot);
		// Between 1 and 99 means one second of fire damaged the house without finishing it.
		Assert.InRange(house.GetComponent<House>().hp, 1, 99);
		Assert.True(house.GetComponent<House>().hpbar.isShow);
		Until(() => house.isOver, 10);
		Do("release shot", "wait 0.1");
		Assert.False(Plane.gun.isShot);
		// A destroyed house is shrunk to zero scale, not removed.
		Assert.Equal(Vector3.zero, house.transform.localScale);
		Assert.Equal(100, Mission.baseHp);
		// 179 is half of the 358-wide bar a level starts with in LevelTests, now shown in yellow.
		Assert.Equal(179, Get<tk2dTiledSprite>("basehp").dimensions.x);
		Assert.Equal(Color.yellow, Get<tk2dTiledSprite>("basehp").color);
	}

	[Fact]
	public void RocketsHomeOnTheEnemyInSightAndTheButtonHidesWhenSpent() {
		OpenLevel(4);
		TakeOff(70);
		Assert.Equal(Color.cyan, Get<tk2dSprite>("sight").color);
		var enemy = Get<HelicopterAI>("AI");
		Chase(enemy.transform, () => Get<InTarget>("InTarget").targets.Count > 0);
		Assert.Equal(Color.red, Get<tk2dSprite>("sight").color);
		Do("tap rocket", "wait 0.1");
		// The count starts at 2, so one shot leaves 1.
		Assert.Equal("1", Get<tk2dTextMesh>("rocketcount").text);
		Until(() => enemy.state == HelicopterAI.HelicopterAIState.dead, 3);
		Assert.True(enemy.GetComponent<GameMissonTarget>().isOver);
		Assert.Equal(Vector3.zero, enemy.transform.localScale);
		// After the second rocket the count reads 0 and the rocket button is hidden by a zero
		// scale.
		Do("key F", "tap rocket", "wait 0.1");
		Assert.Equal(2, Object.FindObjectsOfType<Rocket>().Length);
		Assert.Equal(Vector3.zero, Get<Transform>("a_FlyUICamera/rocket").localScale);
		Assert.Equal("0", Get<tk2dTextMesh>("rocketcount").text);
	}

	[Fact]
	public void AnEnemyFliesToAHouseAndAttacksIt() {
		OpenLevel(4);
		var enemy = Get<HelicopterAI>("AI");
		Until(() => enemy.state == HelicopterAI.HelicopterAIState.attactTarget, 30);
		Assert.Contains(enemy.target.GetComponent<GameMissonTarget>(), Mission.houses);
		Until(() => enemy.target.GetComponent<House>().hp < 90, 10);
		Assert.True(enemy.weapon.isShot);
	}

	[Fact]
	public void HelicopterAIChangesStateOnHitsAndDies() {
		OpenLevel(4);
		var enemy = Get<HelicopterAI>("AI");
		// A chance of 1 and a 0.5-second attack keep each attack on the plane short enough for the
		// 1-second waits below.
		enemy.attactChance = 1;
		enemy.attactTime = 0.5f;
		// Colliders on layers 8 and 10 are sent straight to the enemy's trigger handler; the layer
		// decides how the enemy reacts.
		var bullet = new GameObject("shot") { layer = 8 }.AddComponent<BoxCollider>();
		var sensor = new GameObject("sensor") { layer = 10 }.AddComponent<BoxCollider>();
		enemy.gameObject.SendMessage("OnTriggerEnter", bullet);
		enemy.gameObject.SendMessage("OnTriggerEnter", bullet);
		enemy.gameObject.SendMessage("OnTriggerEnter", sensor);
		// After two layer-8 hits and one layer-10 hit the enemy has 8 hp and is still not
		// attacking the plane; the third layer-8 hit below switches it.
		Assert.Equal(8, enemy.hp);
		Assert.NotEqual(HelicopterAI.HelicopterAIState.attactPlane, enemy.state);
		enemy.gameObject.SendMessage("OnTriggerEnter", bullet);
		Assert.Equal(HelicopterAI.HelicopterAIState.attactPlane, enemy.state);
		Until(() => enemy.state != HelicopterAI.HelicopterAIState.attactPlane, 1);
		Assert.Contains(enemy.target.GetComponent<GameMissonTarget>(), Mission.houses);
		enemy.state = HelicopterAI.HelicopterAIState.attactTarget;
		Do("wait 0.1");
		Assert.True(enemy.weapon.isShot);
		enemy.gameObject.SendMessage("OnTriggerEnter", bullet);
		Do("wait 0.3");
		Assert.Equal(HelicopterAI.HelicopterAIState.attactPlane, enemy.state);
		Assert.Same(Plane.transform, enemy.target);
		Until(() => enemy.state != HelicopterAI.HelicopterAIState.attactPlane, 1);
		Assert.Contains(enemy.target.GetComponent<GameMissonTarget>(), Mission.houses);
		// A new GameObject is on layer 0, and a hit from it kills the enemy outright and disables
		// its collider.
		enemy.gameObject.SendMessage("OnTriggerEnter", new GameObject("rock").AddComponent<BoxCollider>());
		Assert.Equal(HelicopterAI.HelicopterAIState.dead, enemy.state);
		Assert.False(enemy.collider.enabled);
		Assert.True(enemy.GetComponent<GameMissonTarget>().isOver);
	}

	[Fact]
	public void TheWeaponFiresOnlyAtATargetAheadWithin50UnitsOrStraightWithoutOne() {
		OpenLevel(1);
		var gun = Plane.gun;
		var t = Plane.transform;
		// Fires a short burst at a fresh target placed at the given point, or with no target, and
		// returns how many Bullet objects appeared.
		int Volley(Vector3? at) {
			gun.target = at.HasValue ? new GameObject("target").transform : null;
			if (at.HasValue) gun.target.position = at.Value;
			int before = Object.FindObjectsOfType<Bullet>().Length;
			Do("press shot", "wait 0.05", "release shot");
			return Object.FindObjectsOfType<Bullet>().Length - before;
		}
		// Behind gives 0; 100 ahead and 60 to the side is outside the 50-unit reach, 40 to the
		// side inside it, and each burst that fires makes 2 bullets.
		Assert.Equal(0, Volley(t.position - t.forward * 100));
		Assert.Equal(0, Volley(t.position + t.forward * 100 + t.right * 60));
		Assert.Equal(2, Volley(t.position + t.forward * 100 + t.right * 40));
		Assert.Equal(2, Volley(null));
	}
}
