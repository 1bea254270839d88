using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using static Make;

/// <summary>
/// Builds the Gameplay scene (2): ten levels on one map, each with its spawn, its two enemies in
/// front of the spawn and the hostage aside.
/// </summary>
public static partial class Scenes
{
	public static readonly string[] Weapons = { "Hunter Rifle", "Marksman Rifle", "Desert Sniper", "Heavy Sniper", "Anti-Materiel Rifle" };

	// The menu's and the level's mixer snapshots and interface click clips.
	static AudioMixerSnapshot[] Snapshots()
	{
		return new[] { new AudioMixerSnapshot("Normal"), new AudioMixerSnapshot("Music_Mute"), new AudioMixerSnapshot("Sound_Mute"), new AudioMixerSnapshot("Mute") };
	}

	static AudioClip[] Clicks() { return Clips("Main Click", "Inner Click", "Start Game", "Window Open", "Window Close", "Coin Purchase", "Dollar Purchase", "Swipe"); }

	public static void Gameplay()
	{
		// Gamemanager wakes first: FPSInputManager reads its sensitivity slider on enable.
		Gamemanager manager = Add<Gamemanager>(Obj("GameManager"));
		GameObject audio = Obj("Audio Manager", tag: "Audio Manager");
		Add<AudioManager>(audio, "_snapShotsMain", Snapshots(), "_gameplayAudioSource", Source("Music", audio, true), "_ambienceAudioSource", Source("Ambience", audio, true),
			"_userInterfaceAudioSource", Source("Interface", audio), "_ambienceClips", new[] { Clip("Morning Ambience", 120f), Clip("Noon Ambience", 120f), Clip("Evening Ambience", 120f) },
			"_gameplayClips", new[] { Clip("Desert Theme", 120f), Clip("Mountain Theme", 120f) },
			"_userInterfaceClips", Clicks());
		Add<TOD_Manager>(Obj("TOD Manager", tag: "TOD Manager"), "_localSkyManager", Add<TOD_Sky>(Obj("Sky")));

		// The map.
		Box(Obj("Ground", null, new Vector3(0f, -0.5f, 20f), tag: "Gravel"), new Vector3(200f, 1f, 200f));
		Box(Obj("Wall", null, new Vector3(0f, 5f, 60f), tag: "Concrete"), new Vector3(200f, 10f, 1f));
		Box(Obj("Explosive Barrel", null, new Vector3(6f, 1f, 15f), tag: "Explosives"), new Vector3(1f, 2f, 1f));
		GameObject village = Obj("Far Village", null, new Vector3(0f, 0f, 150f));
		GameObject hostage = Obj("Hostage", null, new Vector3(-5.5f, 1f, 15f), tag: "Hostage");
		Box(hostage, new Vector3(0.6f, 2f, 0.4f));
		GameObject ragdoll = Obj("Ragdoll", hostage, active: false);
		Add<AudioSource>(ragdoll);
		Add<Hostage>(hostage, "_localRagdoll", ragdoll, "_ragDollImpactPoint", Add<Rigidbody>(ragdoll), "_localDeathClips", Clips("Death Cry 1", "Death Cry 2"));

		// The HUD and dialogs.
		GameObject hud = Obj("HUD");
		UILabel ammo = Label("Ammo", hud), zoom = Label("Zoom", hud, "0X");
		UISlider scopeSlider = Add<UISlider>(Obj("ScopeSlider", hud));
		scopeSlider.value = 0f;
		UISprite blood = Add<UISprite>(Icon("Blood", hud, "Blood Splatter").gameObject, "color", new Color(1f, 1f, 1f, 0f));
		GameObject scopeOverlay = Icon("Scope Overlay", hud, "Scope", false).gameObject, scopeRenderer = Icon("Scope Renderer", hud, "Scope Lens", false).gameObject;
		UISprite vignette = Icon("Vignette", hud, "Vignette");
		GameObject sensitivityDialog = Obj("SensitivityDialog", hud, active: false);
		Tween(sensitivityDialog, 0.3f);
		UISlider sensitivity = Add<UISlider>(Obj("SensitivitySlider", sensitivityDialog));
		GameObject dialogs = Obj("Dialogs", hud, active: false);
		GameObject pause = Obj("Pause", dialogs, active: false), win = Obj("Win", dialogs, active: false), lose = Obj("Lose", dialogs, active: false);
		Label("Title", pause, "Paused");
		Label("Title", win, "Mission Complete");
		UILabel coins = Label("Total Coins", win);
		GameObject next = Label("Next", win, "Next").gameObject;
		Label("Title", lose, "Mission Failed");
		GameObject loading = Label("Loading", hud, "Loading...", false).gameObject;

		// The player.
		GameObject player = Obj("Player", null, new Vector3(0f, 1f, -1f), tag: "Player");
		Rigidbody body = Add<Rigidbody>(player);
		Add<CapsuleCollider>(player);
		GameObject cam = Obj("Main Camera", player, new Vector3(0f, 0.8f, 0f));
		Camera mainCamera = Add<Camera>(cam, "fieldOfView", 50f);
		GameObject scope = Obj("Scope Camera", cam, active: false);
		Camera scopeCamera = Add<Camera>(scope, "fieldOfView", 5f);
		FPSUI crossHair = Add<FPSUI>(cam, "_showCrossHair", true, "_pointCrossHairTexture", new Texture2D("Point Crosshair"),
			"_defacultCrossHairTexture", new Texture2D("Cross Crosshair"), "_circleCrossHairTexture", new Texture2D("Circle Crosshair"));
		float[] culling = Enumerable.Repeat(500f, 32).ToArray();
		Add<Camera_Culler>(cam, "_cullingDistance", culling);
		CameraFilterPack_TV_Distorted distortion = Add<CameraFilterPack_TV_Distorted>(cam);
		distortion.enabled = false;
		GameObject weaponCamera = Obj("Weapon Camera", player, new Vector3(0f, 0.8f, 0f));
		Add<Camera>(weaponCamera);
		FPSAudioManager sounds = Add<FPSAudioManager>(player, "_footStepsAudioSource", Source("Footsteps", player), "_breathAudioSource", Source("Breath", player),
			"_weaponNearSource", Source("Weapon Near", player), "_weaponFarSource", Source("Weapon Far", player),
			"_loopingAudioSource", Source("Looping", player, true), "_actionCameraSource", Source("Action Camera Sound", player));
		FPS_States states = Add<FPS_States>(player, "_localRigidBody", body, "_playerCamera", mainCamera);
		FPSInputManager input = Add<FPSInputManager>(player, "_fpsInputMode", InputMode.Mobile, "_touchAreaInPercentage", 0.5f);
		FPSMouseController mouse = Add<FPSMouseController>(player, "_localInputs", input, "_localFPSControl", states, "_weaponCamera", weaponCamera.transform,
			"_clampedRotation", Enumerable.Range(1, 10).Select(l => Set(new PlayerRotationClamper(), "_minValue", -40f - 2 * l, "_maxValue", 40f + 2 * l)).ToArray());
		GameObject rig = Obj("Camera Rig", player, new Vector3(0f, 0.8f, 0f));
		GameObject recoil = Obj("Recoil", rig), recoilRoot = Obj("Recoil Root", recoil), motion = Obj("Camera Motion", recoilRoot);
		GameObject tilt = Obj("Weapon Tilt", motion), weaponBreath = Obj("Weapon Breath", tilt);
		FPSAnimations animations = Add<FPSAnimations>(rig, "_localFPSController", states, "_localInputManager", input, "_localMouseController", mouse,
			"_cameraMoveAnimationsObjectReferece", motion, "_weaponTiltTargetTransform", tilt.transform, "_useBreathingAnimations", true, "_breathSpeed", 1f,
			"_weaponBreathTarget", weaponBreath.transform, "_cameraBreathTarget", Obj("Camera Breath", motion).transform,
			"_virtualCenter", Obj("Virtual Center", weaponBreath).transform, "_gunTiltSmoothing", 5f, "_tiltingAngle", 2f, "_maxTiltAngle", 5f,
			"_playerRoot", recoilRoot.transform, "_playerRecoil", recoil.transform, "_mainCamera", mainCamera, "_cameraExplosionShake", Obj("Explosion Shake", rig).transform);
		FPSFootsteps footsteps = Add<FPSFootsteps>(player);
		FPS_Control control = Add<FPS_Control>(player, "_playerCamera", mainCamera, "_playerAudioManager", sounds, "_playerCameraAnimations", animations,
			"_localInputManager", input, "_localFootStepsManager", footsteps, "_runMultiplier", 2f, "_breathingClip", Clip("Breathing", 4f));
		Set(footsteps, "_localFPSControl", control, "_localAudioManager", sounds, "_footstepLayering", (LayerMask)(-1), "_walkingStepLength", 0.5f,
			"_runningStepLength", 0.3f, "_crouchingStepLenght", 0.8f, "_getSurfaceType", true,
			"_footstepTypes", new[] { "Generic", "Concrete", "Metal", "Gravel", "Wood" }.Select((s, i) => Set(new Footstep(), "_localAudioClipsArray", Clips(s + " Step 1", s + " Step 2"),
				"_walkingVolume", 0.3f + 0.1f * i, "_runningVolume", 0.5f + 0.1f * i, "_crouchingVolume", 0.1f + 0.1f * i)).ToArray());
		GameObject armor = Obj("Armor Panel", hud, active: false);
		Add<PlayerHealth>(player, "_playerHealthUIReference", Label("Health", hud, "100"), "_playerArmorUIReference", Label("Armor", armor, "100"),
			"_playerHealthRestoreUIReference", Label("Medic Kits", hud), "_bloodSprite", blood, "_bloodVisibilityDecreaseDamping", 1f,
			"_bloodVisibilityFactor", 0.3f, "_healthKitUseSound", Clip("Health Kit"));

		// The weapons, the scope and the kill cam.
		GameObject weaponsObject = Obj("WeaponManager", tag: "WeaponManager");
		FPSWeaponManager weaponManager = Add<FPSWeaponManager>(weaponsObject);
		scopeSlider.onChange.Add(new EventDelegate(() => input.SniperScopeManager(scopeSlider)));
		sensitivity.onChange.Add(new EventDelegate(input.OnSenstivityValueChanged));
		Add<FPSSniperManager>(weaponsObject, "_sniperScopeCamera", scopeCamera, "_sniperScopeSlider", scopeSlider, "_sniperZoomLevelText", zoom,
			"_sniperSettings", Enumerable.Range(1, 10).Select(l => Set(new SniperSettingsPerLevel(), "_magzineSize", 5, "_availableMagzine", l < 5 ? 2 : 3)).ToArray(),
			"_genericDraw", Clip("Scope Draw"), "_sniperZoomClip", Clip("Scope Zoom"), "_breathingSound", Clip("Breathing", 4f));
		GameObject actionBullet = Obj("ActionBullet", weaponCamera, new Vector3(0f, -0.1f, 0.5f), false);
		GameObject actionCamera = Obj("Action Camera", actionBullet, new Vector3(0f, 0.3f, -1.5f), false);
		Add<Camera>(actionCamera);
		Add<SmoothLookAt>(actionCamera, "_mainCamera", cam, "_bulletReference", actionBullet);
		ActionBullet killBullet = Add<ActionBullet>(actionBullet, "_camera", actionCamera, "_mainCamera", cam, "_cross", crossHair, "_cameraLookAtInterval", 1f,
			"_cameraFollowInterval", 1f, "_bulletMovementSpeed", 30f, "_bulletSlowMotionSpeed", 3f, "_actionCamSnapShot", new AudioMixerSnapshot("Action Camera"),
			"_actionClip", Clip("Bullet Time", 3f));
		GameObject bloodEffect = Host.Prefab(Obj("Blood Effect")), impact = Host.Prefab(Obj("Bullet Impact"));
		Add<ParticleSystem>(bloodEffect);
		Add<ParticleSystem>(impact);
		FPSWeapon[] inventory = new FPSWeapon[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject w = Obj(Weapons[i], weaponsObject, active: false);
			Animation clips = Add<Animation>(w);
			foreach (var clip in new[] { ("Draw", 1f), ("Fire", 0.4f), ("Reload", 2f), ("Idle", 1f) })
				clips.AddClip(new AnimationClip(clip.Item1, clip.Item2), clip.Item1);
			FPSWeaponAnimations weaponAnimations = Add<FPSWeaponAnimations>(w);
			inventory[i] = Add<FPSWeapon>(w, "_weaponName", Weapons[i], "_mainCamera", mainCamera, "_localFPSControl", states, "_localCameraAnimations", animations,
				"_localWeaponManager", weaponManager, "_localCrossManager", crossHair, "_localWeaponAnimations", weaponAnimations,
				"_localInputManager", input, "_weaponID", i, "_fireRate", 1f, "_weaponRange", 300f, "_localCrossHairStyle", i % 3, "_localWeaponFireMode", FireMode.Semi,
				"_minDemage", 40f, "_maxDemage", 80f, "_aimDownSights", true, "_zoomFOV", 40f, "_scope", true, "_scopeCrossHair", scopeOverlay, "_scopeCamera", scope,
				"_scopeRenderer", scopeRenderer, "_normalBreathingSpeed", 1f, "_aimBreathingMovement", 0.5f, "_restoreInterval", 5f, "_weaponMuzzle", true,
				"_weaponMuzzleParticle", Obj("Muzzle Flash", w, active: false), "_bloodEffects", new[] { bloodEffect }, "_genericImpactParticleReference", impact,
				"_focusVignetteAndChromaticAbbreation", vignette, "_ammoCount", ammo, "_actionKillBullet", killBullet);
			Set(weaponAnimations, "_localWeaponComponent", inventory[i], "_localAnimationComponent", clips, "_localAudioManager", sounds,
				"_shootAudioClip", Clip("Sniper Shot"), "_weaponDrawClip", Clip("Weapon Draw"), "_weaponHideClip", Clip("Weapon Hide"),
				"_normaleReloadSound", Clip("Reload", 2f), "_completeReloadSound", Clip("Full Reload", 2f), "_moveAnimationObject", Obj("Sway", w));
		}
		Set(weaponManager, "_weaponsInventory", inventory);
		GameObject enemyBullet = Host.Prefab(Obj("Enemy Bullet"));
		Add<Bullets>(enemyBullet, "_bulletSpeed", 100f);
		Add<GeneralPoolManager>(Obj("Pool"), "_bulletsPrefab", enemyBullet, "_bulletContainer", Obj("Bullets").transform, "_bulletInstanceCount", 10);

		// The levels: spawns one step apart, two enemies in front of each.
		GameObject enemies = Obj("Enemies");
		Level[] levels = new Level[10];
		LevelEnemies[] levelEnemies = new LevelEnemies[10];
		for (int l = 1; l <= 10; l++)
		{
			GameObject spawn = Obj("Spawn " + l, null, new Vector3(0f, 1f, -l));
			levels[l - 1] = Set(new Level(), "_sceneName", "Level " + l, "_playerReferncePosition", spawn.transform, "_currentScene", l % 2,
				"_currentTimeOfDay", l <= 4 ? 0 : l <= 7 ? 1 : 2, "_hours", 5f + l, "_longitude", 10f + l, "_latitude", 30f + l, "_utcTime", 1f);
			EnemyAttributes[] attributes = new EnemyAttributes[2];
			for (int n = 1; n <= 2; n++)
			{
				GameObject enemy = Obj("Enemy " + l + "." + n, enemies, new Vector3(0f, 1f, 15f * n));
				Box(Obj("Body", enemy, new Vector3(0f, -0.2f, 0f), tag: "Body"), new Vector3(0.6f, 1.6f, 0.4f));
				Box(Obj("Head", enemy, new Vector3(0f, 0.8f, 0f), tag: "Head"), new Vector3(0.3f, 0.3f, 0.3f));
				attributes[n - 1] = Set(new EnemyAttributes(), "_enemyHealth", Add<EnemyHealth>(enemy), "ENEMY_SHOOTING_AWAKENING_INTERVAL", 2f, "ENEMY_SHOOTING_INTENSITY", 20f);
			}
			levelEnemies[l - 1] = Set(new LevelEnemies(), "_enemies", attributes);
		}
		Add<EnemyAndPaths>(enemies, "_levelEnemies", levelEnemies);
		Add<LevelOptimizer>(Obj("Level Optimizer"), "_mainFPSCamera", mainCamera, "_scopeCamera", scopeCamera, "_useCulling", true,
			"_cullingDistance", culling, "_objectsToDisable", new[] { village });
		Set(manager, "_mainCamera", cam, "_crossHair", crossHair, "_cameraDistortion", distortion, "_nextButton", next, "_dialogsContainer", dialogs,
			"_dialogs", new[] { pause, win, lose }, "_loadingDialog", loading, "_gameplayLevels", levels, "_touchSenstivitySlider", sensitivity, "_totalCoins", coins);
		Add<AdsManager>(Obj("Ads"), "app_appid", AdmobApp);
	}
}
