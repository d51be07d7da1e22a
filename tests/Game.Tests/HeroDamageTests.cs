/*
 * Gives the hero's tests a shared base and checks how he takes damage and dies. Spawned records
 * each prefab clone as it wakes. HeroTest builds the hero with his thrown-gear prefab kept
 * inactive, so every thrown copy shows up in Spawned.All. The damage tests set the animator
 * "state" and health, hit the hero with tagged objects through collisions, triggers or particle
 * messages, and then check health, the dead and hitted flags, the death panel, bone effects,
 * sounds and the gear thrown on death. Because Spawned.All is static, the HeroTest constructor
 * clears it before each test.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>Marks the clones of a prefab: each copy that wakes is listed.</summary>
sealed class Spawned : MonoBehaviour
{
	/// <summary>
	/// Static, so the list outlives a single test; the HeroTest constructor empties it.
	/// </summary>
	public static readonly List<GameObject> All = new List<GameObject>();

	/// <summary>
	/// An inactive object's Awake does not run, so the inactive prefab never lists itself and only
	/// the copies that wake are added.
	/// </summary>
	void Awake() { All.Add(gameObject); }
}

/// <summary>
/// Base of the hero's tests: the sound hub and the hero on ground, his thrown-gear prefab waiting inactive with a body,
/// the sprite it carries and the Spawned marker; one frame run.
/// </summary>
public abstract class HeroTest : SceneTest
{
	protected readonly GGMovement gg;

	protected HeroTest()
	{
		Spawned.All.Clear();
		BuildAud();
		gg = BuildHero();
		// The prefab is set inactive before Spawned is added, which keeps it out of Spawned.All.
		gg.gearthrow.SetActive(false);
		Add<Rigidbody2D>(gg.gearthrow);
		Add<Spawned>(gg.gearthrow);
		gg.sprGearThrow = Add<SpriteRenderer>(gg.gearthrow);
		EngineHost.Frame();
	}

	protected Rigidbody2D rb => gg.rigidbody2D;

	/// <summary>
	/// The tests choose the hero's gear by writing this animator float directly.
	/// </summary>
	protected float State { get => gg.anim.GetFloat("state"); set => gg.anim.SetFloat("state", value); }

	/// <summary>An object with the tag and a collider at (x, 0).</summary>
	protected static GameObject Tagged(string tag, float x = 1)
	{
		GameObject go = Obj(tag, x, 0);
		go.tag = tag;
		Add<BoxCollider2D>(go);
		return go;
	}
}

/// <summary>J15: hurt hits, instant deaths, death_floor and the fast fall (GGMovement).</summary>
public class HeroDamageTests : HeroTest
{
	/// <summary>
	/// Sets gear state and health in one call before a hit.
	/// </summary>
	void Hero(float state, int health)
	{
		State = state;
		gg.health = health;
	}

	/// <summary>
	/// Counts hero clips by name prefix, so "death" also counts a clip whose name starts with
	/// "deathfall".
	/// </summary>
	int Sounds(string prefix) => Clips(Aud.s_gg).Count(c => EngineHost.Name(c).StartsWith(prefix));

	[Fact]
	public void EnemyHurtsThenKillsAndDeadHeroIgnoresContacts()
	{
		Hero(4, 2);
		GameObject enemy = Tagged("enemy");
		// At health 2 an enemy contact costs one health, knocks the hero back at -10 in x and
		// resets state to 0, and no gear is thrown.
		EngineHost.Collide(gg.gameObject, enemy);
		Assert.Equal(1, gg.health);
		Assert.True(gg.hitted && gg.anim.GetBool("damage"));
		Assert.Equal(-10f, rb.velocity.x);
		Assert.Equal(1, Sounds("damage"));
		Assert.Equal(0f, State);
		Assert.False(gg.dead);
		Assert.Empty(Spawned.All);

		// State goes back to 4, so the second hit at health 1 kills the hero and throws a clone
		// carrying the state-4 sprite.
		State = 4;
		EngineHost.Collide(gg.gameObject, enemy);
		Assert.True(gg.dead && gg.anim.GetBool("dead"));
		Assert.True(gg.paneldeath.activeInHierarchy);
		Assert.False(gg.punchCol.activeInHierarchy || gg.torchCol.activeInHierarchy || gg.clubCol.activeInHierarchy);
		Assert.Equal(1, Sounds("death"));
		Assert.Equal(gg._4spear, Assert.Single(Spawned.All).GetComponent<SpriteRenderer>().sprite);
		Assert.True(Spawned.All[0].activeInHierarchy);

		int sounds = Clips(Aud.s_gg).Count;
		// Once the hero is dead, enemy, rock, laser and rain contacts change nothing: no health
		// lost, no sound, no second throw, and he stays active.
		EngineHost.Collide(gg.gameObject, enemy);
		EngineHost.Collide(gg.gameObject, Tagged("rock"));
		EngineHost.Collide(gg.gameObject, Tagged("laser"));
		EngineHost.Send(gg.gameObject, "OnParticleCollision", Tagged("rain"));
		Assert.Equal(0, gg.health);
		Assert.Equal(sounds, Clips(Aud.s_gg).Count);
		Assert.True(gg.gameObject.activeInHierarchy);
		Assert.Single(Spawned.All);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HurtHeroIsHeldUntilTheDamageAnimationEnds()
	{
		Hero(0, 2);
		MovementControl mc = New<MovementControl>("Sprite", gg.gameObject);
		mc.ggmove = gg;
		EngineHost.Collide(gg.gameObject, Tagged("enemy"));
		// Run and jump input given while the hero is hurt leaves only the knockback. Run resumes
		// at 10 only after the damage animation sends SetHittedAndDSamagedFalse.
		gg.SetMovePozitive();
		gg.Jumping();
		EngineHost.Frame();
		Assert.Equal(new Vector2(-10, 0), rb.velocity);
		Assert.DoesNotContain(Aud._jump, Clips(Aud.s_gg));
		EngineHost.Send(mc.gameObject, "SetHittedAndDSamagedFalse");
		Assert.False(gg.hitted || gg.anim.GetBool("damage"));
		EngineHost.Frame();
		Assert.Equal(10f, rb.velocity.x);
	}

	[Fact]
	public void RockAtHealthTwoLeavesTheHeroAliveAtOne()
	{
		Hero(1, 2);
		EngineHost.Collide(gg.gameObject, Tagged("rock"));
		Assert.Equal(1, gg.health);
		Assert.False(gg.dead);
		Assert.True(gg.gameObject.activeInHierarchy);
		Assert.Equal(1, Sounds("damage"));

		// A rock trigger at health 2 also costs one health without killing, unlike at health 1 in
		// the next test.
		gg.health = 2;
		EngineHost.Trigger(gg.gameObject, Tagged("rock"));
		Assert.Equal(1, gg.health);
		Assert.False(gg.dead || gg.bonesPS.isPlaying);
		Assert.True(gg.gameObject.activeInHierarchy);
	}

	[Fact]
	public void RockAtHealthOneKillsOutright()
	{
		Hero(0, 1);
		EngineHost.Trigger(gg.gameObject, Tagged("rock"));
		Assert.True(gg.dead && gg.paneldeath.activeInHierarchy && gg.bonesPS.isPlaying);
		Assert.False(gg.gameObject.activeInHierarchy);
		// This death leaves health at 1; the kill shows only through dead, the panel, the bones
		// and the hidden hero.
		Assert.Equal(1, gg.health);
	}

	[Fact]
	public void DeathTagHidesTheHeroWithBones()
	{
		Hero(6, 2);
		EngineHost.Collide(gg.gameObject, Tagged("deathright", 3));
		Assert.True(gg.dead && gg.paneldeath.activeInHierarchy);
		Assert.False(gg.gameObject.activeInHierarchy);
		Assert.True(gg.bonesPSRight.isPlaying);
		// The bones effect is moved to the hero's position before it plays.
		Assert.Equal(gg.transform.position, gg.bonesPSRight.transform.position);
		Assert.Equal(new[] { Aud._otrivRock }, Clips(Aud.s_other));
		Assert.Equal(1, Sounds("death"));
		Assert.Equal(gg._6tom, Assert.Single(Spawned.All).GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void LaserKillsAtFullHealth()
	{
		Hero(0, 2);
		EngineHost.Collide(gg.gameObject, Tagged("laser"));
		Assert.True(gg.dead && gg.bonesFirePS.isPlaying);
		Assert.False(gg.gameObject.activeInHierarchy);
		Assert.Empty(Spawned.All);
	}

	[Fact]
	public void DeathFloorDropsTheHeroAndStopsTheCamera()
	{
		Hero(8, 2);
		EngineHost.Trigger(gg.gameObject, Tagged("death_floor"));
		Assert.True(gg.dead && gg.anim.GetBool("dead") && gg.paneldeath.activeInHierarchy);
		Assert.Equal("DeathFall", EngineHost.State(gg.anim));
		Assert.True(gg.cameraScript.deadfall);
		Assert.Equal(0, gg.health);
		Assert.Equal(0f, State);
		// The first hero clip is left out, so only the deathfall sound may follow it.
		Assert.Equal(new[] { Aud._deathfall }, Clips(Aud.s_gg).Skip(1));
		Assert.Equal(gg._8Torch, Assert.Single(Spawned.All).GetComponent<SpriteRenderer>().sprite);
		Assert.True(gg.gameObject.activeInHierarchy);
	}

	[Fact]
	public void FastFallKillsOnLanding()
	{
		Hero(0, 2);
		// A downward speed of 60 is a fatal fall. Health drops to 0 and the camera's deadfall is
		// set on the first frame, dead and the panel follow on the next, and the deathfall sound
		// plays only once.
		rb.velocity = new Vector2(0, -60);
		EngineHost.Frame();
		Assert.Equal(0, gg.health);
		Assert.True(gg.cameraScript.deadfall);
		Assert.Equal(1, Sounds("deathfall"));
		EngineHost.Frame();
		Assert.True(gg.dead && gg.paneldeath.activeInHierarchy);
		Assert.Equal(1, Sounds("deathfall"));
	}

	[Fact]
	public void RainHurtsForOneHealth()
	{
		Hero(2, 2);
		// Rain hits arrive as an OnParticleCollision message rather than a collider contact.
		EngineHost.Send(gg.gameObject, "OnParticleCollision", Tagged("rain"));
		Assert.Equal(1, gg.health);
		Assert.True(gg.hitted);
		Assert.False(gg.dead);
	}
}
