/*
 * Plays the sniper levels through the shared test host. Each test sets stored prefs, loads a
 * level, then drives it with touches, axes, keys and direct calls before reading scene objects, UI
 * text and private fields. Turns are read back as angles by the two helpers below. Aimed shots go
 * through the scope first, so most shooting tests enter the scope, wait for the aim to settle and
 * only then fire. Many waits sit just past a delay the game keeps, such as the reload, so the
 * assertion that follows sees the state after it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class GameplayTests : GameTest
{
	/// <summary>
	/// Heading of the object's forward vector about the vertical axis: Atan2(x, z) is 0 along +z
	/// and positive toward +x, so a forward of (0.2, 0, 0.98) reads about 11.5 degrees.
	/// </summary>
	static float Yaw(string name) { Vector3 f = Obj(name).transform.forward; return (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg; }
	/// <summary>
	/// Elevation of the forward vector in degrees; for a unit vector its y is the sine of that
	/// angle, so y = 0.1045 reads about 6 degrees.
	/// </summary>
	static float Pitch(string name) { return (float)Math.Asin(Obj(name).transform.forward.y) * Mathf.Rad2Deg; }

	// The first fire enters the scope; the second, once the aim has settled, shoots.
	static void ScopeAndShoot() { Do("call Player OnShot", "wait 2", "call Player OnShot", "wait 0.1"); }

	[Fact]
	public void ALevelStartsFromItsPrefsAndItsData()
	{
		// Weapon index 1 is the Marksman Rifle, the 20 bought rounds join the level's reserve, and
		// the stored sensitivity must reach both the slider and the input manager.
		PlayerPrefs.SetInt("Selected Item WEAPONS", 1);
		PlayerPrefs.SetInt("BULLETS", 20);
		PlayerPrefs.SetFloat("Gameplay Senstivity", 0.3f);
		Level(2);
		Assert.Equal(new Vector3(0f, 1f, -2f), Obj("Player").transform.position);
		Assert.True(Shown("Marksman Rifle") && !Shown("Hunter Rifle"));
		// A magazine of 5 over a reserve of 30, which is the level's own 10 rounds plus the 20
		// bought; a level started without bought bullets shows 5/10.
		Assert.Equal("5/30", Text("Ammo"));
		Assert.Equal(0.3f, Get<UISlider>("SensitivitySlider").value);
		Assert.Equal(0.3f, (float)Private(Get<FPSInputManager>("Player"), "_touchSenstivity"));
		Assert.Equal("Desert Theme", Get<AudioSource>("Music").clip.name);
		Assert.True(Get<AudioSource>("Music").isPlaying && Get<AudioSource>("Ambience").isPlaying);
		Assert.Equal("Morning Ambience", Get<AudioSource>("Ambience").clip.name);
		Do("wait 121");
		Assert.True(Get<AudioSource>("Music").isPlaying && Get<AudioSource>("Ambience").isPlaying);
		TOD_Sky sky = Get<TOD_Sky>("Sky");
		// The sky's hour, longitude, latitude and UTC offset come from level 2's data.
		Assert.Equal(new[] { 7f, 12f, 32f, 1f }, new[] { sky.Cycle.Hour, sky.World.Longitude, sky.World.Latitude, sky.World.UTC });
		Assert.Equal(500f, Get<Camera>("Main Camera").layerCullDistances[0]);
		Assert.True(Get<Camera>("Scope Camera").layerCullSpherical);
		Assert.False(Shown("Far Village"));
		// Health and kit counts are shown as three zero-padded digits, and with no armor equipped
		// the armor panel stays hidden.
		Assert.Equal(new[] { "100", "005" }, new[] { Text("Health"), Text("Medic Kits") });
		Assert.False(Shown("Armor Panel"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartLeaveOrGoOn()
	{
		Level();
		Do("call GameManager OnPause");
		// Pausing freezes time, hides the main camera and turns on its distortion filter; resuming
		// restores a time scale of 1 and the FPS UI.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Pause"));
		Assert.False(Shown("Main Camera"));
		Assert.True(Get<CameraFilterPack_TV_Distorted>("Main Camera").enabled);
		Do("call GameManager OnResume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("Dialogs"));
		Assert.True(Shown("Main Camera") && Get<FPSUI>("Main Camera").enabled);
		// The same call toggles the dialog: the first call shows it and the second hides it again.
		Do("call GameManager OnShowSenstivityDialog SensitivityDialog");
		Assert.True(Shown("SensitivityDialog"));
		// A slider change is written straight to the stored pref and to the input manager's
		// private field.
		Do("slide SensitivitySlider 0.5");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Gameplay Senstivity"));
		Assert.Equal(0.5f, (float)Private(Get<FPSInputManager>("Player"), "_touchSenstivity"));
		Do("call GameManager OnShowSenstivityDialog SensitivityDialog");
		Assert.False(Shown("SensitivityDialog"));
		GameObject manager = Obj("GameManager");
		// The short waits let the scene load run on a later frame; a different GameManager object
		// shows the scene was built anew.
		Do("call GameManager OnRestart", "wait 0.05");
		Assert.Equal(2, Host.Scene);
		Assert.NotSame(manager, Obj("GameManager"));
		// Next raises the stored level from 1 to 2 and spawns the player at level 2's start, the
		// position checked in the first test.
		Do("call GameManager OnNext", "wait 0.05");
		Assert.Equal(2, PlayerPrefs.GetInt("Current Level"));
		Assert.Equal(new Vector3(0f, 1f, -2f), Obj("Player").transform.position);
		Do("call GameManager OnMainMenu", "wait 0.05");
		Assert.Equal(1, Host.Scene);
	}

	[Fact]
	public void ADragInTheCentralStripTurnsBodyAndCameraWithinTheLevelsClampAndSlowerWhileAiming()
	{
		Level();
		// At 0.6 degrees a pixel (0.15 × 4) this drags 20 pixels across and 10 up; yaw turns the
		// body and pitch only the camera.
		Look(12f, 6f);
		Assert.Equal(12f, Yaw("Player"), 1);
		Assert.Equal(6f, Pitch("Main Camera"), 1);
		// Another 100 degrees would reach 112, but the level's clamp holds the heading at 42.
		Look(100f);
		Assert.Equal(42f, Yaw("Player"), 1);
		// A drag starting at x = 100 lies outside the central strip and turns nothing.
		Do("touch Began 100 360", "touch Moved 100 360 -50 0", "touch Ended 100 360", "wait 0.3");
		Assert.Equal(42f, Yaw("Player"), 1);
		// Scoped, turning is halved: the unscoped drag of about 13.3 pixels, meant as −8 degrees,
		// moves only −4, from 42 to 38.
		Do("call Player OnShot", "wait 0.2");
		Look(-8f);
		Assert.Equal(38f, Yaw("Player"), 1);
	}

	[Fact]
	public void FireEntersTheScopeWhoseSliderZoomsAndZeroLeavesIt()
	{
		Level();
		Do("call Player OnShot", "wait 0.2");
		// Entering the scope sets the slider to 0.2; the asserted pairs fit a field of view of 6 −
		// 5 × value (0.2 → 5, 0.6 → 3, 1 → 1) and a zoom label of 10 × value.
		Assert.Equal(0.2f, Get<UISlider>("ScopeSlider").value);
		Assert.True(Shown("Scope Camera") && Shown("Scope Overlay"));
		Assert.Equal(5f, Get<Camera>("Scope Camera").fieldOfView);
		Assert.Equal("2X", Text("Zoom"));
		Assert.Equal("5/10", Text("Ammo"));
		// Breathing plays on the Looping source for as long as the scope stays up and stops when
		// it is left.
		AudioSource breathing = Get<AudioSource>("Looping");
		Assert.True(breathing.isPlaying && breathing.clip.name == "Breathing");
		Do("wait 4.5");
		Assert.True(breathing.isPlaying);
		Do("slide ScopeSlider 0.6");
		Assert.Equal(3f, Get<Camera>("Scope Camera").fieldOfView);
		Do("slide ScopeSlider 1");
		Assert.Equal(1f, Get<Camera>("Scope Camera").fieldOfView);
		Assert.Equal("10X", Text("Zoom"));
		// A slider at 0 leaves the scope altogether, hiding both the scope camera and its overlay.
		Do("slide ScopeSlider 0", "wait 0.2");
		Assert.False(Shown("Scope Camera") || Shown("Scope Overlay") || breathing.isPlaying);
		Assert.Equal("0X", Text("Zoom"));
	}

	[Fact]
	public void AShotSpendsARoundAHeadShotKillsOtherHitsLeaveAnImpactAndEnemiesAreAlerted()
	{
		Level();
		// The starting aim holds Enemy 1.1's head, so one round kills it and spawns blood.
		ScopeAndShoot();
		Assert.Equal("4/10", Text("Ammo"));
		// The recoil eases back rather than snapping straight.
		Do("wait 0.1");
		Assert.True(Vector3.Angle(Obj("Recoil Root").transform.forward, Obj("Recoil").transform.forward) > 0.05f);
		Assert.False(Shown("Enemy 1.1"));
		Assert.True(Shown("Enemy 1.2"));
		Assert.NotNull(Obj("Blood Effect(Clone)"));
		// A scoped 10-degree turn points at the wall, and the impact decal is parented to the wall
		// it hit.
		Look(10f, 0f, true);
		Do("wait 1", "call Player OnShot", "wait 0.1");
		Assert.Equal("Wall", Obj("Bullet Impact(Clone)").transform.parent.name);
		Assert.True(Shown("Enemy 1.2"));
		// The shot alerts Enemy 1.2, which fires back within two seconds; each hit costs 5 health.
		Do("wait 2");
		Assert.Equal("095", Text("Health"));
	}

	[Fact]
	public void ABodyShotTakesItsDamageAndKillsOnlyWhenHealthRunsOut()
	{
		Level();
		GameObject enemy = Obj("Enemy 1.1");
		// Damage adds up across body shots: 60 leaves the enemy standing, and a further 40 makes
		// 100 and kills it.
		enemy.SendMessage("MessageReceiver", new ShotDemage { _shotHitPart = RAG_DOLL_BODY_PARTS.BODY, _bulletDemage = 60f });
		Assert.True(enemy.activeSelf);
		enemy.SendMessage("MessageReceiver", new ShotDemage { _shotHitPart = RAG_DOLL_BODY_PARTS.BODY, _bulletDemage = 40f });
		Assert.False(enemy.activeSelf);
		// Win stays hidden because Enemy 1.2 is still alive.
		Assert.False(Shown("Win"));
	}

	[Fact]
	public void ReloadRefillsFromTheReserveAndFiringOnAnEmptyMagazineReloadsOutOfTheScope()
	{
		Level();
		Look(10f);
		// The first fire only enters the scope; five shots 1.1 seconds apart then empty the
		// magazine while the reserve stays at 10.
		Do("call Player OnShot", "wait 1.5");
		for (int i = 0; i < 5; i++)
			Do("call Player OnShot", "wait 1.1");
		Assert.Equal("0/10", Text("Ammo"));
		// Firing on an empty magazine drops the scope and resets its slider, and the reload about
		// two seconds later takes 5 rounds from the reserve.
		Do("call Player OnShot", "wait 0.1");
		Assert.False(Shown("Scope Camera"));
		Assert.Equal(0f, Get<UISlider>("ScopeSlider").value);
		Do("wait 2.1");
		Assert.Equal("5/5", Text("Ammo"));
		// One round fired leaves 4/5; a manual reload refills the magazine to 5 by taking only the
		// 1 round spent, leaving 4 in reserve.
		Do("call Player OnShot", "wait 1.5", "call Player OnShot", "wait 1.1", "call Player OnReload", "wait 2.1");
		Assert.Equal("5/4", Text("Ammo"));
		for (int i = 0; i < 4; i++)
			Do("call Player OnShot", "wait 1.1");
		Do("call Player OnReload", "wait 2.1");
		Assert.Equal("5/0", Text("Ammo"));
		// With the reserve at 0 the reload has nothing to draw on, so the magazine stays at 4.
		Do("call Player OnShot", "wait 1.1", "call Player OnReload", "wait 2.1");
		Assert.Equal("4/0", Text("Ammo"));
	}

	[Fact]
	public void BoughtBulletsAreSpentOnlyAfterTheLevelsOwnRounds()
	{
		PlayerPrefs.SetInt("BULLETS", 20);
		Level();
		Look(10f);
		Do("call Player OnShot", "wait 1.5");
		// Shots 1–5, 6–10 and 11–15 each empty the magazine; after every fifth, an extra fire
		// reloads out of the scope and the next one enters it again.
		for (int shot = 1; shot <= 16; shot++)
		{
			Do("call Player OnShot", "wait 1.1");
			if (shot % 5 == 0)
				Do("call Player OnShot", "wait 2.1", "call Player OnShot", "wait 1");
		}
		// Sixteen rounds are fired. The level's own 15 (5 loaded plus 10 in reserve) go first, so
		// only the sixteenth takes a bought bullet and 20 drops to 19.
		Assert.Equal(19, IOStream.getAvailableBullets());
	}

	[Fact]
	public void AHitOnTheLastEnemySendsTheActionBulletInSlowMotionAndThenPlayResumes()
	{
		Level();
		ScopeAndShoot();
		// With Enemy 1.1 down, a scoped tilt of −2 degrees aims at Enemy 1.2, the last one alive.
		Look(0f, -2f, true);
		Do("wait 1", "call Player OnShot", "wait 0.05");
		Assert.True(Shown("ActionBullet"));
		// The action bullet flies with time stopped, through its own camera and mixer snapshot;
		// the enemy only disappears when the bullet arrives.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Action Camera") && !Shown("Main Camera"));
		Assert.Equal("Action Camera", AudioMixerSnapshot.current.name);
		Assert.True(Shown("Enemy 1.2"));
		Do("wait 3");
		Assert.False(Shown("Enemy 1.2") || Shown("ActionBullet"));
		// After impact the game runs at 0.3 speed with Win shown, then returns to full speed and
		// the main camera.
		Assert.Equal(0.3f, Time.timeScale);
		Assert.True(Shown("Win"));
		Do("wait 7");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("Main Camera") && !Shown("Action Camera"));
	}

	[Fact]
	public void AlertedEnemiesFireBackAndArmorTakesTheHitsBeforeHealth()
	{
		// Equipping armor index 0 shows 100 armor, which absorbs enemy hits before health does.
		IOStream.selectedItem(StoreContentType.ARMOR, 0);
		Level();
		ScopeAndShoot();
		// Return fire lands between 1.8 and 2.3 seconds after the shot and takes 5 from the armor.
		Do("wait 1.8");
		Assert.Equal("100", Text("Armor"));
		Do("wait 0.5");
		Assert.Equal(new[] { "100", "095" }, new[] { Text("Health"), Text("Armor") });
		// Nineteen more hits at 5 each take the armor from 95 to 0, so only the twentieth reaches
		// health.
		for (int i = 0; i < 19; i++)
			PlayerHealth._localPlayerHealth.DecreaseHealth();
		Assert.Equal(new[] { "100", "000" }, new[] { Text("Health"), Text("Armor") });
		PlayerHealth._localPlayerHealth.DecreaseHealth();
		Assert.Equal("095", Text("Health"));
	}

	[Fact]
	public void HitsShowBloodAMedicKitRestoresHealthAndDeathStopsTheSoundsAndLoses()
	{
		Level();
		PlayerHealth health = PlayerHealth._localPlayerHealth;
		health.DecreaseHealth();
		health.DecreaseHealth();
		Assert.Equal("090", Text("Health"));
		// Two hits leave the blood overlay more than half opaque.
		Assert.True(Get<UISprite>("Blood").color.a > 0.5f);
		// A kit restores full health, and the stored count drops from 5 to 4.
		Do("call Player useHealthRestoreInjection");
		Assert.Equal(new[] { "100", "004" }, new[] { Text("Health"), Text("Medic Kits") });
		Assert.Equal(4, IOStream.getAvailableMedicKits());
		// Entering the scope first lets the test check that death stops the breathing loop.
		Do("call Player OnShot", "wait 0.2");
		// Twenty hits of 5 take health from 100 to 0, which loses the level and hides both
		// enemies.
		for (int i = 0; i < 20; i++)
			health.DecreaseHealth();
		Assert.Equal("000", Text("Health"));
		Assert.True(Shown("Lose"));
		Assert.False(Shown("Enemy 1.1") || Shown("Enemy 1.2"));
		Assert.False(Get<AudioSource>("Looping").isPlaying);
	}

	[Fact]
	public void WithoutMedicKitsNothingIsRestored()
	{
		PlayerPrefs.SetInt("HEALTH_KIT", 0);
		Level();
		// With no kits the injection changes neither health nor the count, which stays at 0.
		PlayerHealth._localPlayerHealth.DecreaseHealth();
		Do("call Player useHealthRestoreInjection");
		Assert.Equal("095", Text("Health"));
		Assert.Equal(0, IOStream.getAvailableMedicKits());
	}

	/// <summary>
	/// Rows: winning level 1 with only level 1 unlocked unlocks 2; level 10 is the last, so nothing
	/// new unlocks and Next is hidden; winning level 2 when 5 is already unlocked keeps 5 rather
	/// than lowering it.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2, true)]
	[InlineData(10, 10, 10, false)]
	[InlineData(2, 5, 5, true)]
	public void TheLastEnemysDeathWinsUnlocksTheNextLevelAndPays(int level, int before, int unlocked, bool next)
	{
		PlayerPrefs.SetInt("Unlocked Level", before);
		Level(level);
		// Enemy names carry the level number, for example Enemy 2.1 and Enemy 2.2, and Win waits
		// until both are dead.
		foreach (string enemy in new[] { "Enemy " + level + ".1", "Enemy " + level + ".2" })
		{
			Assert.False(Shown("Win"));
			Obj(enemy).SendMessage("MessageReceiver", new ShotDemage { _shotHitPart = RAG_DOLL_BODY_PARTS.HEAD });
		}
		Assert.True(Shown("Win"));
		Assert.Equal(unlocked, PlayerPrefs.GetInt("Unlocked Level"));
		// The win pays 500 on top of the starting 10000 coins.
		Assert.Equal(10500, IOStream.getAvailableGoldCoins());
		Assert.Equal("10500", Text("Total Coins"));
		Assert.Equal(next, Shown("Next"));
	}

	[Fact]
	public void OnlyTheFirstDecisionCounts()
	{
		Level();
		// LOSE followed by WIN keeps the loss: the second decision neither shows Win nor pays the
		// 500 coins.
		Do("call GameManager OnGameDecision LOSE", "call GameManager OnGameDecision WIN");
		Assert.True(Shown("Lose"));
		Assert.False(Shown("Win"));
		Assert.Equal(10000, IOStream.getAvailableGoldCoins());
	}

	[Fact]
	public void ShootingTheHostageDropsItsRagdollAndLosesTheLevel()
	{
		Level();
		// A 19-degree turn to the left brings the hostage into the aim.
		Look(-19f);
		ScopeAndShoot();
		Assert.False(Shown("Hostage"));
		Assert.True(Shown("Ragdoll"));
		// The ragdoll is detached to the scene root and thrown at more than 10 units a second with
		// its sound playing.
		Assert.Null(Obj("Ragdoll").transform.parent);
		Assert.True(Get<Rigidbody>("Ragdoll").velocity.magnitude > 10f);
		Assert.True(Get<AudioSource>("Ragdoll").isPlaying);
		Assert.True(Shown("Lose"));
		// The loss hides the enemies here, as it does after the player's death.
		Assert.False(Shown("Enemy 1.1"));
	}

	[Fact]
	public void TheCrosshairIsDrawnAtTheCentreUnlessScopedSpreadsAndTakesItsTargetsColour()
	{
		Level();
		// The default weapon makes a single draw, centred at (640, 360), and it is red while the
		// starting aim is on Enemy 1.1.
		var draw = Assert.Single(Host.Draws);
		Assert.Equal("Circle Crosshair", draw.texture.name);
		Assert.Equal(640f, draw.rect.x + draw.rect.width / 2f, 1);
		Assert.Equal(360f, draw.rect.y + draw.rect.height / 2f, 1);
		Assert.Equal(Color.red, draw.color);
		// Left alone for 3 seconds, the crosshair widens.
		Do("wait 3");
		Assert.True(Host.Draws[0].rect.width > draw.rect.width);
		// The colour follows the target under the centre: black at 20.6 degrees, then white once a
		// further 10 degrees turns the aim to 30.6.
		Look(20.6f);
		Assert.Equal(Color.black, Host.Draws[0].color);
		Look(10f);
		Assert.Equal(Color.white, Host.Draws[0].color);
		// Nothing is drawn while scoped.
		Do("call Player OnShot", "wait 0.2");
		Assert.Empty(Host.Draws);
	}

	/// <summary>
	/// Weapon 1 draws its cross in four pieces and weapon 2 draws a single point; either way the
	/// bounding box of all draws is centred at (640, 360).
	/// </summary>
	[Theory]
	[InlineData(1, "Cross Crosshair", 4)]
	[InlineData(2, "Point Crosshair", 1)]
	public void EachWeaponDrawsItsOwnCrosshair(int weapon, string texture, int draws)
	{
		PlayerPrefs.SetInt("Selected Item WEAPONS", weapon);
		Level();
		Assert.Equal(draws, Host.Draws.Count);
		Assert.All(Host.Draws, d => Assert.Equal(texture, d.texture.name));
		Assert.Equal(640f, (Host.Draws.Min(d => d.rect.x) + Host.Draws.Max(d => d.rect.x + d.rect.width)) / 2f, 1);
		Assert.Equal(360f, (Host.Draws.Min(d => d.rect.y) + Host.Draws.Max(d => d.rect.y + d.rect.height)) / 2f, 1);
	}

	[Fact]
	public void TheBodyWalksRunsCrouchesAndJumpsAndStepsSoundForTheGroundUnderfoot()
	{
		Level();
		FPS_Control body = Get<FPS_Control>("Player");
		// A 0.6 forward axis walks the body toward +z and starts footsteps at volume 0.6.
		Do("axis Vertical 0.6", "wait 0.5");
		Assert.Equal(MoveStates.Walking, body._moveState);
		Assert.True(Obj("Player").transform.position.z > 0f);
		AudioSource steps = Get<AudioSource>("Footsteps");
		Assert.True(steps.isPlaying);
		Assert.Equal(0.6f, steps.volume, 3);
		// OnRun toggles running, and at full axis the speed passes 9.
		Do("call Player OnRun", "axis Vertical 1", "wait 0.5");
		Assert.Equal(MoveStates.Running, body._moveState);
		Assert.True(body.localrigidbody.velocity.magnitude > 9f);
		// OnRun again ends the run and C crouches, shrinking the capsule to a height of 1.2.
		Do("call Player OnRun", "key C");
		Assert.True(body.isCrouched);
		Do("wait 0.5");
		Assert.Equal(MoveStates.Crouched, body._moveState);
		Assert.Equal(1.2f, body.localcapsuleCollider.height);
		// One toggle a press, on frames with a physics step or none.
		for (int i = 0; i < 6; i++)
			Do("key C");
		Assert.True(body.isCrouched);
		// C stands up, the body stops, and Space jumps: above 2 after 0.2 seconds and back at a
		// height of 1 after landing.
		Do("key C", "axis Vertical 0", "wait 0.5", "key Space", "wait 0.2");
		Assert.True(body.isJumping);
		Assert.True(Obj("Player").transform.position.y > 2f);
		Do("wait 2");
		Assert.False(body.isJumping);
		Assert.Equal(1f, Obj("Player").transform.position.y, 3);
		// A step off the barrel's top falls freely and lands on the gravel.
		Obj("Player").transform.position = new Vector3(6f, 3f, 15f);
		Do("axis Vertical 0.5", "wait 1.5");
		Assert.Equal(1f, Obj("Player").transform.position.y, 3);
		// The volume is still 0.6 with the axis at 0.5, so it matches the gravel underfoot rather
		// than the axis value.
		Assert.Equal(0.6f, steps.volume, 3);
	}

	[Fact]
	public void RunningDrainsStaminaAndCrouchingOverridesTheRun()
	{
		Level();
		FPS_Control body = Get<FPS_Control>("Player");
		Do("call Player OnRun", "axis Vertical 1", "wait 0.5");
		// Speed half a second into the run, before stamina drains.
		float fresh = body.localrigidbody.velocity.magnitude;
		Do("wait 4");
		// Four seconds later stamina has slowed the run by at least 0.5, but not below 5.1.
		Assert.InRange(body.localrigidbody.velocity.magnitude, 5.1f, fresh - 0.5f);
		// Crouching mid-run overrides the run and drops the speed to 2.
		Do("key C", "wait 0.2");
		Assert.Equal(2f, body.localrigidbody.velocity.magnitude, 2);
	}

	[Fact]
	public void SwitchingStepsTheSelectionOnlyWhenTheWeaponIsReadyAndWrapsAround()
	{
		// Starting from index 4, one switch wraps round to 0.
		PlayerPrefs.SetInt("Selected Item WEAPONS", 4);
		Level();
		FPSWeaponManager manager = Get<FPSWeaponManager>("WeaponManager");
		Do("call WeaponManager OnSwitchWeapon");
		Assert.Equal(0, (int)Private(manager, "_currentSelectedWeapon"));
		// Right after a switch the manager is not ready, so the next switch is ignored and the
		// selection stays at 0.
		Assert.False(manager._ready);
		Do("call WeaponManager OnSwitchWeapon");
		Assert.Equal(0, (int)Private(manager, "_currentSelectedWeapon"));
	}
}
