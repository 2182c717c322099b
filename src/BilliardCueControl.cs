/*
 * Turns touch input into rotation of a billiard cue around the white ball, animates the stroke,
 * and reports each shot through shotBallCall. Input handlers only write a per-frame angle z;
 * LateUpdate applies it as a rotation about the white ball and, online, adds it to sendZ for a
 * send at most every 0.5 seconds. shotBall pulls the cue back with drag and sets playShotFlag, and
 * playShot, run every Update, counts that down to push the cue forward, then fires the callback
 * and hides the cue. The opponent's aim arrives through getMouseMoveData, which tweens using
 * lastLocZ and needToF, and the opponent's shot through getReadToHit, which reuses the same
 * playShot countdown.
 */
using UnityEngine;
using System;
using data;
using room;

public class BilliardCueControl : MonoBehaviour {
	[SerializeField][HideInInspector] public BallView whiteBall;
	/// <summary>
	/// Pending rotation in degrees for this frame; LateUpdate applies it and resets it to 0.
	/// </summary>
	[SerializeField][HideInInspector] public float z;
	/// <summary>
	/// Running total of applied rotation, sent whole on each throttled send; only shotBall and hide
	/// reset it.
	/// </summary>
	[SerializeField][HideInInspector] public float sendZ;
	[SerializeField][HideInInspector] public bool isShow;
	[SerializeField][HideInInspector] public BallView[] ballList;
	/// <summary>
	/// Angle already applied by the remote-aim tween; setContext and itweenEnd rotate only by the
	/// difference from it.
	/// </summary>
	[SerializeField][HideInInspector] public float lastLocZ;
	public GameObject M_boll_gan;
	private float zSpeedBase = 0.1f,ball_radius = room.model.Config.BALL_RADIUS;

	public AimLineView aimLineView;	//瞄准线子项

	/// <summary>
	/// Pull-back offset from the last drag call that had isSetCurr true; shotBall uses it to size
	/// the stroke animation.
	/// </summary>
	private float currOffset;
	/// <summary>
	/// Frames left in the stroke animation; 0 means no stroke is playing.
	/// </summary>
	private int playShotFlag;
	/// <summary>
	/// Final angle of the running remote-aim tween, applied at once by itweenEnd.
	/// </summary>
	private float needToF;

	private bool isTouchBeganOnCue,isTouchBeganOnTable;
	private float touchTime;
	private Vector3 startPoint,lastPoint;
	private Vector2 touchDeltaPosition = Vector2.zero;

	// 优化发送
	private bool sendBallArming;
	[HideInInspector] public bool isForbidTableTouch;
	private static float INTERVAL_MOVING_CUE = 0.5f;

	public delegate void shotBallFunc (math.Number3D forceVec, math.Number3D hitPointVec);
	public shotBallFunc shotBallCall;

	/// <summary>
	/// Force vector of the pending shot, handed to shotBallCall when the stroke ends.
	/// </summary>
	math.Number3D tmpVec = math.Number3D.ZERO;
	/// <summary>
	/// Hit point set by setRoAimPoint, or the remote spin vector; a zero value means no spin.
	/// </summary>
	math.Number3D tmphitPointVec = math.Number3D.ZERO;

	// Use this for initialization
	void Start () {
		UIManager.RegistListener("set_target_ball", onUIManagerHandler);
	}

	void onUIManagerHandler(Elvevex.Events.IEventData<string> e) {
		switch(e.EventKey)
		{
		case "set_target_ball":
			setBallsMark();
			break;
		}
	}

	void OnDestroy(){
		UIManager.RemoveListener("set_target_ball", onUIManagerHandler);
	}
	// Update is called once per frame
	void Update ()
	{
		// Local input is read only offline or when curTurn is 1, while playShot below runs every
		// frame so remote strokes animate too.
		if (!GameConfig.isOnLineGame || GameConfig.curTurn == 1) {
			if (!isForbidTableTouch) {
				setTouchInput2 ();
			}
		}
		// 击杆移动
		playShot ();
	}

