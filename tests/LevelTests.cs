/*
 * Drives one level scene through touches and frames at 30 per second and checks the game's
 * statics, GUI texts, scene objects, sounds, native calls and loaded scenes that result. Most
 * tests call StartLevel, then Wait(3) when the opening zoom must settle before aiming or zooming
 * is measured. Hit stands in for physics by colliding the newest ball with a named object, so a
 * Fire comes before the Hits of each shot. Shared helpers here are the Cursor position, Pinch for
 * two-finger zoom, Look for an enemy's animation and VectorNear for tolerant vector equality.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level: start, aiming, zoom, shots and the ball's rules, blocks, enemies, prizes,
/// completion, the pause menu and the scenery.</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// World position of the aiming cursor, whose y is expected to stay at 4.
	/// </summary>
	static Vector3 Cursor { get { return Find("Cursor").transform.position; } }

	[Fact]
	public void LevelStartsWithItsInspectorAmmunitionThenShowsTheCannon()
	{
		// Level 2 starts with five balls and a bounce count of five; the texts read, in order,
		// balls, fireballs, triple balls, the SelfExplodeTime text, bounces left and the level
		// number.
		StartLevel(2);
		Assert.Equal(5, Settings.bulletCount);
		Assert.Equal(5, Settings.bulletBumpCount);
		Assert.Equal(new[] { "5", "1", "1", "5", "5", "2" }, new[] { "GUI_TextBuletCount", "GUI_TextFireBuletCount", "GUI_TextTripleBuletCount", "GUI_TextSelfExplodeTime", "GUI_TextBumpBuletCount", "GUI_Text_LevelCount" }.Select(Text));
		// The level opens zoomed out at 27 and eases to 20 within three seconds, with the rig
		// ending between -10.5 and -8 on z.
		Assert.Equal(27, Camera.main.orthographicSize, 1);
		Wait(3);
		Assert.Equal(20, Camera.main.orthographicSize, 0);
		Assert.InRange(CameraRig.z, -10.5f, -8);
	}

	[Fact]
	public void AHeldFingerMovesTheCursorAndPansAtTheEdgeButNotFromAButton()
	{
		StartLevel();
		Wait(3);
		Hold(300, 200, 0.5f);
		// The cursor is placed under a spot 30 pixels left of and 30 above the finger, so a finger
		// at (300, 200) is mapped through (270, 230).
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(300 - 30, 200 + 30));
		Assert.Equal(4, Cursor.y);
		Assert.Equal(ray.origin.x, Cursor.x, 1);
		Assert.Equal(ray.origin.z, Cursor.z, 1);
		Frames(1, Finger(300, 200, TouchPhase.Ended));
		// A finger 10 pixels from the left edge, held for a second, pans the rig left by more than
		// one unit.
		Hold(10, 160, 1);
		Assert.True(CameraRig.x < -1, "the camera pans left");
		Frames(1, Finger(10, 160, TouchPhase.Ended));
		Vector3 before = Cursor;
		// A finger held on the fire button must leave the cursor where it was.
		Hold(FireX, ButtonY, 0.5f);
		Assert.Equal(before, Cursor);
	}

	/// <summary>
	/// Two fingers start 80 pixels apart on one row, each moves outward by spread in one frame and
	/// rests for a second, then a frame with no touches ends the gesture; a spread of 50 widens the
	/// gap to 180, a spread of -40 closes it to 0.
	/// </summary>
	void Pinch(float spread)
	{
		Frames(1, Finger(200, 160, TouchPhase.Began), Finger(280, 160, TouchPhase.Began, 1));
		Frames(1, Finger(200 - spread, 160, TouchPhase.Moved, 0, -spread), Finger(280 + spread, 160, TouchPhase.Moved, 1, spread));
		Wait(1, Finger(200 - spread, 160, TouchPhase.Stationary), Finger(280 + spread, 160, TouchPhase.Stationary, 1));
		Frames(1);
	}

	[Fact]
	public void SpreadingTwoFingersZoomsIn()
	{
		StartLevel();
		Wait(3);
		Pinch(50);
		// One outward pinch from the settled size of 20 reaches 15.
		Assert.Equal(15, Camera.main.orthographicSize, 0);
	}

	[Fact]
	public void ZoomNeverPassesItsBounds()
	{
		StartLevel();
		Wait(3);
		Pinch(50);
		Pinch(50);
		// A second outward pinch stays at 15, the lower bound.
		Assert.Equal(15, Camera.main.orthographicSize, 1);
		// Three closing pinches from 15 stop at 23, the upper bound.
		for (int i = 0; i < 3; i++) Pinch(-40);
		Assert.Equal(23, Camera.main.orthographicSize, 1);
	}

	[Fact]
	public void CameraStaysInsideTheField()
	{
		StartLevel();
		Wait(3);
		// Holding at the top-right corner for ten seconds pans to the clamp: 40 minus 30 on x and
		// 30 minus 20 on z each leave 10.
		Hold(470, 310, 10);
		// The field is 80 by 60 around the origin, the view 20 * 1.5 by 20 from the centre.
		Assert.Equal(10, CameraRig.x, 0);
		Assert.Equal(10, CameraRig.z, 0);
	}

	[Fact]
	public void EachButtonFiresItsShotFromTheCannon()
	{
		StartLevel();
		Fire();
		GameObject ball = Bullet.lastBulletObject;
		// The ball spawns within three units of the hero's hand, and the shot takes one from the
		// stock of five.
		Assert.InRange(Vector3.Distance(Find("Hero_Hand").transform.position, ball.transform.position), 0, 3);
		Assert.Equal(4, Settings.bulletCount);
		Assert.Equal("4", Text("GUI_TextBuletCount"));
		Assert.Contains("fireTypicalSound", Host.sounds);
		// Spikes end the flying ball, which a new shot needs.
		Hit("Spikes");
		Tap(FireBallX, ButtonY);
		// The single fireball goes to zero, which also disables its button.
		Assert.Equal(BULLET_TYPE.BT_FIREBALL, Get<Bullet>("FireBullet(Clone)").curBulletType);
		Assert.Equal("0", Text("GUI_TextFireBuletCount"));
		Assert.False(Get<GUITexture>("GUI_FireBallButton").enabled);
		Hit("Spikes");
		Wait(0.5f);
		Tap(TripleX, ButtonY);
		// Heading in degrees from +z toward +x, from atan2 of the velocity's x and z, rounded; the
		// triple shot sends one ball straight ahead and two at 20 degrees either side.
		float[] headings = Host.SceneObjects().Where(g => g.name == "Bullet(Clone)").Select(g => (float)Math.Round(Math.Atan2(g.rigidbody.velocity.x, g.rigidbody.velocity.z) * 180 / Math.PI)).ToArray();
		Assert.Equal(new float[] { 0, 20, -20 }, headings);
		Assert.Equal(0, Settings.tripleBulletCount);
	}

	[Fact]
	public void AShotIsRefusedWhileABallFliesAtLevelCompleteOrWithoutStock()
	{
		StartLevel();
		Fire();
		// A second shot while the first flies is refused: the stock stays at 4 and only one object
		// tagged bullet exists.
		Fire();
		Assert.Equal(4, Settings.bulletCount);
		Assert.Single(Host.SceneObjects(), g => g.tag == "bullet");
		Hit("Spikes");
		Settings.bulletCount = 0;
		// With an empty stock no ball is made, so the newest-ball reference stays null after the
		// previous ball ended.
		Fire();
		Assert.Null(Bullet.lastBulletObject);
		Settings.bulletCount = 3;
		Settings.isLevelComplete = true;
		// At level complete a shot is refused even with stock.
		Fire();
		Assert.Equal(3, Settings.bulletCount);
		Settings.isLevelComplete = false;
		// The first tap spends the single fireball; the second, a frame later with it still
		// flying, leaves the count at zero.
		Tap(FireBallX, ButtonY);
		Frames(1);
		Tap(FireBallX, ButtonY);
		Assert.Equal(0, Settings.fireBulletCount);
		Assert.NotEqual(new Vector3(0, 4, 0), Cursor);
	}

	[Fact]
	public void TheBallCountsBouncesTeleportsLeavesCloudsAndIsFollowed()
	{
		StartLevel();
		Wait(3);
		Vector3 view = CameraRig;
		Fire();
		Hit("Teleport");
		// After Teleport the ball is expected at (-10, 4, 6) plus one 1/30-second frame at 40
		// along z, compared within 0.1 by VectorNear.
		Assert.Equal(new Vector3(-10, 4, 6 + 40 / 30f), Bullet.lastBulletObject.transform.position, new VectorNear());
		Assert.Equal("tongue", Look("Enemy1").GetCurAnim().name);
		// A teleport leaves the bounce count at 5; the wall lowers it to 4 while the lifetime text
		// still reads 5.
		Assert.Equal("5", Text("GUI_TextBumpBuletCount"));
		Hit("Wall");
		Assert.Equal("4", Text("GUI_TextBumpBuletCount"));
		Assert.Equal("5", Text("GUI_TextSelfExplodeTime"));
		Assert.True(Count("Cloud(Clone)") > 0);
		Wait(1);
		// A second later the rig has followed the ball past -5 on x; three seconds after the ball
		// ends, it is back within one unit of where it rested.
		Assert.True(CameraRig.x < -5, "the camera follows the ball");
		Hit("Spikes");
		Assert.False(Bullet.isBulletFired());
		Wait(3);
		Assert.InRange(Vector3.Distance(view, CameraRig), 0, 1);
	}

	[Fact]
	public void TheBounceLimitEndsTheBallButTeleportsAndPrizesDoNotCount()
	{
		StartLevel();
		Fire();
		// Four wall hits take the count from 5 to 1; the teleport and the prize leave it there,
		// and the fifth wall hit ends the ball with the selfExplosion sound.
		for (int i = 0; i < 4; i++) Hit("Wall");
		Hit("Teleport");
		Hit("Prize_ADDBALLS");
		Assert.True(Bullet.isBulletFired());
		Hit("Wall");
		Assert.False(Bullet.isBulletFired());
		Assert.Contains("selfExplosion", Host.sounds);
		// The limit reached on spikes or on an enemy ends a triple ball once: the third still flies.
		Tap(TripleX, ButtonY);
		Frames(1);
		GameObject[] balls = Host.SceneObjects().Where(g => g.name == "Bullet(Clone)").ToArray();
		// The first two triple balls each hit the wall four times, one bounce short of the limit.
		for (int i = 0; i < 4; i++) { Host.Collide(balls[0], Find("Wall")); Host.Collide(balls[1], Find("Wall")); }
		int explosions = Count("Explosion(Clone)");
		// The fifth contact, spikes for one and an enemy for the other, ends both with one
		// explosion each, while the third ball keeps a ball counted as flying.
		Host.Collide(balls[0], Find("Spikes"));
		Host.Collide(balls[1], Find("Enemy1"));
		Frames(1);
		Assert.True(Bullet.isBulletFired());
		Assert.Equal(explosions + 2, Count("Explosion(Clone)"));
	}

	[Fact]
	public void LifetimeEndsTheBallAndAnInertFireballGoesTenSecondsLater()
	{
		StartLevel();
		// A BT_INITIAL ball lying in the level has no lifetime and no bounce limit.
		Bullet prefab = (Bullet)Get<TapController>("CameraObject").bulletObject.GetComponent(typeof(Bullet));
		// The prefab's type is switched for this one instance and put back before Fire, so the
		// fired ball is typical.
		prefab.curBulletType = BULLET_TYPE.BT_INITIAL;
		GameObject initial = (GameObject)UnityEngine.Object.Instantiate(prefab.gameObject, new Vector3(0, 4, -30), Quaternion.identity);
		prefab.curBulletType = BULLET_TYPE.BT_TYPICAL;
		// Six wall hits, one more than ends a typical ball, must not end it; the single
		// selfExplosion later shows none came from it.
		for (int i = 0; i < 6; i++) Host.Collide(initial, Find("Wall"));
		Fire();
		// The typical ball still flies at 4.8 seconds and is gone by 5.2, matching the lifetime
		// text of 5.
		Wait(4.8f);
		Assert.True(Bullet.isBulletFired());
		Wait(0.4f);
		Assert.False(Bullet.isBulletFired());
		Assert.Single(Host.sounds, "selfExplosion");
		Tap(FireBallX, ButtonY);
		Frames(1);
		GameObject fireball = Bullet.lastBulletObject;
		// A fireball removes a block without slowing: its z velocity stays 40.
		Hit("Block");
		Assert.Null(Find("Block"));
		Assert.Equal(40, fireball.rigidbody.velocity.z, 1);
		// On spikes the fireball stops, turns its collider into a trigger and deactivates its
		// BulletFire child, but stays in the scene.
		Hit("Spikes");
		Assert.False(Bullet.isBulletFired());
		Assert.Equal(Vector3.zero, fireball.rigidbody.velocity);
		Assert.True(((SphereCollider)fireball.collider).isTrigger);
		Assert.False(fireball.transform.Find("BulletFire").gameObject.active);
		// After nine seconds it still exists with no fire explosion and two Sparks objects; two
		// seconds later it is destroyed, so Unity's bool test on it turns false.
		Wait(9);
		Assert.True(fireball);
		Assert.Equal(0, Count("FireExplosion(Clone)"));
		Assert.Equal(2, Count("Sparks"));
		Wait(2);
		Assert.False(fireball);
	}

	[Fact]
	public void BlocksExplodeAndABombShakesTheCamera()
	{
		StartLevel();
		Fire();
		// A block is removed and leaves one explosion.
		Hit("Block");
		Assert.Null(Find("Block"));
		Assert.Equal(1, Count("Explosion(Clone)"));
		Hit("BlockBomb");
		Assert.Null(Find("BlockBomb"));
		Assert.Contains("bombExplosion", Host.sounds);
		Transform camera = Find("Main Camera").transform;
		// The bomb shakes the Main Camera's local x off zero, and within a second it settles back.
		Assert.NotEqual(0, camera.localPosition.x);
		Wait(1);
		Assert.Equal(0, camera.localPosition.x);
	}

	/// <summary>
	/// The SuperSprite on an enemy's EnemyAnimation child, whose current animation and audio the
	/// tests read.
	/// </summary>
	static SuperSprite Look(string enemy) { return (SuperSprite)Find(enemy).transform.Find("EnemyAnimation").GetComponent(typeof(SuperSprite)); }

	[Fact]
	public void EnemiesTurnTheirHeadsSleepAndWake()
	{
		StartLevel();
		Assert.Equal("idle", Look("Enemy1").GetCurAnim().name);
		// Records each change of Enemy1's audio clip with the time it appeared, frame by frame up
		// to 160 seconds of game time.
		var clips = new System.Collections.Generic.List<(string, float)>();
		while (Time.time < 160)
		{
			Frames(1);
			AudioClip clip = Look("Enemy1").audio.clip;
			if (clip != null && (clips.Count == 0 || clips.Last().Item1 != clip.name)) clips.Add((clip.name, Time.time));
		}
		// The first sound is enemyHead between 10 and 20 seconds; enemySleep starts between 60 and
		// 121 and enemyWike follows 10 to 21 seconds after it.
		Assert.Equal("enemyHead", clips[0].Item1);
		Assert.InRange(clips[0].Item2, 10, 20);
		int sleep = clips.FindIndex(c => c.Item1 == "enemySleep");
		Assert.InRange(clips[sleep].Item2, 60, 121);
		Assert.Equal("enemyWike", clips[sleep + 1].Item1);
		Assert.InRange(clips[sleep + 1].Item2 - clips[sleep].Item2, 10, 21);
	}

	[Fact]
	public void AHitEnemyDiesAndTheLastOneCompletesTheLevel()
	{
		StartLevel();
		Fire();
		Hit("Enemy1");
		// A hit enemy ends the ball, plays die and gets a zero-sized box collider; the level
		// completes only when the second enemy is hit.
		Assert.False(Bullet.isBulletFired());
		Assert.Equal("die", Look("Enemy1").GetCurAnim().name);
		Assert.Equal(Vector3.zero, Get<BoxCollider>("Enemy1").size);
		Assert.False(Settings.isLevelComplete);
		Fire();
		Hit("Enemy2");
		Assert.True(Settings.isLevelComplete);
	}

	[Fact]
	public void PrizesGiveAmmunitionAndMusicMakesEnemiesDance()
	{
		StartLevel();
		Fire();
		// Four prizes on one ball, from 5 balls, 1 fireball and 1 triple ball: the shot leaves 4
		// balls and the prizes raise them to 9, fireballs and triple balls to 2.
		Hit("Prize_FIREBALL");
		Hit("Prize_ADDBALLS");
		Hit("Prize_3BALL");
		Hit("Prize_MUSIC");
		Assert.Contains("prizePickUp", Host.sounds);
		Wait(0.1f);
		Assert.Equal(new[] { 2, 9, 2, 1 }, new[] { Settings.fireBulletCount, Settings.bulletCount, Settings.tripleBulletCount, Settings.prizesCount });
		// The music prize's visible child is hidden at once, and the object is gone about 2.2
		// seconds after pickup.
		Assert.False(Find("Prize_MUSIC").transform.Find("prize").gameObject.renderer.enabled);
		Wait(1);
		// A second into the music the camera's audio is below half volume and Enemy2 dances.
		Assert.True(Find("Main Camera").audio.volume < 0.5f);
		Assert.Equal("dance_1leg", Look("Enemy2").GetCurAnim().name);
		Wait(1.1f);
		Assert.Null(Find("Prize_MUSIC"));
		// A prize without fireworks is picked up all the same.
		GameObject bare = new GameObject("Bare");
		bare.tag = "prizes";
		bare.AddComponent(typeof(BoxCollider));
		((Prize)bare.AddComponent(typeof(Prize))).prizeType = PRIZE_TYPE.PT_3BALL;
		Hit("Bare");
		Wait(0.2f);
		Assert.Equal(3, Settings.tripleBulletCount);
	}

	[Fact]
	public void CompletingALevelDancesShowsAdsSavesAndScores()
	{
		StartLevel();
		KillEnemies();
		SuperSprite hero = Get<SuperSprite>("Hero_Animation");
		// Killing both enemies starts danceStart, which turns to dance within a second; seven
		// seconds on, both ad calls have run, progress is saved and LevelComplete loads.
		Assert.Equal("danceStart", hero.GetCurAnim().name);
		Wait(1);
		Assert.Equal("dance", hero.GetCurAnim().name);
		Wait(6);
		Assert.Equal(new[] { "ShowChartBoost", "ShowAds 2" }, NativePlugins.calls.Where(c => c.StartsWith("Show")));
		Assert.Equal(3, Settings.levelsPass);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(new[] { "LevelComplete" }, Host.loadedScenes);
	}

	[Fact]
	public void ProgressGrowsOnlyFromTheFurthestLevelAndIsCappedUnpaid()
	{
		// Completing level 2 while progress is already 3 leaves it at 3.
		Settings.levelsPass = 3;
		CompleteLevel(2);
		Assert.Equal(3, Settings.levelsPass);
		Settings.levelsPass = 2;
		// With expressVersionLevelCount at 3, completing level 2 from progress 2 gives 3.
		Settings.expressVersionLevelCount = 3;
		CompleteLevel(2);
		Assert.Equal(3, Settings.levelsPass);
	}

	[Fact]
	public void TheLastLevelGoesToTheMainMenu()
	{
		// Completing level 12 loads mainMenu and leaves progress at 12.
		Settings.levelsPass = 12;
		CompleteLevel(12);
		Assert.Equal(12, Settings.levelsPass);
		Assert.Equal(new[] { "mainMenu" }, Host.loadedScenes);
	}

	[Fact]
	public void PauseMenuPausesAndContinuesAndRestartAndMainMenuWork()
	{
		StartLevel();
		// The pause button at (445, 285) zeroes the time scale, pauses audio, shows an ad and the
		// pause menu; a frame later the grass animation's private animationPaused field, read by
		// reflection, is true.
		Tap(445, 285);
		Assert.True(PauseMenu.isGamePaused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Contains("ShowAds 2", NativePlugins.calls);
		Assert.True(Get<GUITexture>("GUI_PauseMenu_Continue").enabled);
		Assert.True(Get<GUITexture>("GUI_PauseMenu_textPause").enabled);
		Frames(1);
		Assert.True((bool)typeof(SpriteAnimationControl).GetField("animationPaused", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get<SpriteAnimationControl>("grass")));
		// Continue at (240, 170) restores time scale 1 and hides the menu.
		Tap(240, 170);
		Assert.False(PauseMenu.isGamePaused);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<GUITexture>("GUI_PauseMenu").enabled);
		Fire();
		// Restart at (385, 285), after a shot, reloads Level1 within 0.4 seconds with the stock
		// back at 5.
		Tap(385, 285);
		Wait(0.4f);
		Assert.Equal(5, Settings.bulletCount);
		Assert.Equal(new[] { "Level1" }, Host.loadedScenes);
		Frames(1);
		Tap(445, 285);
		// From the pause menu, (240, 110) goes to mainMenu.
		Tap(240, 110);
		Wait(0.4f);
		Assert.Equal(new[] { "mainMenu" }, Host.loadedScenes);
	}

	[Fact]
	public void OutOfAmmunitionThePauseMenuOffersRestart()
	{
		StartLevel();
		Wait(3);
		// Only one ball and no fireballs or triple balls remain; once it ends, the pause menu is
		// not up at 3 seconds and is up by 4.
		Settings.bulletCount = 1;
		Settings.fireBulletCount = 0;
		Settings.tripleBulletCount = 0;
		Fire();
		Hit("Spikes");
		Wait(3);
		Assert.False(PauseMenu.isGamePaused);
		Wait(1);
		Assert.True(PauseMenu.isGamePaused);
		// This menu shows Restart and GUI_PauseMenu_textFiled instead of Continue, and a tap at
		// (240, 170), where Continue sat before, now reloads Level1 with 5 balls.
		Assert.True(Get<GUITexture>("GUI_PauseMenu_Restart").enabled);
		Assert.True(Get<GUITexture>("GUI_PauseMenu_textFiled").enabled);
		Assert.False(Get<GUITexture>("GUI_PauseMenu_Continue").enabled);
		Tap(240, 170);
		Wait(0.4f);
		Assert.Equal(new[] { "Level1" }, Host.loadedScenes);
		Frames(1);
		Assert.Equal(5, Settings.bulletCount);
	}

	[Fact]
	public void HeroAndHandFramesFollowTheCursor()
	{
		StartLevel();
		Wait(1);
		PackedSprite body = Get<PackedSprite>("Hero_Animation"), hand = Get<PackedSprite>("Hero_Hand");
		// At rest, body and hand show frames 24 and 23; held at the right side, both fall below 20
		// and 18 and the hand turns about y only.
		Assert.Equal(24, body.curFrame);
		Assert.Equal(23, hand.curFrame);
		Hold(470, 200, 3);
		Assert.True(body.curFrame < 20, "body frame " + body.curFrame);
		Assert.True(hand.curFrame < 18, "hand frame " + hand.curFrame);
		Quaternion turn = Find("Hero_Hand").transform.rotation;
		Assert.True(turn.y > 0.2f, "the hand turns right");
		Assert.Equal(0, turn.x);
		Assert.Equal(0, turn.z);
		SuperSprite decoration = Get<SuperSprite>("decoration");
		Assert.Equal("move", decoration.GetCurAnim().name);
		Assert.Equal(0, Get<PackedSprite>("decoration").curFrame);
	}

	[Fact]
	public void HighDensityScreensGetBeautifulQualityAndDoubledGui()
	{
		// A 960 by 640 screen at 326 dpi gives Beautiful quality, the fire button's inset at (800,
		// 20, 140, 140) and the retina font.
		Host.SetScreen(960, 640, 326);
		StartLevel();
		Wait(1);
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
		Assert.Equal(new Rect(800, 20, 140, 140), Get<GUITexture>("GUI_Fire").pixelInset);
		Assert.Equal("retina", Find("GUI_TextBuletCount").guiText.font.name);
		// Back at 480 by 320 and 163 dpi, the level select uses Good quality and an orthographic
		// size of 30.
		Host.SetScreen(480, 320, 163);
		Load("levelSelect");
		Frames(1);
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
		Assert.Equal(30, Camera.main.orthographicSize);
	}

	[Fact]
	public void SceneryDoesWhatItsScriptsSay()
	{
		StartLevel();
		Vector3 fly = Find("fly").transform.position;
		Assert.Equal(0, Find("Block").transform.position.y);
		Fire();
		Wait(0.5f);
		Hit("Spikes");
		GameObject cloud = Host.SceneObjects().First(g => g.name == "Cloud(Clone)");
		Fire();
		Wait(0.5f);
		// The first shot's cloud still exists about half a second into the second shot and is gone
		// a second after its hit, while other clouds remain.
		Assert.True(cloud);
		Hit("Spikes");
		Wait(1);
		Assert.False(cloud);
		Assert.True(Count("Cloud(Clone)") > 0);
		// Spikes leave no explosion.
		Assert.Equal(0, Count("Explosion(Clone)"));
		Assert.NotEqual(fly, Find("fly").transform.position);
		// The fly wanders but stays within 1.8 units of its start.
		Assert.InRange(Vector3.Distance(fly, Find("fly").transform.position), 0, 1.8f);
		Assert.Equal("sway", Get<PackedSprite>("grass").GetCurAnim().name);
		// statSmoke starts the smoke emitter, PlayAnimationClip plays the ninja's walk, and a
		// controller hit on the Wall logs its fixed message.
		Find("Hero_Animation").SendMessage("statSmoke", 1f);
		Assert.True(Get<ParticleEmitter>("smoke").emit);
		Find("ninja").SendMessage("PlayAnimationClip", "walk");
		Assert.True(Find("ninja").animation.isPlaying);
		Find("Wall").SendMessage("OnControllerColliderHit", new ControllerColliderHit());
		Assert.Contains("test555555555555", log);
		// A tap removes the help screen.
		Tap(240, 160);
		Frames(1);
		Assert.Null(Find("helpScreen"));
		Load("mainMenu");
		Material text = Find("tapToStart").guiText.material;
		// The menu's tapToStart text fades below 0.2 alpha within six frames and back above 0.8 in
		// six more.
		Frames(6);
		Assert.True(text.color.a < 0.2f);
		Frames(6);
		Assert.True(text.color.a > 0.8f);
	}

	class VectorNear : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		/// <summary>
		/// Vectors count as equal within 0.1 units; the constant hash leaves every decision to
		/// Equals.
		/// </summary>
		public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.1f; }
		public int GetHashCode(Vector3 v) { return 0; }
	}
}
