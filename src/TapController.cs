/*
 * Drives the level's camera rig and single-pointer input: this object's position and the camera's
 * orthographic size each ease toward two target fields, cameraPosition and curOrthographicSize,
 * which the rest of the class writes. Update first lets a timed view mode set those targets
 * (start-up sweep to the cannon, following the last bullet, level complete, level failed) or, when
 * none is active, eases back to the view saved at the moment of the shot. It then runs a finger
 * state machine that turns a two-finger spread into zoom, clamps the target to the field, smooths
 * toward it, and finally calls CharacterControl. CharacterControl handles one touch or the mouse:
 * it pans at screen edges, places the cursor, and fires or opens menus only when a press starts
 * and ends on the same button. Start must run first, because it caches the camera and the buttons
 * and resets the level's counters in Settings.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TapController : MonoBehaviour {
	
	/* ============================================================================================
	 * Constants for camera control
	 * ======================================================================================== */
	public int defaultBulletCount = 10;
	/// <summary>
	/// These defaults are copied into Settings in Start, so each level start resets the shared ammo
	/// and bullet counters.
	/// </summary>
	public int defaultFireBulletCount = 0;
	public int defaultTripleBulletCount = 0;
	public int defaultBulletBumpCount = 5;
	public int defaultBulletLifeTime = 5;
	/// <summary>
	/// Overwritten in Start by device type, so this initializer is never the value used in play.
	/// </summary>
	private float moveRate = 0.9f;
	/// <summary>
	/// Pixel change in the distance between two fingers, measured from where they first touched,
	/// that is needed before WaitingForMovement turns into ZoomingCamera.
	/// </summary>
	public float zoomEpsilon = 25;
	public float zoomRate = 1.5f;
	private float minimumDistanceToMove = 7;
	/// <summary>
	/// Seconds a lone finger must stay down, unless it lifts sooner, before WaitingForSecondTouch
	/// gives way to MovingCharacter.
	/// </summary>
	public float minimumTimeUntilMove = .25f;
	/// <summary>
	/// CameraControl keeps curOrthographicSize strictly between these two sizes; Start adds 2 to
	/// the maximum on iPad devices.
	/// </summary>
	public int minZoomSize = 14;
	public int maxZoomSize = 27;
	
	
	/* ============================================================================================
	 * UI Game Objects
	 * ======================================================================================== */
	public Transform cursorObj;			//Hint text obj find the target
	public GUITexture fireButton;		//Ball fire button
	private GUITexture fireBallButton;	//Ball fire button
	private GUITexture tripleBallButton;	//Triple fire button
	private GUITexture restartLevelButton; // restart button
	
	public GameObject bulletObject;		//bullet prefab
	public GameObject fireBulletObject; 		//fireBullet prefab
	public Transform fireFrom;			//Cannon point
	public Transform gameFieldObjects;	//Game Field Root Object
	private GUITexture menuButton;		//Pause menu show button
	private RaycastHit hit;
	private bool isCameraShake = false;
	
	public GameObject cameraObject;

	/// <summary>
	/// Target size that Update eases cam.orthographicSize toward with SmoothDamp; zoom and view
	/// modes write only this.
	/// </summary>
	private float curOrthographicSize;	//temporary var to save current orthographicSize
	private bool isNeedRelocateCursor = false; 

	
	/* ============================================================================================
	 * Temporary variables for camera and cursor move
	 * ======================================================================================== */	
	private bool newCursorPointSpecified = false;		//new Cursor position specified by user
	private Vector3 newCursorPoint;						//new cursor point in world coordinate
	private Vector3 prevTouchWorldPoint;				//prev touch point in world coordinate
	private Vector2 newCursorPointTouch;				//new Cursor position specified by user touch point
	private Vector3 camInitPos;
	
	private Camera cam;

	
	/* ===========================================================
	 * Variables for touch control
	 * ========================================================= */
	private ControlState state = ControlState.WaitingForFirstTouch;
	/// <summary>
	/// Finger ids of the first and second tracked fingers; ResetControlState sets both to -1 to
	/// mean none.
	/// </summary>
	private int[] fingerDown = new int[2];
	private Vector2[] fingerDownPosition = new Vector2[2];
	/// <summary>
	/// Frame in which each finger was recorded, used to spot a finger released and pressed again
	/// within one frame.
	/// </summary>
	private int[] fingerDownFrame = new int[2];
	private float firstTouchTime;
	
	/// <summary>
	/// Only the x component is used, as the SmoothDamp velocity store for the orthographic size.
	/// </summary>
	private Vector3 moveVelocity = Vector3.zero;
	/// <summary>
	/// Target position that Update clamps to the field and then lerps this transform toward each
	/// frame.
	/// </summary>
	private Vector3 cameraPosition = Vector3.zero;
	private float orthographicSizeChangeSpeed = 0.2f;
	private int positionChangeSpeed = 10;
	
	/// <summary>
	/// Each of these timers is -1 when inactive and otherwise holds a Time.time deadline. At
	/// start-up, this one expires after 1.5 s, then the setter below opens a 1.1 s window during
	/// which the camera is held on the cannon.
	/// </summary>
	private float startUpPositionDealy = -1;
	private float startUpPositionDealySetter = -1;	
	/// <summary>
	/// Opened for 0.5 s once a fired bullet is gone, so the view modes keep running briefly before
	/// the camera restores.
	/// </summary>
	private float afterBuletExplodeDealy = -1;
	private float levelFailedDealy = -1;

	private AudioClip clickSound = null;
	private AudioClip cursorMoveSound = null;
	private AudioClip gogogo = null;

		
	/// <summary>
	/// Record which button the current press began on; an action fires only if the release is over
	/// that same button.
	/// </summary>
	public bool ifFireButtonHit_began = false;
	public bool ifMenuButtonHit_began = false;
	public bool ifFireBallButtonHit_began = false;
	public bool ifTripleBallButtonHit_began = false;
	public bool ifReloadLevelButtonHit_began = false;
	/// <summary>
	/// True between presses, so the next CharacterControl call treats its position as a fresh
	/// press.
	/// </summary>
	public bool isTouchEnded = true;
	
	public Vector3 tempCurCursorPos;
	
	/* ===========================================================
	 * TouchControl functions
	 * ========================================================= */
	
	public void Start() {
		
		ExternalFunctions.HideAds();
		Settings.applyQuality();
		
		ExternalFunctions.TrackTimedEvent("Level " + Settings.curLevel, false);
		
		// iPads get a slower edge pan; every other device gets 3.9.
		if(Settings.getDeviceType() == iPhoneGeneration.iPad1Gen || Settings.getDeviceType() == iPhoneGeneration.iPad2Gen){
			moveRate = 0.7f;
			minimumDistanceToMove = 5;
		}else{
			moveRate = 3.9f;
			minimumDistanceToMove = 7;
		}
		clickSound = (AudioClip)Resources.Load("Audio/GameField/click");
		cursorMoveSound = (AudioClip)Resources.Load("Audio/GameField/cursorMove");
		
		
		// Legacy shortcut to the Camera component on cameraObject.
		cam = cameraObject.camera;	
		
		// Starts the start-up sequence: 1.5 s idle, then the window that centres on the cannon.
		startUpPositionDealy = Time.time + 1.5f;
		startUpPositionDealySetter = -1;
		
		// Moves the rig over the field root's x and z and keeps its own height.
		float gameObjectsWidth = gameFieldObjects.position.x;
			
		Vector3 temp1 = this.transform.position;
		temp1.x = gameObjectsWidth;
		this.transform.position = temp1;
		
		float gameObjectsHeight = gameFieldObjects.position.z;
		
		Vector3 temp2 = this.transform.position;
		temp2.z = gameObjectsHeight;
		this.transform.position = temp2;
		
		
		// Begins fully zoomed out; the iPad adjustment below adds 2 more.
		cam.orthographicSize = maxZoomSize;
		cameraPosition = this.transform.position;
		
		Settings.bulletCount = defaultBulletCount;
		Settings.fireBulletCount = defaultFireBulletCount;
		Settings.tripleBulletCount = defaultTripleBulletCount;
		Settings.bulletBumpCount = defaultBulletBumpCount;
		Settings.bulletLifeTime = defaultBulletLifeTime;
		// Refreshes the ammo display after the counters above have been reset.
		Bullet.updateBulletCountGUI();
		
		GameObject temp;
		
		
		temp = GameObject.Find("GUI_Text_LevelCount");
		temp.guiText.text = Settings.curLevel + "";
		
		
		// The menu, fire-ball, triple and restart buttons are looked up by object name and are
		// left null if no object is found.
		temp = GameObject.Find("GUI_Menu");
		if(temp)
			menuButton = temp.guiTexture;
		
		temp = GameObject.Find("GUI_FireBallButton");
		if(temp)
			fireBallButton = temp.guiTexture;
		
		temp = GameObject.Find("GUI_Fire3Bullet");
		if(temp)
			tripleBallButton = temp.guiTexture;
		
		temp = GameObject.Find("GUI_RestartBtn");
		if(temp)
			restartLevelButton = temp.guiTexture;
		
		
		//Cache it
		camInitPos = this.transform.position;
		
		// On iPads both the current size and the maximum grow by 2, so the zoom clamp in
		// CameraControl also allows the larger view.
		if(Settings.getDeviceType() == iPhoneGeneration.iPad1Gen || Settings.getDeviceType() == iPhoneGeneration.iPad2Gen){
			cam.orthographicSize = cam.orthographicSize + 2;
			maxZoomSize = maxZoomSize + 2;
		}

		
		// Target equals the current size, so no zoom animation plays at start.
		curOrthographicSize = cam.orthographicSize;
		tempCurCursorPos = cursorObj.transform.position;
		ResetControlState();
	}

	public void OnEndGame(){
		// With the component disabled, Update stops, so both the camera and button input freeze.
		this.enabled = false;
	}
	
	/// <summary>
	/// The previous finger positions are rebuilt by subtracting deltaPosition. Example: fingers now
	/// 300 px apart and 280 px the frame before give diff 20; with zoomRate 1.5 and deltaTime 0.02
	/// that makes zoomValue 0.6, so spreading the fingers shrinks the size, which zooms in. A step
	/// that would leave the bounds is dropped whole rather than clamped.
	/// </summary>
	public void CameraControl(Touch touch0, Touch touch1) {
		// Camera control
		
		if (state == ControlState.ZoomingCamera) {
			// Shorter SmoothDamp time, so pinch zoom follows the fingers closely.
			orthographicSizeChangeSpeed = 0.1f;
			float currentFingerDistance = (touch1.position - touch0.position).magnitude;
			float prevFingerDistance = (touch1.position - touch1.deltaPosition - (touch0.position - touch0.deltaPosition)).magnitude;
			float diff = currentFingerDistance - prevFingerDistance;
			float zoomValue = diff * zoomRate * Time.deltaTime;
			if((curOrthographicSize - zoomValue > minZoomSize) && (curOrthographicSize - zoomValue < maxZoomSize)){
				curOrthographicSize -= zoomValue;
			}

		}
	}

	/// <summary>
	/// Orthographic size is half the view height, so half-width is size times aspect, and the world
	/// z axis plays the role of screen height. Field edges are the root's position plus or minus
	/// half its localScale. Example: a field at x 0 with scale 60 has edges at -30 and 30; size 20
	/// at aspect 1.5 gives half-width 30, so a target at x 5 puts the right edge at 35, and x is
	/// pulled back to 0.
	/// </summary>
	public void keepCameraInsizeField(){
		float cameraWidth = cam.orthographicSize * cam.aspect;
		float cameraHeight = cam.orthographicSize;
		
		
		// If the view is wider than the field on both sides, centre it instead of pushing against
		// either edge.
		if((cameraPosition.x - cameraWidth < gameFieldObjects.position.x - gameFieldObjects.localScale.x/2) && (cameraPosition.x + cameraWidth > gameFieldObjects.position.x + gameFieldObjects.localScale.x/2))
		{
			cameraPosition.x = gameFieldObjects.position.x;
		}
		else
		{
			if(cameraPosition.x - cameraWidth < gameFieldObjects.position.x - gameFieldObjects.localScale.x/2)
				cameraPosition.x = gameFieldObjects.position.x - gameFieldObjects.localScale.x/2 + cameraWidth;
			if(cameraPosition.x + cameraWidth > gameFieldObjects.position.x + gameFieldObjects.localScale.x/2)
				cameraPosition.x = gameFieldObjects.position.x + gameFieldObjects.localScale.x/2 - cameraWidth;
		}
		

		if((cameraPosition.z - cameraHeight < gameFieldObjects.position.z - gameFieldObjects.localScale.z/2) && (cameraPosition.z + cameraHeight > gameFieldObjects.position.z + gameFieldObjects.localScale.z/2))
		{
			cameraPosition.z = gameFieldObjects.position.z;
		}
		else
		{
			if(cameraPosition.z - cameraHeight < gameFieldObjects.position.z - gameFieldObjects.localScale.z/2)
				cameraPosition.z = gameFieldObjects.position.z - gameFieldObjects.localScale.z/2 + cameraHeight;
			
			if(cameraPosition.z + cameraHeight > gameFieldObjects.position.z + gameFieldObjects.localScale.z/2)
				cameraPosition.z = gameFieldObjects.position.z + gameFieldObjects.localScale.z/2 - cameraHeight;
		}
	}
	
	
	
	
	/// <summary>
	/// Handles a single pointer, either the mouse when Settings.isMouseControl is set or touch 0,
	/// and runs every frame after the camera update.
	/// </summary>
	public void CharacterControl() {
		// Character control
		
		Vector2 position;
		Vector2 movement;
		
		position = new Vector2();
		movement = new Vector2();
		
		
		bool isTouchPhaseEnded = false;
		bool isTouchPhaseBegan = false;
		int touches = Input.touchCount;
		
		// isMouseDown changes only on press and release frames, so it stays true while the button
		// is held.
		if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0))
		if(Settings.isMouseControl){
			
			if(Input.GetMouseButtonDown(0))
				isMouseDown = true;
			if(Input.GetMouseButtonUp(0))
				isMouseDown = false;
		}
		
		//Process mouse control
		if(Input.GetMouseButtonUp(0) || isMouseDown)
		if(Settings.isMouseControl){
			touches = 1;
			state = ControlState.MovingCharacter;
		}
		
		
		if (touches == 1 && state == ControlState.MovingCharacter) {    
			// Single touch
			
			Touch touch;
			
			if((Input.GetMouseButtonUp(0) || isMouseDown) && Settings.isMouseControl){				
				isTouchPhaseEnded = !isMouseDown;
				isTouchPhaseBegan = false;
				position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				movement = new Vector2(position.x - prevMouse_touch_position.x, position.y - prevMouse_touch_position.y);
				prevMouse_touch_position = position;
			}else{
				touch = Input.GetTouch(0);
				isTouchPhaseEnded = touch.phase == TouchPhase.Ended;
				isTouchPhaseBegan = touch.phase == TouchPhase.Began;
				position = new Vector2(touch.position.x, touch.position.y);
				movement = new Vector2(touch.deltaPosition.x, touch.deltaPosition.y);
			}
			
			
			GUITexture gt;
			//Handle finger movements based on touch phase
			
			if(isTouchEnded)
			{//it's to make touch control like mouse control
				
				isTouchEnded = false;
				ifFireButtonHit_began = fireButton.HitTest(position);
				ifMenuButtonHit_began = menuButton.HitTest(position);
				ifFireBallButtonHit_began = Settings.fireBulletCount > 0 ? fireBallButton.HitTest(position) : false;
				ifTripleBallButtonHit_began = Settings.tripleBulletCount > 0 ? tripleBallButton.HitTest(position) : false;
				ifReloadLevelButtonHit_began = restartLevelButton.HitTest(position);				
			}
			
			if(isTouchPhaseEnded)
				isTouchEnded = true;
			
			// Hit tests against the pointer's current position; fire-ball and triple only count
			// while their ammo is above zero.
			gt = fireButton;
			bool ifFire_hit = gt.HitTest(position);
			gt = menuButton;
			bool ifMenu_hit = gt.HitTest(position);
			gt = fireBallButton;
			bool ifFireBall_hit = Settings.fireBulletCount > 0 ? gt.HitTest(position) : false;
			gt = tripleBallButton;
			bool ifTripleBall_hit = Settings.tripleBulletCount > 0 ? gt.HitTest(position) : false;
			gt = restartLevelButton;
			bool ifReloadLevel_hit = gt.HitTest(position);
			
			
			// This else-if binds to the button test, so release actions run only when the pointer
			// is over a button and the frame is not a began frame. A drag anywhere else pans the
			// view and moves the cursor.
			if(!isTouchPhaseBegan)	//not touch began
			if( !ifFire_hit
			   && !ifMenu_hit
			   && !ifFireBall_hit
			   && !ifTripleBall_hit
			   && !ifReloadLevel_hit)
			{
				// 40 px edge band. The pan speed is 10 × moveRate units per second, for example 39
				// units per second when moveRate is 3.9.
				int moveBoundHeight = 40;
				int moveMultiplayer = 10;
				
				if(position.x < moveBoundHeight)
				{
					cameraPosition.x -= moveMultiplayer * moveRate * Time.deltaTime;
					print("move left");
				}				
				
				if(position.x > Screen.width - moveBoundHeight)
				{
					cameraPosition.x += moveMultiplayer * moveRate * Time.deltaTime;
					print("move right");
				}
				
				if(position.y < moveBoundHeight)
				{
					cameraPosition.z -= moveMultiplayer * moveRate * Time.deltaTime;
					print("move down");
				}
				
				if(position.y > Screen.height - moveBoundHeight)
				{
					cameraPosition.z += moveMultiplayer * moveRate * Time.deltaTime;
					print("move up");
				}
				
				//Project touch position to the floor
				Vector3 tempTouchPos = position;
				
				//Restore upper offset for orientation
				if(Settings.getDeviceType() == iPhoneGeneration.iPhone4)
				{
					// Shifts the projected screen point 60 px left and up on iPhone4, and 30 px on
					// other devices.
					tempTouchPos.x -= 60;
					tempTouchPos.y += 60;
				}else{
					tempTouchPos.x -= 30;
					tempTouchPos.y += 30;
				}
				
				
				
				// Takes the point 177 units along the ray from the main camera, then forces the
				// cursor's height to 4 whatever that point's y is.
				Ray ray = Camera.main.ScreenPointToRay(tempTouchPos);
				Vector3 touchWorldPoint = ray.GetPoint(177);
				
				cursorObj.transform.position = touchWorldPoint;
				int cursorPosY = 4;
				Vector3 tempCursorPos = cursorObj.transform.position;
				tempCursorPos.y = cursorPosY;
				cursorObj.transform.position = tempCursorPos;
			}
			else if(isTouchPhaseEnded) {	//touch ended
				// Each action needs both the began flag and a current hit, so sliding onto a
				// button and releasing there does nothing.
				if(ifFire_hit && ifFireButtonHit_began)
				{
					Bullet.fireBullet(bulletObject, fireFrom);
				}
				
				if(ifFireBall_hit && ifFireBallButtonHit_began)
				{
					Bullet.fireFireBullet(fireBulletObject, fireFrom);
				}
				
				if(ifTripleBall_hit && ifTripleBallButtonHit_began)
				{
					Bullet.fireTripleBullet(bulletObject, fireFrom);
				}
				
				if(ifMenu_hit && ifMenuButtonHit_began)
				{
					AudioSource.PlayClipAtPoint(clickSound, transform.position);
					PauseMenu.showPauseMenu();
				}
				if(ifReloadLevel_hit && ifReloadLevelButtonHit_began)
				{
					AudioSource.PlayClipAtPoint(clickSound, transform.position);
					StartCoroutine(Settings.processRestartLevel());
				}
			}
		}
	}
	
	/// <summary>
	/// On the first call after a shot, while isRestoredFromFireView is still true, saves the
	/// current view for later restoration and picks a zoom: the whole field for a triple shot, size
	/// 20 otherwise. Later calls follow the last bullet's x and z, but not for a triple shot.
	/// </summary>
	public void processFireView(){
		if(isRestoredFromFireView){
			isRestoredFromFireView = false;
			prevOrthographicSize = curOrthographicSize;
			prevCameraPosition = cameraPosition;
			orthographicSizeChangeSpeed = 0.5f;
			positionChangeSpeed = 5;
			if(Bullet.lastBulletObjectType == BULLET_TYPE.BT_3BALL){
				curOrthographicSize = maxZoomSize;
				cameraPosition.x = gameFieldObjects.position.x;
				cameraPosition.z = gameFieldObjects.position.z;
			}else{
				curOrthographicSize = 20;
			}
		}else{
			if(Bullet.lastBulletObjectType != BULLET_TYPE.BT_3BALL && Bullet.lastBulletObject != null){
				cameraPosition.x = Bullet.lastBulletObject.transform.position.x;
				cameraPosition.z = Bullet.lastBulletObject.transform.position.z;
			}
		}
			
	}
	
	public void processLevelCompleteView(){
		curOrthographicSize = 20;
		orthographicSizeChangeSpeed = 0.5f;
		positionChangeSpeed = 3;
		cameraPosition.x = fireFrom.position.x;
		cameraPosition.z = fireFrom.position.z;
	}
	
	/// <summary>
	/// The 3-second deadline set here makes Update show the pause menu once it passes.
	/// </summary>
	public void processLevelFailedView(){
		curOrthographicSize = maxZoomSize;
		orthographicSizeChangeSpeed = 0.5f;
		positionChangeSpeed = 3;
		cameraPosition.x = gameFieldObjects.position.x;
		cameraPosition.z = gameFieldObjects.position.z;
		levelFailedDealy = Time.time + 3;
	}
	
	public void processStartUpView(){
		
		curOrthographicSize = 20;
		if(Settings.getDeviceType() == iPhoneGeneration.iPad1Gen || Settings.getDeviceType() == iPhoneGeneration.iPad2Gen){
			curOrthographicSize = curOrthographicSize + 2;
		}
		
		orthographicSizeChangeSpeed = 0.5f;
		positionChangeSpeed = 3;
		cameraPosition.x = fireFrom.position.x;
		cameraPosition.z = fireFrom.position.z;
	}
	
	/// <summary>
	/// Runs only when no view mode is active. It eases back to the view saved at the shot and marks
	/// the restore finished once this transform is within 0.1 of the saved x and y. With all three
	/// ammo counters at zero it switches to the failed view, whose timer keeps Update in the
	/// view-mode branch from the next frame.
	/// </summary>
	public void processRestoreFromFireView(){
		if(!isRestoredFromFireView){
			positionChangeSpeed = 2;
			
			curOrthographicSize = prevOrthographicSize;
			cameraPosition = prevCameraPosition;
			
			float offset = 0.1f;
			if(this.transform.position.x < prevCameraPosition.x + offset)
			if(this.transform.position.x > prevCameraPosition.x - offset)
			if(this.transform.position.y < prevCameraPosition.y + offset)
			if(this.transform.position.y > prevCameraPosition.y - offset)
				isRestoredFromFireView = true;
			
			if(Settings.bulletCount == 0 && Settings.fireBulletCount == 0 && Settings.tripleBulletCount == 0)
				processLevelFailedView();
		}
	}
	
	/// <summary>
	/// Starts true so that the first shot takes a snapshot of the view.
	/// </summary>
	private bool isRestoredFromFireView = true;
	private float prevOrthographicSize;
	private Vector3 prevCameraPosition;
	private float prevOrthographicSizeChangeSpeed = 0.2f;
	private int prevPositionChangeSpeed = 10;
	/// <summary>
	/// Cleared while a bullet is in flight and set again once the 0.5 s after-explosion delay runs
	/// out.
	/// </summary>
	private bool isBulletExpodeProcessed = true;
	
	public Vector2 prevMouse_touch_position;
	/// <summary>
	/// Each shake is one full sine period and its amplitude is multiplied by 0.5 after each, giving
	/// 1.8, 0.9 and 0.45 over three shakes.
	/// </summary>
	private float startingShakeDistance = 1.8f;
	private float decreasePercentage = 0.5f;
	private float shakeSpeed = 55;
	private int numberOfShakes = 3;


	public bool isStartMoving;
	public bool isMouseDown = false;
	/// <summary>
	/// Order each frame: choose the view targets, run finger tracking and zoom, clamp, smooth, then
	/// handle buttons and cursor with CharacterControl.
	/// </summary>
	public void Update () {
		
		if(PauseMenu.isGamePaused || isCameraShake) return;
		
		// When the bullet is gone and its explosion has not yet been handled, opens the 0.5 s
		// delay once.
		if(!Bullet.isBulletFired() && !isBulletExpodeProcessed && afterBuletExplodeDealy == -1){
			afterBuletExplodeDealy = Time.time + 0.5f;
		}
		
		bool isViewProcessed = false;
		
		// While the start-up setter window is open, keep the target on the cannon.
		if(startUpPositionDealy == -1 && startUpPositionDealySetter != -1){
			cameraPosition.x = fireFrom.position.x;
			cameraPosition.z = fireFrom.position.z;
		}
		
		if(Bullet.isBulletFired() || Settings.isLevelComplete || startUpPositionDealy != -1 || startUpPositionDealySetter != -1 || afterBuletExplodeDealy != -1 || levelFailedDealy != -1){
			isViewProcessed = true;
			
			
			if(Bullet.isBulletFired()){
				isBulletExpodeProcessed = false;
				processFireView();
			}
			if(Settings.isLevelComplete){
				processLevelCompleteView();
			}
			
			
			// The first start-up deadline has passed, so open the 1.1 s setter window.
			if(startUpPositionDealy != -1 && Time.time > startUpPositionDealy){
				startUpPositionDealy = -1;
				startUpPositionDealySetter = Time.time + 1.1f;
			}
			
			if(startUpPositionDealySetter != -1 && Time.time > startUpPositionDealySetter){
				startUpPositionDealy = -1;
				startUpPositionDealySetter = -1;
			}
			
			
			// && binds before ||, so this runs whenever the setter window is open.
			if(startUpPositionDealy != -1 && startUpPositionDealy< Time.time || startUpPositionDealySetter != -1){
				processStartUpView();
			}
			
			if(afterBuletExplodeDealy != -1 && Time.time > afterBuletExplodeDealy){
				isBulletExpodeProcessed = true;
				afterBuletExplodeDealy = -1;
			}
			
			if(levelFailedDealy != -1 && Time.time > levelFailedDealy){
				levelFailedDealy = -1;	
				PauseMenu.showPauseMenu();	
			}
		}else{
			processRestoreFromFireView();
		}
		
		
		// With no touches the state machine resets. Otherwise it moves on from first finger to
		// second finger to movement to zoom, and more than one stage can pass in the same frame.
		int touches = Input.touchCount;
		if (touches == 0) {
			ResetControlState();
		}else{
			Touch touch = new Touch();
			Touch[] splitTouches = Input.touches;
			Touch touch0 = new Touch();
			Touch touch1 = new Touch();
			bool touch0OK = false;
			bool touch1OK = false;
			
			if (state == ControlState.WaitingForFirstTouch) {
				int i = 0;
				while (i < touches) {	// Find first finger with a valid phase
					touch = splitTouches[i];
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
						// Advance state
						state = ControlState.WaitingForSecondTouch;
						firstTouchTime = Time.time;
						fingerDown[0] = touch.fingerId;
						fingerDownPosition[0] = touch.position;
						fingerDownFrame[0] = Time.frameCount;
						break;
					}
					i++;
				}
			}
			
			// A second distinct finger moves on to WaitingForMovement. A lone first finger becomes
			// MovingCharacter once it has been held past minimumTimeUntilMove or is lifted.
			if (state == ControlState.WaitingForSecondTouch) {
				int i = 0;
				while (i < touches) {	// Find second valid finger
					touch = splitTouches[i];
					if (touch.phase != TouchPhase.Canceled) {
						// Second finger is down
						if (touches >= 2 && touch.fingerId != fingerDown[0]) {
							// Advance state
							state = ControlState.WaitingForMovement;
							fingerDown[1] = touch.fingerId;
							fingerDownPosition[1] = touch.position;
							fingerDownFrame[1] = Time.frameCount;
							break;
						} else if (touches == 1) {
							Vector2 movement = touch.position - fingerDownPosition[0];
							
							if(touch.fingerId == fingerDown[0])
							if(Time.time > firstTouchTime + minimumTimeUntilMove || touch.phase == TouchPhase.Ended)
							{
								state = ControlState.MovingCharacter;
								break;
							}
						}
					}
					i++;
				}
			}
			
			if (state == ControlState.WaitingForMovement) {
				// Find new finger
				int i = 0;
				while (i < touches) {
					touch = splitTouches[i];
					if (touch.phase == TouchPhase.Began) {
						// Same finger id pressed again in the frame it was recorded, so take its
						// new data.
						if (touch.fingerId == fingerDown[0] && fingerDownFrame[0] == Time.frameCount) {
							// New touch for first finger. Finger was released and pressed in same frame. Update values
							touch0 = touch;
							touch0OK = true;
						} else if (touch.fingerId != fingerDown[0] && touch.fingerId != fingerDown[1]) {
							// Second finger is down
							fingerDown[1] = touch.fingerId;
							touch1 = touch;
							touch1OK = true;
						}
					}
					if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended) {
						if (touch.fingerId == fingerDown[0]) {
							touch0 = touch;
							touch0OK = true;
						} else if (touch.fingerId == fingerDown[1]) {
							touch1 = touch;
							touch1OK = true;
						}
					}
					i++;
				}
				
				if (touch0OK) {
					if (touch1OK) {
						// Check for zoom
						Vector2 lastTouchVector = fingerDownPosition[1] - fingerDownPosition[0];
						Vector2 newTouchVector = touch1.position - touch0.position;
						
						
						
						if (state == ControlState.WaitingForMovement) {
							float deltaMagnitude = lastTouchVector.magnitude - newTouchVector.magnitude;
							
							// Advance state
							if (Mathf.Abs(deltaMagnitude) > zoomEpsilon)
								state = ControlState.ZoomingCamera;
						}
					}
				} else {
					// Touches ended
					state = ControlState.WaitingForNoFingers;
				}
			}
			
			if (state == ControlState.ZoomingCamera) {
				// Find fingers
				int i = 0;
				while (i < touches) {
					touch = splitTouches[i];
					if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended) {
						if (touch.fingerId == fingerDown[0]) {
							touch0 = touch;
							touch0OK = true;
						} else if (touch.fingerId == fingerDown[1]) {
							touch1 = touch;
							touch1OK = true;
						}
					}
					i++;
				}
				
				// Once the first finger is lost, stay in WaitingForNoFingers until all touches
				// lift and ResetControlState runs.
				if (touch0OK) {
					if (touch1OK) {
						CameraControl(touch0, touch1);
					}
				} else {
					// Touches ended
					state = ControlState.WaitingForNoFingers;
				}
			}
		}
		
		
		// The clamp uses the camera's current size, not the target, so the limits follow the view
		// as it animates.
		keepCameraInsizeField();
		
		cam.orthographicSize = Mathf.SmoothDamp(cam.orthographicSize, curOrthographicSize, ref moveVelocity.x, orthographicSizeChangeSpeed);
		
		// Moves a fraction deltaTime × speed of the remaining gap each frame; at speed 10 and 0.02
		// s that is 20%.
		this.transform.position = Vector3.Lerp(this.transform.position, cameraPosition, Time.deltaTime * positionChangeSpeed);
		
		
		CharacterControl();
	}
	
	public void ResetControlState() {
		state = ControlState.WaitingForFirstTouch;
		fingerDown[0] = -1;
		fingerDown[1] = -1;
	}
	
		
	/// <summary>
	/// Coroutine that shakes the camera's local x. Update does nothing until it ends. timer counts
	/// radians at 55 per second, so each shake lasts one 2π period, about 0.11 s, and three shakes
	/// run before x is restored to its starting value.
	/// </summary>
	public IEnumerator CameraShake() {
		isCameraShake = true;
		
		float hitTime = Time.time;
		float originalPosition = cam.transform.localPosition.x;
		int shake = numberOfShakes;
		
		float shakeDistance = startingShakeDistance;
		
		while (shake != 0) {
			float timer = (Time.time- hitTime) * shakeSpeed;
			Vector3 shakePos = cam.transform.localPosition;
			shakePos.x = originalPosition + Mathf.Sin(timer)*shakeDistance;
			cam.transform.localPosition = shakePos;
			// One full period done: restart the clock, halve the amplitude and count the shake.
			if (timer > 2.0f*Mathf.PI ) {
				hitTime = Time.time;
				shakeDistance *= decreasePercentage;
				shake--;
			}
			yield return null;
		}
		Vector3 restorePos = cam.transform.localPosition;
		restorePos.x = originalPosition;
		cam.transform.localPosition = restorePos;
		
		isCameraShake = false;
	}
}
