// The host's part: the game's scenes, built in code when the game loads them. Only the objects that
// the scripts look up or are wired to (names, tags, components, Inspector fields, positions); no art.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each builder runs when the game loads a scene by name, and builds that scene's objects anew in
/// code. A builder only creates objects and fills in their fields; the game's own scripts supply
/// all behaviour.
/// </summary>
public static class Scenes
{
	/// <summary>The tiles of the level select, each opening its scene Level1..Level12.</summary>
	const int LevelCount = 12;

	public static void Register()
	{
		// Program.Main calls Register before Application.LoadLevel("splash"), so the splash name
		// is already known when it loads.
		Host.RegisterScene("splash", Splash);
		Host.RegisterScene("mainMenu", MainMenu);
		Host.RegisterScene("levelSelect", LevelSelect);
		// All twelve names share the one Level builder, so loading "Level7" builds exactly the
		// same field as "Level1".
		for (int level = 1; level <= LevelCount; level++) Host.RegisterScene("Level" + level, Level);
		Host.RegisterScene("LevelComplete", LevelComplete);
	}

	public static void Splash()
	{
		// The splash object carries the tap control and Settings together. Its loadingGUI comes
		// from the "Loading" resource, like every other control's loadingGUI.
		GameObject splash = Make("splash", Vector3.zero, null, typeof(SplashSreenTapControl), typeof(Settings));
		((SplashSreenTapControl)splash.GetComponent(typeof(SplashSreenTapControl))).loadingGUI = Loading();
	}

	/// <summary>The menus are seen by a camera 30 units wide (CameraSertSettingBasedOnDevice) and
	/// their buttons are placed by screen pixels.</summary>
	public static void MainMenu()
	{
		// The menu object is the root here, and the camera and all buttons hang under it as
		// children.
		GameObject menu = Make("mainMenu", Vector3.zero, null, typeof(mainMenuTapControl));
		((mainMenuTapControl)menu.GetComponent(typeof(mainMenuTapControl))).loadingGUI = Loading();
		MenuCamera(menu.transform);
		// Pixel (240, 160) is the screen centre, and MenuPoint maps it to the world origin. The 80
		// by 40 pixel size becomes a 15 by 7.5 unit box.
		Button("Start", "mainMenu_Start", 240, 160, 80, 40, menu.transform);
		// These three icons and other untagged buttons are found only by their names.
		Button("icon fly advanture", "Untagged", 60, 60, 60, 60, menu.transform);
		Button("icon fly survival", "Untagged", 140, 60, 60, 60, menu.transform);
		Button("icon attention", "Untagged", 220, 60, 60, 60, menu.transform);
		Button("twitter", "button_tweeter", 340, 60, 40, 40, menu.transform);
		Button("facebook", "button_facebook", 400, 60, 40, 40, menu.transform);
		Button("feedback", "button_postFeedback", 440, 280, 60, 40, menu.transform);
		// Text takes x and y as the transform position, so 0.5 and 0.3 act as viewport fractions
		// here, not pixels.
		Text("tapToStart", "Tap Start", 0.5f, 0.3f, menu.transform, typeof(blinkedObject));
	}

	/// <summary>Tiles 1..12 in two rows, columns 60 pixels apart from x 90 (row one at y 210, row
	/// two at y 140).</summary>
	public static void LevelSelect()
	{
		// This scene's control object is separate from the tiles, and the tiles hang under
		// allHolders.
		GameObject control = Make("levelSelectControl", Vector3.zero, null, typeof(LevelSelectTapControl));
		((LevelSelectTapControl)control.GetComponent(typeof(LevelSelectTapControl))).loadingGUI = Loading();
		MenuCamera(null);
		// The holder parent carries an Animation, so holderAnimationFunctions can animate every
		// tile at once.
		GameObject holders = Make("allHolders", Vector3.zero, null, typeof(Animation), typeof(holderAnimationFunctions));
		for (int level = 1; level <= LevelCount; level++)
		{
			// Level 8 gives column (8-1)%6 = 1 and row (8-1)/6 = 1, so it sits at pixel (150,
			// 140). MenuPoint turns that into world (-16.875, 0, -3.75). Each tile records its own
			// level number.
			GameObject tile = Button("holder" + level, "levelSelect_holder", 90 + (level - 1) % 6 * 60, 210 - (level - 1) / 6 * 70, 50, 50, holders.transform);
			((LevelHolder)tile.AddComponent(typeof(LevelHolder))).curLevelIndex = level;
			// The panels and the number text sit at the tile's position and are its children, so
			// they move with it.
			Make("numberPanel", tile.transform.position, tile.transform, typeof(Renderer));
			Make("numberLockPanel", tile.transform.position, tile.transform, typeof(Renderer));
			Make("numberText", tile.transform.position, tile.transform, typeof(TextMesh), typeof(Renderer));
		}
		// The arrows also get a Renderer, whose enabled flag can then hide or show them.
		Button("leftButton", "levelSelect_Left", 30, 175, 40, 40, null).AddComponent(typeof(Renderer));
		Button("rightButton", "levelSelect_Right", 450, 175, 40, 40, null).AddComponent(typeof(Renderer));
		Button("back", "levelSelect_Back", 40, 40, 60, 40, null);
		// The upgrade button here carries the same levelComplete_Upgrade tag as the one on the
		// LevelComplete screen.
		Button("buttonUpgrade", "levelComplete_Upgrade", 240, 40, 100, 40, null);
		Button("UnlockAllLevels", "levelSelect_UnlockAllLevels", 380, 40, 100, 40, null);
	}