	void LateUpdate(){
		// Clicking UI, a hidden cue or a shot in progress drops any drag and discards pending
		// rotation.
		if (GameConfig.isClickUI || !isShow || GameConfig.isShutBall) {
			isTouchBeganOnTable = false;
			isTouchBeganOnCue = false;
			z = 0;
		}
		if (z != 0) {
			transform.RotateAround (whiteBall.BallPosition, Vector3.forward, z);
			if (GameConfig.isOnLineGame) {
				// 发送拨动白球数据
				sendZ += z;
				// Only one send is pending at a time, so rotations during the 0.5 s window fold
				// into sendZ; ten 1-degree frames give one send.
				delaySendMoveBallArm ();
			}
			isShowLine (true);
			z = 0;
		}
	}

	/// <summary>
	/// 添加为了后台服务器不崩溃添加的延时，每0.5秒发送一个
	/// </summary>
	private void delaySendMoveBallArm(){
		if (!sendBallArming) {
			sendBallArming = true;
			this.Invoke ("sendMoveBallArm", INTERVAL_MOVING_CUE);
		}
	}

	private void sendMoveBallArm(){
		SocketManager.Instance.Sender.sendMoveBallArm (sendZ);
		// Clearing the flag lets the next rotation schedule a new send.
		base.CancelInvoke ("sendMoveBallArm");
		sendBallArming = false;
	}

	/// <summary>
	/// 设置鼠标的控制
	/// </summary>
	void setMouseInput2 ()
	{
		Vector3 mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z - getTransformPosition ().z);
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint (mousePos);
		Vector3 cueDir = whiteBall.BallPosition - getTransformPosition ();
		if (Input.GetMouseButtonDown (0)) {
			inputStart (Input.mousePosition, cueDir, worldPoint);
		}