	public static void LevelComplete()
	{
		GameObject control = Make("levelCompleteControl", Vector3.zero, null, typeof(LevelCompleteTapControl));
		((LevelCompleteTapControl)control.GetComponent(typeof(LevelCompleteTapControl))).loadingGUI = Loading();
		MenuCamera(null);
		// These six names are the text objects the level-complete script fills in, listed top to
		// bottom.
		string[] tallies = { "Count_Bullets", "Count_FireBullets", "Count_PrizesBullets", "Count_TripleBullets", "Score", "TotalScore" };
		for (int i = 0; i < tallies.Length; i++)
			Make(tallies[i], MenuPoint(300, 280 - i * 30), null, typeof(TextMesh), typeof(Renderer));
		Button("buttonMainMenu", "levelComplete_MainMenu", 80, 60, 100, 40, null);
		Button("buttonUpgrade", "levelComplete_Upgrade", 240, 60, 100, 40, null);
		Button("buttonContinue", "levelComplete_Continue", 400, 60, 100, 40, null);
	}

	/// <summary>Level1..Level12. The field is 80 by 60 units around the origin, the hero's cannon
	/// at (0, 0, -20), the enemies at (-10, 4, 15) and (10, 4, 15). HUD buttons (pixels): fire
	/// 400..470 x 10..80, fireball 320..390, triple 240..310, menu 420..470 x 260..310, restart
	/// 360..410 x 260..310; pause menu: continue and restart 180..300 x 150..190, main menu
	/// 180..300 x 90..130.</summary>
	public static void Level()
	{
		// A scale of 80 by 1 by 60 makes the field's size come from its transform rather than from
		// a collider size.
		GameObject field = Make("GameField", Vector3.zero, null, typeof(CombineColliders));
		field.transform.localScale = new Vector3(80, 1, 60);
		GameObject cursor = Make("Cursor", new Vector3(0, 4, 0), null);
		// The tap controller lives on the camera rig, and the camera is a child placed at the
		// rig's position 100 units up.
		GameObject rig = Make("CameraObject", new Vector3(0, 100, 0), null, typeof(TapController));
		GameObject camera = Make("Main Camera", rig.transform.position, rig.transform, typeof(Camera), typeof(MainCameraController), typeof(AudioSource));
		camera.tag = "MainCamera";
		// A rotation of 90 degrees about x turns the camera's forward to point straight down, so
		// screen rays fall onto the field.
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.audio.volume = 0.8f;

		// The hero holds the smoke emitter as a child, and StartSmoke is handed that child's
		// ParticleEmitter directly.
		GameObject hero = Make("Hero_Animation", new Vector3(0, 0, -20), null, typeof(heroAnimation), typeof(StartSmoke));
		// Default animation 0 is "move", the only 30-frame strip. Only "dance" loops.
		Sprites(hero, 0, "dance", "move", "dance", "danceStart");
		((heroAnimation)hero.GetComponent(typeof(heroAnimation))).cursorObj = cursor.transform;
		((StartSmoke)hero.GetComponent(typeof(StartSmoke))).tarSmoke = (ParticleEmitter)Make("smoke", hero.transform.position, hero.transform, typeof(ParticleEmitter)).GetComponent(typeof(ParticleEmitter));
		// The hand starts at the hero's position but is not parented to it. Its three scripts all
		// follow the same Cursor transform.
		GameObject hand = Make("Hero_Hand", hero.transform.position, null, typeof(PackedSprite), typeof(heroHand), typeof(heroHandAnimation));
		((PackedSprite)hand.GetComponent(typeof(PackedSprite))).animations = new[] { new UVAnimation("aim", 30, true) };
		((heroHand)hand.GetComponent(typeof(heroHand))).cursorObj = cursor.transform;
		((heroHandAnimation)hand.GetComponent(typeof(heroHandAnimation))).cursorObj = cursor.transform;

		for (int i = 1; i <= 2; i++)
		{
			// Enemy1 is placed at x -10 and Enemy2 at x 10.
			GameObject enemy = Solid("Enemy" + i, "Enemy", new Vector3(i == 1 ? -10 : 10, 4, 15), typeof(Enemy));
			// The sprites and the sound belong to an EnemyAnimation child, not to the Enemy object
			// itself.
			GameObject look = Make("EnemyAnimation", enemy.transform.position, enemy.transform, typeof(AudioSource));
			// idle is animation 5 and sleep_idle 7, as Enemy sets defaultAnim.
			Sprites(look, 5, "idle sleep_idle die", "head", "tongue", "die", "sleep_start", "sleep_end", "idle", "sleep_forward", "sleep_idle", "sleep_back", "dance_1leg", "dance_left", "dance_right", "dance_center");
		}

		// Explosion, FireExplosion and Cloud are built in the scene first and only afterwards
		// turned into prefabs.
		GameObject explosion = Make("Explosion", Vector3.zero, null, typeof(ParticleEmitter), typeof(TimedObjectDestructor));
		GameObject fireExplosion = Make("FireExplosion", Vector3.zero, null, typeof(ParticleEmitter), typeof(TimedObjectDestructor));
		((TimedObjectDestructor)fireExplosion.GetComponent(typeof(TimedObjectDestructor))).detachChildren = true;
		// Sparks is a child of FireExplosion, whose detachChildren flag is set.
		Make("Sparks", Vector3.zero, fireExplosion.transform, typeof(ParticleEmitter));
		GameObject cloud = Make("Cloud", Vector3.zero, null, typeof(clouds));
		((Block)Solid("Block", "woodBox", new Vector3(-20, 2, 0), typeof(Block), typeof(keeponSameLayer)).GetComponent(typeof(Block))).explosionObject = explosion;
		((BlockBomb)Solid("BlockBomb", "toxicBox", new Vector3(20, 0, 0), typeof(BlockBomb)).GetComponent(typeof(BlockBomb))).explosionObject = explosion;
		// The teleport target shares Enemy1's x and height, 12 units nearer the hero.
		GameObject target = Make("TeleportTarget", new Vector3(-10, 4, 3), null);
		((BlockTeleport)Solid("Teleport", "block_teleport", new Vector3(0, 4, 5), typeof(BlockTeleport)).GetComponent(typeof(BlockTeleport))).teleportToObject = target.transform;
		Solid("Wall", "wall", new Vector3(0, 4, 28), typeof(Wall));
		// Spikes carries no script of its own; only its tag marks it.
		Solid("Spikes", "block_bulletExplode", new Vector3(30, 4, -10));
		PRIZE_TYPE[] prizes = { PRIZE_TYPE.PT_MUSIC, PRIZE_TYPE.PT_FIREBALL, PRIZE_TYPE.PT_ADDBALLS, PRIZE_TYPE.PT_3BALL };
		for (int i = 0; i < prizes.Length; i++)
		{
			// Substring(3) removes the "PT_" prefix, so the names become Prize_MUSIC,
			// Prize_FIREBALL and so on. The prizes are spaced 20 apart, at x -30, -10, 10 and 30.
			GameObject prize = Solid("Prize_" + prizes[i].ToString().Substring(3), "prizes", new Vector3(-30 + i * 20, 4, -5), typeof(Prize));
			((Prize)prize.GetComponent(typeof(Prize))).prizeType = prizes[i];
			Make("Fireworks", prize.transform.position, prize.transform, typeof(ParticleEmitter));
			Make("prize", prize.transform.position, prize.transform, typeof(Renderer));
			Make("prizeStars", prize.transform.position, prize.transform, typeof(Renderer));
		}

		Make("fly", new Vector3(15, 6, -10), null, typeof(SmoothRandomPosition));
		GameObject grass = Make("grass", new Vector3(-25, 0, -15), null, typeof(PackedSprite), typeof(randomFrameRate), typeof(SpriteAnimationControl));
		((PackedSprite)grass.GetComponent(typeof(PackedSprite))).animations = new[] { new UVAnimation("sway", 10, true) };
		Sprites(Make("decoration", new Vector3(25, 0, -15), null, typeof(test)), 0, "idle", "idle", "move");
		Make("ninja", new Vector3(-25, 0, 15), null, typeof(Animation), typeof(ninja));

		// The bullet counts and every reference the controller needs are set here in the builder,
		// as the Inspector would set them.
		TapController tap = (TapController)rig.GetComponent(typeof(TapController));
		tap.defaultBulletCount = 5;
		tap.defaultFireBulletCount = 1;
		tap.defaultTripleBulletCount = 1;
		tap.cursorObj = cursor.transform;
		tap.fireFrom = hand.transform;
		tap.gameFieldObjects = field.transform;
		tap.cameraObject = camera;
		// Both balls receive the explosion, fireExplosion and cloud objects before the foreach
		// below turns those into prefabs.
		tap.bulletObject = Ball("Bullet", BULLET_TYPE.BT_TYPICAL, explosion, fireExplosion, cloud);
		tap.fireBulletObject = Ball("FireBullet", BULLET_TYPE.BT_FIREBALL, explosion, fireExplosion, cloud);
		// Whole now: kept out of the scene until instantiated.
		foreach (GameObject prefab in new[] { explosion, fireExplosion, cloud, tap.bulletObject, tap.fireBulletObject }) Host.MakePrefab(prefab);
		// Only the fire button is handed to the controller. The other HUD textures are found
		// through their names.
		tap.fireButton = Gui("GUI_Fire", 400, 10, 70, 70, true);
		Gui("GUI_FireBallButton", 320, 10, 70, 70, true);
		Gui("GUI_Fire3Bullet", 240, 10, 70, 70, true);
		Gui("GUI_Menu", 420, 260, 50, 50, true);
		Gui("GUI_RestartBtn", 360, 260, 50, 50, true);
		// Text i is placed at viewport x 0.05 + 0.12 i, so the last one sits at 0.65. All six
		// share the height 0.95.
		string[] texts = { "GUI_TextBuletCount", "GUI_TextFireBuletCount", "GUI_TextTripleBuletCount", "GUI_TextSelfExplodeTime", "GUI_TextBumpBuletCount", "GUI_Text_LevelCount" };
		// One Font object serves all six GUI_Size scripts.
		Font retinaFont = new Font { name = "retina" };
		for (int i = 0; i < texts.Length; i++)
			((GUI_Size)Text(texts[i], "", 0.05f + i * 0.12f, 0.95f, null, typeof(GUI_Size)).GetComponent(typeof(GUI_Size))).ratinaFont = retinaFont;
		// The help screen starts enabled and covers the whole 480 by 320 pixel area.
		Gui("helpScreen", 0, 0, 480, 320, true).gameObject.AddComponent(typeof(HelpScreenControl));

		((PauseMenu)Make("PauseMenu", Vector3.zero, null, typeof(PauseMenu)).GetComponent(typeof(PauseMenu))).loadingGUI = Loading();
		// The pause menu textures start disabled. Continue and restart share one rectangle, and so
		// do the two captions.
		Gui("GUI_PauseMenu", 0, 0, 480, 320, false);
		Gui("GUI_PauseMenu_Continue", 180, 150, 120, 40, false);
		Gui("GUI_PauseMenu_Restart", 180, 150, 120, 40, false);
		Gui("GUI_PauseMenu_MainMenu", 180, 90, 120, 40, false);
		Gui("GUI_PauseMenu_textPause", 140, 220, 200, 50, false);
		Gui("GUI_PauseMenu_textFiled", 140, 220, 200, 50, false);
	}

	/// <summary>
	/// The parent is set before the position, so the position is meant in world coordinates.
	/// Components are added in the order they are listed, and a null parent leaves the object at
	/// the root.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = position;
		foreach (Type type in components) g.AddComponent(type);
		return g;
	}

	static GameObject Ball(string name, BULLET_TYPE type, GameObject explosion, GameObject fireExplosion, GameObject cloud)
	{
		// Every ball carries a Rigidbody and a SphereCollider. With default scale, the collider's
		// radius is 0.5.
		GameObject ball = Make(name, Vector3.zero, null, typeof(Rigidbody), typeof(SphereCollider), typeof(Bullet));
		ball.tag = "bullet";
		Bullet bullet = (Bullet)ball.GetComponent(typeof(Bullet));
		bullet.curBulletType = type;
		bullet.explosionObject = explosion;
		bullet.fireExplosionObject = fireExplosion;
		bullet.clouds = new[] { cloud };
		// Only the fireball gets the flame children, Flame with its OuterCore and Smoke emitters,
		// besides BulletFire.
		if (type == BULLET_TYPE.BT_FIREBALL)
		{
			Make("BulletFire", Vector3.zero, ball.transform);
			GameObject flame = Make("Flame", Vector3.zero, ball.transform);
			Make("OuterCore", Vector3.zero, flame.transform, typeof(ParticleEmitter));
			Make("Smoke", Vector3.zero, flame.transform, typeof(ParticleEmitter));
		}
		return ball;
	}

	static GameObject Solid(string name, string tag, Vector3 position, params Type[] components)
	{
		GameObject g = Make(name, position, null, components);
		g.tag = tag;
		((BoxCollider)g.AddComponent(typeof(BoxCollider))).size = new Vector3(4, 4, 4);
		return g;
	}

	/// <summary>One PackedSprite frame strip per animation name ("move" has 30 frames, the others
	/// 10) and a SuperSprite animation over each; the names in looping loop.</summary>
	static void Sprites(GameObject g, int defaultAnim, string looping, params string[] names)
	{
		PackedSprite packed = (PackedSprite)g.AddComponent(typeof(PackedSprite));
		// A name counts as looping if it appears among the space-separated words of looping.
		packed.animations = names.Select(n => new UVAnimation(n, n == "move" ? 30 : 10, looping.Split(' ').Contains(n))).ToArray();
		SuperSprite super = (SuperSprite)g.AddComponent(typeof(SuperSprite));
		super.defaultAnim = defaultAnim;
		// Each SuperSprite animation has exactly one element, which plays the PackedSprite strip
		// of the same name.
		super.animations = packed.animations.Select(a => new SuperSpriteAnim { name = a.name, spriteAnims = new[] { new SuperSpriteAnimElement { sprite = packed, anim = a, animName = a.name } } }).ToArray();
	}

	/// <summary>
	/// Each call loads the "Loading" resource again and returns its GUITexture.
	/// </summary>
	static GUITexture Loading() { return ((GameObject)Resources.Load("Loading")).guiTexture; }

	/// <summary>
	/// Pixel x 0..480 maps to world x -45..45, and pixel y 0..320 maps to world z -30..30, on the
	/// plane y = 0. For example, (60, 60) maps to (-33.75, 0, -18.75).
	/// </summary>
	static Vector3 MenuPoint(float x, float y) { return new Vector3((x / 240 - 1) * 45, 0, (y / 160 - 1) * 30); }

	static void MenuCamera(Transform parent)
	{
		// The MainCamera tag is what lets Camera.main find this camera, as long as it is enabled.
		GameObject camera = Make("Main Camera", new Vector3(0, 10, 0), parent, typeof(Camera), typeof(CameraSertSettingBasedOnDevice));
		camera.tag = "MainCamera";
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
	}

	/// <summary>A 3D button at a screen point of the menu camera, its size in pixels.</summary>
	static GameObject Button(string name, string tag, float x, float y, float width, float height, Transform parent)
	{
		GameObject g = Make(name, MenuPoint(x, y), parent);
		g.tag = tag;
		((BoxCollider)g.AddComponent(typeof(BoxCollider))).size = new Vector3(width * 0.1875f, 1, height * 0.1875f);
		return g;
	}

	/// <summary>A GUITexture by pixels, with GUI_Size.</summary>
	static GUITexture Gui(string name, float x, float y, float width, float height, bool enabled)
	{
		// The object stays at the origin, so ScreenRect is just pixelInset, and HitTest checks
		// these pixel values directly.
		GUITexture texture = (GUITexture)Make(name, Vector3.zero, null, typeof(GUITexture), typeof(GUI_Size)).GetComponent(typeof(GUITexture));
		texture.pixelInset = new Rect(x, y, width, height);
		texture.enabled = enabled;
		return texture;
	}

	static GameObject Text(string name, string text, float x, float y, Transform parent, Type script)
	{
		// The text is written through guiText, which depends on the GUIText component added in the
		// line above.
		GameObject g = Make(name, new Vector3(x, y, 0), parent, typeof(GUIText), script);
		g.guiText.text = text;
		return g;
	}
}