		if (Input.GetMouseButton (0)) {
			if (isTouchBeganOnTable || isTouchBeganOnCue) {
				inputKeeping (worldPoint, cueDir);
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			inputEnded ();
		}
	}
	/// <summary>
	/// 设置平台Touch的控制
	/// </summary>
	void setTouchInput2 ()
	{
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			// The depth is the camera's distance to the cue plane, so ScreenToWorldPoint lands on
			// the table plane rather than the camera plane.
			Vector3 mousePos = new Vector3 (touch.position.x, touch.position.y, Camera.main.transform.position.z - getTransformPosition ().z);
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint (mousePos);
			Vector3 cueDir = whiteBall.BallPosition - getTransformPosition ();
			if (touch.phase == TouchPhase.Began) {
				touchTime = 0;
				touchDeltaPosition = Vector2.zero;
				inputStart (touch.position, cueDir, worldPoint);
			} else if (touch.phase == TouchPhase.Moved) {
				if (isTouchBeganOnTable || isTouchBeganOnCue) {
					touchTime += touch.deltaTime;
					touchDeltaPosition += touch.deltaPosition;
					inputKeeping (worldPoint, cueDir);
				}
			} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				// A touch under 0.1 s and under 6 pixels of total movement counts as a tap, which
				// swings the cue toward the tapped point.
				if (touchTime < 0.1f && touchDeltaPosition.magnitude < 6) {
					if (isTouchBeganOnTable || isTouchBeganOnCue) {
						quickTurnToTarget (startPoint, cueDir, worldPoint - whiteBall.BallPosition, true);
					}

				}
				inputEnded ();
			}
		}
		
	}

	/// <summary>
	/// Sets z only on a tap: the unsigned angle between the cue and the white-ball-to-target
	/// direction, signed by which side of the cue's local y axis the start point lies; a 30-degree
	/// target on the +y side gives z = 30.
	/// </summary>
	bool quickTurnToTarget (Vector3 worldPoint, Vector3 cueDir, Vector3 targetDir, bool isDoubleTap = false)
	{
		DebugUtils.Log ("quickTurnToTarget");
		if (isDoubleTap) {
			Vector3 localPos = transform.InverseTransformPoint (worldPoint);
			if (localPos.y > 0) {
				z = Vector3.Angle (cueDir, targetDir);
			} else {
				z = -Vector3.Angle (cueDir, targetDir);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The cue drag mode needs the first hit to be the cue and the ray to also reach the table, a
	/// ball or a pocket; any hit named WhiteBallClickArea clears it and stops the scan, whatever
	/// the hit order. Table mode needs the first hit to be one of those.
	/// </summary>
	void inputStart (Vector2 inputPoint, Vector3 cueDir, Vector3 worldPoint)
	{
		Ray ray = Camera.main.ScreenPointToRay (new Vector3 (inputPoint.x, inputPoint.y, 0));
		RaycastHit hitInfo;
		if (Physics.Raycast (ray, out hitInfo)) {
			if (hitInfo.transform.tag.Equals ("BallCue")) {
				RaycastHit[] hitInfos = Physics.RaycastAll(ray);
				foreach (RaycastHit hit in hitInfos) {
					if (hit.transform.tag.Equals("BallTable") || hit.transform.tag.Equals("Ball") || hit.transform.tag.Equals("BallBag")) {
						isTouchBeganOnCue = true;
					}

					if(hit.transform.name == "WhiteBallClickArea"){
						isTouchBeganOnCue = false;
						break;
					}
				}
			} else if (hitInfo.transform.tag.Equals ("BallTable") || hitInfo.transform.tag.Equals ("Ball") || hitInfo.transform.tag.Equals ("BallBag")) {
				isTouchBeganOnTable = true;
			}
		}
		// Without a mode the start points are left unchanged and inputKeeping does nothing.
		if (isTouchBeganOnTable || isTouchBeganOnCue) {
			startPoint = worldPoint;
			lastPoint = startPoint;
		}
	}

	void inputKeeping (Vector3 worldPoint, Vector3 cueDir)
	{
		if (isTouchBeganOnCue) {
			// In cue mode the finger is turned into cue-local space, and the angle to the
			// finger-to-ball direction, signed by the local x and y quadrant, becomes this frame's
			// rotation.
			Vector3 inputPoint = (Vector3)Input.GetTouch (0).position;
			Vector3 mousePos = new Vector3 (inputPoint.x, inputPoint.y, Camera.main.transform.position.z - getTransformPosition ().z);
			Vector3 worldPoint2 = Camera.main.ScreenToWorldPoint (mousePos);
			Vector3 cuePos = transform.InverseTransformPoint (worldPoint2);
			z = (cuePos.y > 0 ? -1 : 1) * (cuePos.x > 0 ? -1 : 1) * Vector3.Angle (whiteBall.BallPosition - getTransformPosition (), (cuePos.x > 0 ? -1 : 1) * (whiteBall.BallPosition - worldPoint2));
		} else if (isTouchBeganOnTable) {
			Vector3 deltaPos = worldPoint - lastPoint;
			// Table mode turns 0.1 degrees per world unit dragged, or 0.4 when one frame moves
			// 13.8 units or more; 5 units gives 0.5, 20 units gives 8.
			float offset = deltaPos.magnitude >= 13.8f ? zSpeedBase * 4 : zSpeedBase;
			// A positive cross-product z means the finger moved counter-clockwise around the white
			// ball, giving a positive angle.
			if (Vector3.Cross (lastPoint - whiteBall.BallPosition, worldPoint - whiteBall.BallPosition).z > 0) {
				z = deltaPos.magnitude * (offset);
			} else {
				z = -deltaPos.magnitude * (offset);
			}
			// Updating lastPoint makes the next frame measure only new movement.
			lastPoint = worldPoint;
		}
	}

	void inputEnded ()
	{
		isTouchBeganOnCue = false;
		isTouchBeganOnTable = false;
		touchTime = 0;
	}

	//是否显示瞄准线 
	public void isShowLine (bool isShow)
	{
		// On curTurn 0 the line aims at the rival's target group, otherwise at the player's own.
		if (GameConfig.curTurn == 0) {
			aimLineView.updateShow (isShow, transform.position, whiteBall.BallPosition, GameConfig.rivalTargetBall, false, GameConfig.isAimBoundLine,GameConfig.isTargetBoundLine,GameConfig.extLineLength);
		} else {
			aimLineView.updateShow (isShow, transform.position, whiteBall.BallPosition, GameConfig.myTargetBall, true, GameConfig.isAimBoundLine,GameConfig.isTargetBoundLine,GameConfig.extLineLength);
		}
	}

	// 设置目标球的效果
	public void setBallsMark ()
	{
		// If any condition fails, every ball is set false, which clears the marks; otherwise each
		// non-white ball whose group flag equals myTargetBall is marked.
		Boolean isSetMark = GameConfig.curTurn == 1 && PlayerCache.TargetBall && isShow;
		BallView ball;
		for (Int32 i = 0; i < ballList.Length; i ++) {
			ball = ballList [i];
			ball.setEnabledShootBall (isSetMark && (whiteBall.Ball.number != ball.Ball.number) && (GameConfig.myTargetBall == BallControl.getBallFlag ((Int32)ball.Ball.number)));
		}
	}

	public void show (bool isSetPos = true, bool isAnim = false)
	{
		Debug.Log ("show");
		NGUITools.SetActive (M_boll_gan, true);
		// The animated path sets isShow, the line and the marks later, when animEnd calls
		// show(true).
		if (isAnim) {
			animShowCue ();
		} else {
			if (isSetPos) {
				setPos (Vector3.zero);
			}
			isShow = true;
			isShowLine (true);
			setBallsMark ();
		}
	}

	public void setPos (Vector3 vec)
	{
		Vector3 posTmp = whiteBall.BallPosition;
		// The resting spot is two radii behind the white ball in x and lifted two radii in z.
		posTmp.x -= ball_radius * 2;
		posTmp.z += ball_radius * 2;
		transform.position = posTmp;
		transform.RotateAround (whiteBall.BallPosition, Vector3.forward, vec.z);
		//测试代码
		Quaternion tmpQuaternion = Quaternion.identity;
		tmpQuaternion.eulerAngles = vec;
		// The rotation is then overwritten with vec's absolute Euler angles, while the position
		// keeps the orbit from RotateAround.
		transform.rotation = tmpQuaternion;
		isShowLine (true);
	}

	//祈祷防守动作
	private void getAngles ()
	{
		Int32 count = ballList.Length - 1;
		Int32 index = -1;
		float distance = 100000;
		float sqrDistance = 0;
		for (; count >= 0; count--) {
			//境界球不控制
			if ((ballList [count].Ball.number != 0) && (ballList [count].Ball.state != room.model.LogicalBall.nSTATE_POCKETED)) {
				if (GameConfig.myTargetBall == 0 || (BallControl.getBallFlag ((Int32)ballList [count].Ball.number) == GameConfig.myTargetBall)) {
					if (CueEngine.JudgeTwoBallDirectImpact (whiteBall.Ball, ballList [count].Ball)) {
						sqrDistance = (this.whiteBall.transform.position - this.ballList [count].transform.position).sqrMagnitude;
						if (distance > sqrDistance) {
							distance = sqrDistance;
							index = count;
						}
					}
				}
			}
		}

		if (index != -1) {
			Vector3 v3 = this.ballList [index].BallPosition - this.whiteBall.transform.position;
			Vector3 v4 = this.whiteBall.transform.position - this.getTransformPosition ();
			if (Vector3.Cross (v4, v3).z > 0) {
				this.z = Vector3.Angle (v4, v3);
			} else {
				this.z = -Vector3.Angle (v4, v3);
			}
		}
		/* 取最近的  忽略进袋*/
	}

	public void hide ()
	{
		// Clearing playShotFlag, sendZ and z stops any stroke or pending rotation; setBallsMark
		// after isShow is false clears all marks.
		NGUITools.SetActive (M_boll_gan, false);
		playShotFlag = 0;
		sendZ = 0;
		z = 0;
		isShowLine (false);
		isShow = false;
		setBallsMark ();
	}

	private Vector3 getTransformPosition ()
	{
		// Removes the two-radius z lift added by setPos and drag, so directions to the white ball
		// lie in the ball plane.
		Vector3 posTmp = transform.position;
		posTmp.z -= ball_radius * 2;
		return posTmp;
	}

	// 设置杆的下压效果
	public void setCueSilder (float value)
	{
		if (GameConfig.isShutBall) {
			DebugUtils.Log ("tips:", " GameConfig.isShutBall");
			return;
		}
		NGUITools.SetActive (M_boll_gan, true);
		Vector3 tmpVec = M_boll_gan.transform.localPosition;
		// The slider pulls the cue model back along local x; a value of 0.5 moves it to -100.
		tmpVec.x = value * -200;
		M_boll_gan.transform.localPosition = tmpVec;
	}

	// 打球 
	public void shotBall (float pow)
	{
		Vector3 tmpVec = M_boll_gan.transform.localPosition;
		tmpVec.x = 0;
		// The model offset is reset because drag now moves the whole transform back by pow.
		M_boll_gan.transform.localPosition = tmpVec;
		//打球开始
		//** 直接推杆
		drag (pow);
		Vector3 ballPos = whiteBall.BallPosition;
		//test code
		if (GameConfig.freePutWhiteBall == 1) { //自由摆球
			// Free placement shifts the aim point's y by a random amount between -2 and +2.
			ballPos.y -= UnityEngine.Random.value * 4 - 2;
		}
		Vector3 cueVector = ballPos - getTransformPosition ();
		cueVector.Normalize ();
		// The force points from the cue toward the white ball, with length from getHitVelocity.
		cueVector *= getHitVelocity (pow);
		sendZ = 0;
		this.tmpVec = new math.Number3D (Convert.ToDouble (cueVector.x), Convert.ToDouble (cueVector.y), Convert.ToDouble (cueVector.z));

		// Stroke length is SERVER_BUFFER_FRAMES scaled by the pull-back; a pull of 0.5 gives about
		// half the frames, and tiny pulls are raised to 1 frame.
		playShotFlag = Convert.ToInt32 ((GameConfig.SERVER_BUFFER_FRAMES) * this.currOffset);
		if (playShotFlag <= 0) {
			playShotFlag = 1;
		}
	}

	//  获取击杆速度
	private float getHitVelocity (float pow)
	{
		// Velocity is linear in two parts: below PERCENT_OF_START it scales START_VELOCITY from 0,
		// so half that threshold gives half of it; above, ADD_VELOCITY is added per PERCENT_OF_ADD
		// of excess.
		float _startVelocity = 0, _addVelocity = 0;
		if (pow > GameConfig.PERCENT_OF_START) {//获得百分比
			float percentPow = (pow - GameConfig.PERCENT_OF_START) / GameConfig.PERCENT_OF_ADD;
			_startVelocity = GameConfig.START_VELOCITY;
			_addVelocity = percentPow *GameConfig.ADD_VELOCITY;
		} else {
			_startVelocity = (pow / GameConfig.PERCENT_OF_START) * GameConfig.START_VELOCITY;
			_addVelocity = 0;
		}
		return _startVelocity + _addVelocity;
	}

	// 打球 
	private void playShot ()
	{
		if (playShotFlag > 0) {
			//** 直接推杆   
			playShotFlag--;   
			float offset = playShotFlag / (GameConfig.SERVER_BUFFER_FRAMES);
			// isSetCurr is false so the stroke frames leave currOffset unchanged.
			drag (offset,false);
			if (playShotFlag <= 1) { //--如果都播完了也要播服务器没发过来的帧
				playShotFlag = 0;

				if (shotBallCall != null) {
					if(this.tmphitPointVec.x != 0 || this.tmphitPointVec.y != 0 || this.tmphitPointVec.z != 0){
						// Only local shots convert the hit point to spin here; remote shots arrive
						// already as spin through getReadToHit.
						if(GameConfig.curTurn == 1 || !GameConfig.isOnLineGame){
							// Spin x and y come from the force rotated 90 degrees and scaled by
							// (hit y - 0.01) * 0.08; spin z is -|force| * hit x * 0.13.
							tmphitPointVec = new math.Number3D(tmpVec.y * (tmphitPointVec.y - 1e-2) * 0.08, -tmpVec.x * (tmphitPointVec.y - 1e-2) * 0.08, -tmpVec.modulo * tmphitPointVec.x * 0.13);
						}
					}
					shotBallCall (tmpVec, tmphitPointVec);
					// Reset so the next shot starts without spin.
					tmphitPointVec = math.Number3D.ZERO;
				}
				hide ();
			}
		}
	}

	/// <summary>
	/// 停止球杆移动
	/// </summary>
	public void stopShot(){
		DebugUtils.Log("---->stopShot");
		// Stops the stroke and drops its spin before hiding the cue.
		this.playShotFlag = 0;
		this.tmphitPointVec = math.Number3D.ZERO;
		hide();
	}

	/// <summary>
	/// 球杆位置
	/// </summary>
	/// <param name="offset">Offset.</param>
	/// <param name="isSetCurr">If set to <c>true</c> is set curr.</param>
	public void drag (float offset, bool isSetCurr = true)
	{
		if (isSetCurr) {
			this.currOffset = offset;
		}
		// Direction runs from the white ball to the cue on the ball plane, so the z lift does not
		// tilt it.
		Vector3 ballPos = getTransformPosition () - whiteBall.BallPosition;
		ballPos.Normalize ();
		//计算 
		ballPos = ballPos * (offset * 67f + ball_radius * 2f) + whiteBall.BallPosition;
		ballPos.z += ball_radius * 2;
		transform.position = ballPos;
	}

	// 根据定位修改局部打点效果（力度要根据杆级修改）
	public void setRoAimPoint (Vector3 vec)
	{
		math.Number3D _hitPointVec = new math.Number3D (Convert.ToDouble (vec.x), Convert.ToDouble (vec.y), Convert.ToDouble (vec.z));
		DebugUtils.Log ("x=" + _hitPointVec.x + " y=" + _hitPointVec.y + " z=" + _hitPointVec.z);
		// Keeps the hit point's direction but divides its length by the cue's round; length 0.5
		// with round 2 becomes 0.25.
		double per = (_hitPointVec.modulo / GameConfig.curSelfCue.round);
		tmphitPointVec = _hitPointVec;
		tmphitPointVec.normalise ();
		tmphitPointVec = new math.Number3D (tmphitPointVec.x * per, tmphitPointVec.y * per, tmphitPointVec.z * per);
		DebugUtils.Log ("per=" + per + " nx=" + tmphitPointVec.x + " ny=" + tmphitPointVec.y + " nz=" + tmphitPointVec.z);
		setBallsMark ();
	}

	public void getMouseMoveData (float f)
	{
		// Any earlier tween is finished first, so its target is fully applied before the new one
		// starts.
		itweenEnd ();
		isShowLine (true);
		//--------- 球杆置下，并且同时开始数值的补偿
		show (false, false);
		needToF = f;
		// Tweens from lastLocZ to f over 0.5 s; from 10 to 25 the cue turns 15 degrees in steps
		// via setContext.
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", lastLocZ, "to", f, "time", INTERVAL_MOVING_CUE, "onupdate", "setContext", "oncomplete", "itweenEnd"));
	}

	public void MovingWhiteResetCue(bool show){
		// The first call completes any running tween; with needToF at 0, the second rotates back
		// by -lastLocZ, so 25 becomes a -25-degree turn.
		itweenEnd();
		isShowLine (show);
		needToF = 0;
		itweenEnd();
	}

	// 数值插值器赋值函数，数据差值补偿。
	void setContext (float v)
	{
		// Rotates by only the change since the last step, so all steps add up to the tween's
		// range.
		transform.RotateAround (whiteBall.BallPosition, Vector3.forward, v - this.lastLocZ);
		lastLocZ = v;
		isShowLine (isShow);
	}

	// 数值插值结束执行函数
	// ‘数据差值补偿’没有跟上的数据，直接赋值（滞后）
	public void itweenEnd ()
	{
		iTween.Stop (this.gameObject);
		// Jumps the rest of the way to needToF when the tween ends or is cut short.
		transform.RotateAround (whiteBall.BallPosition, Vector3.forward, needToF - this.lastLocZ);
		lastLocZ = needToF;
	}

	public void initBilliardsCue ()
	{
		// Angles are reset before setPos, so the later tween deltas start from 0.
		lastLocZ = 0;
		needToF = 0;
		setPos (Vector3.zero);
		if(isShow){
			return;
		}
		show ();
	}

	public void getReadToHit(math.Number3D whiteHit, math.Number3D whiteRHit){
		// On curTurn 0 the remote shot plays with a stroke of 90% of SERVER_BUFFER_FRAMES;
		// otherwise the values are broadcast instead.
		if(GameConfig.curTurn == 0){
			this.itweenEnd ();
			this.playShotFlag = Convert.ToInt32 (GameConfig.SERVER_BUFFER_FRAMES * 0.9f);
			this.tmpVec = whiteHit;
			this.tmphitPointVec = whiteRHit;
		}else{
			data.RoomManager.ShareInstance.Message.Boardcast<math.Number3D, math.Number3D>(GameConfig.EVENT_ROOM_MYTURN_RECEIVE_HIT, whiteHit, whiteRHit);
		}
	}

	private void animShowCue ()
	{
		isShowLine (false);
		float time = 0.8f;
		Vector3 posTmp = whiteBall.BallPosition;
		// Starts 1000 units to the right on curTurn 1, otherwise to the left, turned -90 degrees,
		// then eases in over 0.8 s to the setPos resting spot with zero rotation.
		posTmp.x = GameConfig.curTurn == 1 ? 1000 : -1000;
		posTmp.y = -212;
		posTmp.z += ball_radius * 2;
		transform.position = posTmp;
		Quaternion tmpQuaternion = Quaternion.identity;
		tmpQuaternion.eulerAngles = new Vector3 (0, 0, -90);
		transform.rotation = tmpQuaternion;
		Vector3 finalPos = whiteBall.BallPosition;
		finalPos.x -= ball_radius * 2;
		finalPos.z += ball_radius * 2;
		TweenPosition tweenPosition = TweenPosition.Begin (this.gameObject, time, finalPos);
		tmpQuaternion.eulerAngles = Vector3.zero;
		TweenRotation TweenRotation = TweenRotation.Begin (this.gameObject, time, tmpQuaternion);
		tweenPosition.method = TweenRotation.method = UITweener.Method.EaseIn;
		tweenPosition.eventReceiver = gameObject;
		tweenPosition.callWhenFinished = "animEnd";
	}

	void animEnd ()
	{
		// Finishing the animation calls show(true), which runs setPos and marks the cue shown.
		show (true);
	}
}
