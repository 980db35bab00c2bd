/*
 * Runs one reusable enemy in a side-scrolling fight. It builds its DragonBones clips once, then is
 * placed and reset for each appearance. While play is running, it moves, picks animations and
 * attacks the player every frame. The position lives in npcPosition, and followPosition copies it
 * to the transform, health bars and visible clip. Player skills arrive through getHurtListener,
 * which works out damage and starts hit or launch clips. AnimationListener catches finished clips
 * and returns to standing or calls npcDeath, which scores, rolls drops and hands the object back
 * to the dispenser for a later setNpcInfo; initNpcInfo must run before the first setNpcInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using DragonBones.Animation;
using DragonBones.Display;
using Com.Viperstudio.Events;
using DragonBones.Events;

 /// <summary>
 /// Clips 0–6 in armatures face left and 7–13 face right in the same order, so each right clip sits
 /// seven above its left twin. The state codes used by switchState are 0 stand, 1 walk, 2 attack, 3
 /// hit, 4 air, 5 up, 6 fly and 7 turn-and-walk.
 /// </summary>
 public class NpcController: MonoBehaviour {

	/// <summary>
	/// True when facing +x; it selects left or right clips and is set by play for stand/walk clips
	/// and by npcBehaviorControl.
	/// </summary>
	private bool faceRight = true;
	public Transform bloodTransform;
	public Transform bloodBgTransform;
	private int totalHealth;
	/// <summary>
	/// Horizontal reach: within this distance of the player the enemy stops walking and attacks;
	/// initNpcInfo sets it per resource.
	/// </summary>
	private float offDistance = 1.5f;
	/// <summary>
	/// Signed step factor; followPosition multiplies it by 40 and deltaTime, so WalkSpeed 5 gives
	/// 0.05, which is 2 units per second. It is zero while standing, attacking or reacting.
	/// </summary>
	private float walkSpeed;
	private int health;
	private float atkTime;
	private NPCPropertyInfo thisNpc;
	private GameObject npcObject;
	/// <summary>
	/// Authoritative position: coroutines and corrections edit this vector, and followPosition
	/// pushes it to the transform and displays each frame.
	/// </summary>
	public Vector3 npcPosition;
	/// <summary>
	/// Index of the clip now shown. It is -1 before the first changeBehavior, so nothing is
	/// stopped, and it is kept when the object is reused.
	/// </summary>
	private int oldOne = -1;
	private float camPositionX;

	//npc出场扰动
	private int npcSeqNum;

	//骨骼动画
	private Armature[] armatures;
	private string[] armatureNames;
	/// <summary>
	/// Name of the playing clip; Update, AnimationListener and switchState all decide by comparing
	/// against it.
	/// </summary>
	private string currentArmature;
	/// <summary>
	/// Seconds spent standing or walking in range since the last repeat attack, measured against
	/// atkTime.
	/// </summary>
	private float lastAttackTime;
	/// <summary>
	/// Set once the immediate first attack after entering range has fired; cleared when the enemy
	/// leaves range.
	/// </summary>
	private bool hasHit;
	//受到伤害时npc特效
	private GameObject npcBeHurt;
	private GameObject baojiNpc;
	//伤害数值
	private GameObject hurtNpc;
	private HurtNum hitScript;
	//受击技能信息
	private SkillInfo attackSkill;
	//npc激活状态
	public bool isActive;
	/// <summary>
	/// Handed back unchanged to npcDispense.backToSleep in npcDeath.
	/// </summary>
	private int npcListKind;
	private int npcListCount;
	private NpcController npcController;
	/// <summary>
	/// Health on a 0–10 scale written by drawBlood; followPosition uses it to shift the shrinking
	/// bar.
	/// </summary>
	private float bloodNum = 10f;

	//骨骼动画监听
	Com.Viperstudio.Events.EventDispatcher.EventHandler eventHandler;

	//爆弹
	private GameObject bombTimer;

	//扔雷动画
	private Armature[] throwArmatures;
	/// <summary>
	/// How far short of the player's x the thrown projectile stops.
	/// </summary>
	public float throwOffX;
	private GameObject dropObj;
	private GameObject shanBiObj;
	//是否已死亡
	private bool alreadyDeath;
	//掉落物Id
	private List<int> dropIds;
	//掉落数量
	private List<int> propNums;

	//初始化npc信息
	public void initNpcInfo(NPCPropertyInfo npcInfo, DragonBones.Factorys.UnityFactory unityFactory){
		// Cached so setNpcInfo can pass this controller to BombTimer.initInfo.
		npcController = gameObject.GetComponent<NpcController>();
		// The bars stay hidden until setNpcInfo activates the enemy.
		bloodTransform.gameObject.SetActive (false);
		bloodBgTransform.gameObject.SetActive (false);
		thisNpc = npcInfo;
		atkTime = thisNpc.AtkTime;
		health = thisNpc.Health;
		totalHealth = thisNpc.Health;
		// Building the clips reads thisNpc.ResPath, so thisNpc must be assigned first.
		initArmature (unityFactory);
		// Any other resource keeps the field default reach of 1.5 and gets no throw clips;
		// doAttack only uses a projectile for 20009 and 20016.
		if (npcInfo.ResPath.Equals ("monster_20008")) {
			//骷髅士兵
			offDistance = 1.5f;
		} else if (npcInfo.ResPath.Equals ("monster_20009")) {
			//骷髅弓箭手
			offDistance = 3.5f;
			throwOffX = 0.2f;
			initThrowArmature (unityFactory);
		} else if (npcInfo.ResPath.Equals ("monster_20010")) {
			//骷髅法师
			offDistance = 1.7f;
		} else if (npcInfo.ResPath.Equals ("monster_20013")) {
			//骷髅刺客
			offDistance = 1.7f;
		} else if (npcInfo.ResPath.Equals ("monster_20016")) {
			//骷髅兽人
			offDistance = 4f;
			throwOffX = 0.6f;
			initThrowArmature (unityFactory);
		}
	}

	//设置npc信息
	public void setNpcInfo(float positionX, float triggerPositionX, int seq, int npcKind, int listCount){
		// Everything is reset here because the object is reused after npcDeath.
		isActive = true;
		alreadyDeath = false;
		npcListKind = npcKind;
		npcListCount = listCount;
		//扰动
		npcSeqNum = seq;
		atkTime = thisNpc.AtkTime;
		health = thisNpc.Health;
		totalHealth = thisNpc.Health;
		bloodTransform.gameObject.SetActive (true);
		bloodBgTransform.gameObject.SetActive (true);
		// Scale is restored explicitly because drawBlood leaves it untouched at full health (num
		// equal to 10).
		bloodTransform.localScale = new Vector3 (1, 1, 1);
		drawBlood (totalHealth);

		// A countdown with BombTime is spawned from the pool above the head. The first such enemy
		// ever also starts a one-time intro coroutine, remembered in PlayerPrefs.
		if (thisNpc.BombTime > 0) {
			Singleton<GamePrefabPoolManager>.Instance.addPool ("BombTimer");
			bombTimer = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn ("BombTimer").gameObject;
			bombTimer.transform.parent = transform;
			bombTimer.transform.localPosition = new Vector3 (0, 1.19f, 0);
			bombTimer.GetComponent<BombTimer> ().initInfo (thisNpc.BombTime, npcController);
			if (PlayerPrefs.GetInt ("ShowBombNpc") < 1) {
				PlayerPrefs.SetInt ("ShowBombNpc", 1);
				StartCoroutine(Singleton<GameSceneManager>.Instance.showBombNpc ());
			}
		}

		camPositionX = Singleton<GameSceneManager>.Instance.camTransform.position.x;

		// Left-side spawns face right and are pushed at least 6 units left of the camera. With the
		// camera at 10 and positionX 8, 8+6 exceeds 10, so positionX becomes 4; seq 2 then gives
		// (2, -2, 7), with seq also spreading depth through z.
		if (positionX < triggerPositionX) {
			faceRight = true;
			if (positionX + 6f > camPositionX) {
				positionX = camPositionX - 6f;
			}
			npcPosition = new Vector3(positionX-seq, -2f, seq+5);
			transform.position = npcPosition;

			// The bars here ignore the seq shift; followPosition realigns them on the next frame.
			bloodTransform.position = new Vector3 (positionX, -0.3f, 0);
			bloodBgTransform.position = new Vector3 (positionX, -0.3f, 0);
			walkSpeed = thisNpc.WalkSpeed / 100f;
			// The field oldOne is passed, so a reused enemy stops the clip left from its previous
			// life.
			changeBehavior (oldOne, 8, true);
			currentArmature = armatureNames [8];
		} else {
			// Right-side spawns face left, are pushed at least 6 units right of the camera, and
			// are then eased in by moveObj.
			faceRight = false;
			if (positionX < camPositionX + 6f) {
				positionX = camPositionX + 6f;
			}
			npcPosition = new Vector3(positionX+seq, -2f, seq+5);
			transform.position = npcPosition;

			bloodTransform.position = new Vector3 (positionX, -0.3f, 0);
			bloodBgTransform.position = new Vector3 (positionX, -0.3f, 0);
			walkSpeed = -thisNpc.WalkSpeed / 100f;
			changeBehavior (oldOne, 1, true);
			currentArmature = armatureNames [1];
			StartCoroutine (moveObj ());
		}
	}

	//初始化骨骼动画
	void initArmature(DragonBones.Factorys.UnityFactory unityFactory){
		//初始化骨骼动画
		armatureNames = new string[]{ "l_stand", "l_walk", "l_attack","l_hit","l_air","l_up","l_fly",
			"r_stand", "r_walk", "r_attack", "r_hit", "r_air","r_up","r_fly"};
		armatures = new Armature[armatureNames.Length];
		eventHandler = new Com.Viperstudio.Events.EventDispatcher.EventHandler(listener);
		// Every clip is built, added to WorldClock so it advances, then stopped and hidden;
		// changeBehavior later shows one at a time.
		for (var i = 0; i < armatureNames.Length; i++) {
			armatures [i] = unityFactory.BuildArmature (armatureNames [i], null, thisNpc.ResPath, null, null);
			// Only the reaction clips are listened to; their move and moveEnd frame labels toggle
			// canMove.
			if (armatureNames[i].Equals("l_hit") || armatureNames[i].Equals("l_fly") || armatureNames[i].Equals("l_air") || armatureNames[i].Equals("l_up")
				|| armatureNames[i].Equals("r_hit") || armatureNames[i].Equals("r_air")|| armatureNames[i].Equals("r_up")  || armatureNames[i].Equals("r_fly")) {
				armatures[i].AddEventListener ("animationFrameEvent", eventHandler);
			}
			WorldClock.Clock.Add (armatures [i]);
			armatures [i].Animation.Stop ();
			(armatures [i].Display as UnityArmatureDisplay).Display.SetActive (false);
		}
	}

	//监听骨骼动画事件
	public void listener(Com.Viperstudio.Events.Event e) {
		var frameEvent = e as FrameEvent;
		// canMove stays true between the two labels; dealNpcBehaviorPos slides the enemy only
		// inside that window during fly clips.
		if (frameEvent.FrameLabel.Equals("move") ) {
			canMove = true;
		} else if (frameEvent.FrameLabel.Equals("moveEnd")) {
			canMove = false;
		}
	}

	//初始化扔出的动画
	void initThrowArmature(DragonBones.Factorys.UnityFactory unityFactory){
		// Index 0 is the left-facing projectile and 1 the right-facing one.
		throwArmatures = new Armature[2];
		throwArmatures [0] = unityFactory.BuildArmature ("l_throw", null, thisNpc.ResPath, null, null);
		throwArmatures [1] = unityFactory.BuildArmature ("r_throw", null, thisNpc.ResPath, null, null);
		WorldClock.Clock.Add (throwArmatures[0]);
		throwArmatures [0].Animation.Stop ();
		(throwArmatures[0].Display as UnityArmatureDisplay).Display.SetActive (false);
		WorldClock.Clock.Add (throwArmatures[1]);
		throwArmatures [1].Animation.Stop ();
		(throwArmatures[1].Display as UnityArmatureDisplay).Display.SetActive (false);
	}

	//扔出时的表现
	IEnumerator throwAnim(){
		// Delay before the projectile appears: 0.7 s for 20009 and 0.5 s for 20016.
		if (thisNpc.ResPath.Equals ("monster_20009")) {
			yield return new WaitForSeconds (0.7f);
		} else if (thisNpc.ResPath.Equals ("monster_20016")) {
			yield return new WaitForSeconds (0.5f);
		} 
			
		if (faceRight) {
			(throwArmatures [1].Display as UnityArmatureDisplay).Display.SetActive (true);
			throwArmatures [1].Animation.GotoAndPlay ("r_throw", -1f, -1f, 0f, 0, null, "sameLayerAndGroup", true, true, true);
			(throwArmatures[1].Display as UnityArmatureDisplay).Display.transform.position = npcPosition;
		} else {
			(throwArmatures [0].Display as UnityArmatureDisplay).Display.SetActive (true);
			throwArmatures [0].Animation.GotoAndPlay ("l_throw", -1f, -1f, 0f, 0, null, "sameLayerAndGroup", true, true, true);
			(throwArmatures[0].Display as UnityArmatureDisplay).Display.transform.position = npcPosition;
		}

		yield return 0;
		// The projectile flies at 4 units per second toward the player's current x, stopping
		// throwOffX short. From x 0 to a player at 3 with offset 0.2, it covers 2.8 units in about
		// 0.7 s, then snaps to the end point and hides.
		float speed = 4f;
		if (faceRight) {
			while ((throwArmatures [1].Display as UnityArmatureDisplay).Display.transform.position.x < AngleManager.anglePosition.x - throwOffX) {
				(throwArmatures [1].Display as UnityArmatureDisplay).Display.transform.position += new Vector3 (Time.deltaTime * speed, 0, 0);
				yield return 0;
			}
			(throwArmatures [1].Display as UnityArmatureDisplay).Display.transform.position = new Vector3 (AngleManager.anglePosition.x - throwOffX, npcPosition.y, npcPosition.z);
			throwArmatures [1].Animation.Stop ();
			(throwArmatures [1].Display as UnityArmatureDisplay).Display.SetActive (false);
		} else {
			while ((throwArmatures [0].Display as UnityArmatureDisplay).Display.transform.position.x > AngleManager.anglePosition.x + throwOffX) {
				(throwArmatures [0].Display as UnityArmatureDisplay).Display.transform.position -= new Vector3 (Time.deltaTime * speed, 0, 0);
				yield return 0;
			}
			(throwArmatures [0].Display as UnityArmatureDisplay).Display.transform.position = new Vector3 (AngleManager.anglePosition.x + throwOffX, npcPosition.y, npcPosition.z);
			throwArmatures [0].Animation.Stop ();
			(throwArmatures [0].Display as UnityArmatureDisplay).Display.SetActive (false);
		}
		// Damage lands only when the projectile arrives, not when the attack clip starts.
		attackAngle ();
	}

	/// <summary>
	/// The parameter shadows the field; every caller passes the field itself.
	/// </summary>
	void changeBehavior(int oldOne, int newOne,bool isLoop){
		if (oldOne != -1) {
			armatures [oldOne].Animation.Stop ();
			(armatures [oldOne].Display as UnityArmatureDisplay).Display.SetActive (false);
		}

		(armatures [newOne].Display as UnityArmatureDisplay).Display.SetActive (true);

		// Recorded before play so followPosition and npcDeath act on the clip now shown.
		this.oldOne = newOne;
		play(newOne, isLoop);
	}

	void play(int i, bool isLoop){
		// A play count of 0 loops. NaN otherwise leaves the clip's own count, so it can complete
		// and AnimationListener can react.
		armatures [i].Animation.GotoAndPlay (armatureNames [i], -1f, -1f, isLoop ? 0f : float.NaN, 0, null, "sameLayerAndGroup", true, true, true);
		(armatures [i].Display as UnityArmatureDisplay).Display.transform.position = npcPosition;
		currentArmature = armatureNames [i];
		// Only stand and walk clips update facing; attack and reaction clips keep the current
		// faceRight.
		if (currentArmature.Equals("l_stand") || currentArmature.Equals("l_walk")) {
			faceRight = false;
		} else if (currentArmature.Equals("r_stand") || currentArmature.Equals("r_walk")) {
			faceRight = true;
		}
	}

	IEnumerator moveObj(){
		// Eases a right-side spawn in: while it is more than 7+seq right of the camera and the
		// background is still, it moves left by distance times deltaTime. At 12 units with seq 0
		// and 60 fps, the first step is 0.2, and steps shrink as it nears; frames with a moving
		// background just wait.
		while (npcPosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x > 7 + npcSeqNum) {
			if (GameBgLayerManager.moveSpeed.Equals (0f)) {
				float speed = (npcPosition.x - Singleton<GameSceneManager>.Instance.camTransform.position.x) / 1;
				float i = Time.deltaTime * speed;
				npcPosition -= new Vector3 (i, 0, 0);
		} 
			yield return null;
		}
	}

	void moveNpcToCamera(){
		// An enemy more than 8 units behind the camera jumps back in. Random.Range(0,6) gives 0–5,
		// and integer division by 3 makes 0 or 1, so x becomes camera −5.5 or −6.5.
		if (Singleton<GameSceneManager>.Instance.camTransform.position.x > npcPosition.x + 8) {
			npcPosition = new Vector3 (Singleton<GameSceneManager>.Instance.camTransform.position.x - 5.5f - Random.Range (0, 6) / 3, npcPosition.y, npcPosition.z);
		}
	}

	void changeToStand(){
		if (faceRight) {
			changeBehavior (oldOne, 7, true);
		} else {
			changeBehavior (oldOne, 0, true);
		}
	}

	void Update(){		
		// On a win, every active enemy drops into its standing clip once.
		if (GameSceneManager.gameState.Equals (GameState.Win) && isActive) {
			if (!currentArmature.Equals ("l_stand") && !currentArmature.Equals ("r_stand"))
				changeToStand ();
		} else if (GameSceneManager.gameState.Equals (GameState.Playing) && isActive){
			if (Singleton<GameSceneManager>.Instance.pauseTime) {
				return;
			}
			// Order matters: clip-end handling, skill push and catch-up edit npcPosition before
			// followPosition writes it, so the AI below reads this frame's transform. The AI runs
			// only while the player lives and the enemy stands or walks, so attack and reaction
			// clips play out.
			AnimationListener ();
			AngelSkillMove ();
			moveNpcToCamera ();
			followPosition ();
			if (Singleton<GameSceneManager>.Instance.angleManager.health > 0) {
				if (currentArmature.Equals ("l_stand") || currentArmature.Equals ("r_stand")
				    || currentArmature.Equals ("l_walk") || currentArmature.Equals ("r_walk")) {
					npcBehaviorControl ();
				}
			}
		}
	}
	//npc处于飞行表现时移动的特效
	private bool canMove = false;
	void dealNpcBehaviorPos(){
		// During a fly clip, the enemy slides 6 units per second: l_fly (facing left) moves right
		// and r_fly moves left, only while canMove is set.
		if (canMove) {
			if (currentArmature.Equals ("l_fly")) {
				npcPosition += new Vector3 (Time.deltaTime * 6, 0, 0);
			} else if (currentArmature.Equals ("r_fly")) {
				npcPosition -= new Vector3 (Time.deltaTime * 6, 0, 0);
			}
		}
	}

	//跟随场景移动
	void followPosition(){
		dealNpcBehaviorPos ();
		npcPosition += new Vector3 (walkSpeed *Time.deltaTime * 40f, 0, 0); 
		// Keeps the hit effect attached above the moving enemy.
		if (npcBeHurt != null) {
			npcBeHurt.transform.position = new Vector3 (npcPosition.x, npcPosition.y + 0.6f, 0);
		}
		transform.position = npcPosition;

		// The offset is 0.3 − bloodNum×0.03: at full health (10) it is 0, and at 5 it is 0.15,
		// alongside drawBlood's half scale.
		bloodTransform.position = new Vector3 (npcPosition.x + (0.3f - bloodNum * 0.03f), npcPosition.y + 1.7f, npcPosition.z);
		bloodBgTransform.position = new Vector3 (npcPosition.x, npcPosition.y + 1.7f, npcPosition.z);
		(armatures [oldOne].Display as UnityArmatureDisplay).Display.transform.position = npcPosition;
	}

	//击飞时的移动效果
	IEnumerator moveNpc(){
		// Used on the first hit of skill 200018. It drags the enemy toward the player at 10 units
		// per second until within 2.5 units, then sets x to player ∓ (2.5 + off), which also
		// pushes back an enemy that was already closer.
		float i = 0;
		float speed= 0;
		speed = 10f;
		if (faceRight) {
			while (npcPosition.x - AngleManager.anglePosition.x < -2.5f) {
				i = Time.deltaTime * speed;
				npcPosition += new Vector3 (i , 0, 0);
				yield return 0;
			} 
		} else {
			while (npcPosition.x - AngleManager.anglePosition.x > 2.5f) {
				i = Time.deltaTime * speed;
				npcPosition -= new Vector3 (i , 0, 0);
				yield return 0;
			} 
		}

		// Random.Range(-5,6) yields −5..5, so the jitter is ±0.25. With seq 4, off is 1.2 ± 0.25,
		// usually above 1, and is recomputed as 0.2 ± 0.25.
		float off = npcSeqNum *0.3f + Random.Range (-5, 6) / 20f;

		if (off > 1) {
			off = Random.Range (-5, 6) / 20f + npcSeqNum / 20f;
		}
		if (faceRight) {
			npcPosition.x = AngleManager.anglePosition.x - 2.5f - off;
		} else {
			npcPosition.x =  AngleManager.anglePosition.x + 2.5f + off;
		}
	}

	//动画监听
	void AnimationListener(){
		// Only non-looping clips complete. Attack and hit return to standing, and launch clips end
		// in npcDeath when health is 0 or in standing otherwise; switchState accepts 0 from all of
		// these.
		if (currentArmature.Equals ("l_attack") && armatures [2].Animation.IsComplete) {
			switchState (0);
		} else if (currentArmature.Equals ("r_attack") && armatures [9].Animation.IsComplete) {
			switchState (0);
		} else if (currentArmature.Equals ("l_hit") && armatures [3].Animation.IsComplete ) {
			switchState (0);
		} else if (currentArmature.Equals ("r_hit") && armatures [10].Animation.IsComplete ) {
			switchState (0);
		}else if (currentArmature.Equals ("l_air") && armatures [4].Animation.IsComplete ) {
			if (health <= 0) {
				npcDeath ();
			} else {
				switchState (0);
			}
		} else if (currentArmature.Equals ("r_air") && armatures [11].Animation.IsComplete) {
			if (health <= 0) {
				npcDeath ();
			} else {
				switchState (0);
			}
		}else if (currentArmature.Equals ("l_up") && armatures [5].Animation.IsComplete) {
			if (health <= 0) {
				npcDeath ();
			} else {
				switchState (0);
			}
		} else if (currentArmature.Equals ("r_up") && armatures [12].Animation.IsComplete) {
			if (health <= 0) {
				npcDeath ();
			} else {
				switchState (0);
			}
		}else if (currentArmature.Equals ("l_fly") && armatures [6].Animation.IsComplete) {
			if (health <= 0) {
				npcDeath ();
			} else {
				switchState (0);
			}
		} else if (currentArmature.Equals ("r_fly") && armatures [13].Animation.IsComplete ) {
			if (health <= 0) {
				npcDeath ();
			} else {
				switchState (0);
			}
		} 
	}

	public void npcDeath(){
		// Both AnimationListener and dealHit call this; clearing isActive first makes the score,
		// task and drop steps run once per life.
		if (!isActive) {
			return;
		}
		isActive = false;
		Singleton<GameSceneManager>.Instance.addScore (100);
		//玩家杀死某怪物数量的任务
		if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals (1)) {
			for (int i = 0; i < Singleton<GameSceneManager>.Instance.taskInfo.ObjectIDs.Length; i++){				
				if (Singleton<GameSceneManager>.Instance.taskInfo.ObjectIDs[i].Equals(thisNpc.Id)) {
					Singleton<GameSceneManager>.Instance.updateTaskProgress (1, i);
					break;
				}
			}
		} else if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals (6)) {
			//某时间内玩家杀死怪物数量的任务
			Singleton<GameSceneManager>.Instance.updateTaskProgress (100, 0);
		} 

		bloodTransform.gameObject.SetActive (false);
		bloodBgTransform.gameObject.SetActive (false);

		(armatures [oldOne].Display as UnityArmatureDisplay).Display.SetActive (false);
		// Also hides any throw projectile that is still shown.
		if (throwArmatures != null && throwArmatures [0] != null) {
			(throwArmatures [0].Display as UnityArmatureDisplay).Display.SetActive (false);
		}
		if (throwArmatures != null && throwArmatures [1] != null) {
			(throwArmatures [1].Display as UnityArmatureDisplay).Display.SetActive (false);
		}
		if (bombTimer != null) {
			Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn (bombTimer.transform);
		}

		// DropId 0 means no drop table. Several ids may be rolled, but only the first is spawned,
		// at depth −2.
		if (thisNpc.DropId != 0) {
			dropIds = new List<int> ();
			propNums = new List<int> ();
			setDropPropInfo (thisNpc.DropId, dropIds, propNums);
			if (dropIds.Count > 0 && dropIds [0] != 0) {
				dropObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn ("DropObj").gameObject;
				dropObj.transform.position = new Vector3(npcPosition.x, npcPosition.y, -2f);
				dropObj.GetComponent<DropObjController> ().initInfo (dropIds [0]);
			}

		}

		// Hands the enemy back with the kind and index stored by setNpcInfo.
		Singleton<GameSceneManager>.Instance.npcDispense.backToSleep (npcListKind, npcListCount);
	}

	void npcBehaviorControl(){
		// A positive offset means the enemy is right of the player, so it faces left. Outside
		// reach it requests 7 (walk toward); inside reach the first attack is immediate, and each
		// repeat waits atkTime seconds. Example: atkTime 2 with the player 1 unit away gives an
		// attack at once, then standing after the clip, then another attack after 2 s.
		if(getOffDistance() >= 0){
			faceRight = false;
			if (getOffDistance () > offDistance) {
				hasHit = false;
				switchState (7);
			} else if (!hasHit) {
				hasHit = true;
				switchState (2);
			} else if (lastAttackTime < atkTime) {
				// This timer only advances while this method runs, that is while standing or
				// walking.
				lastAttackTime += Time.deltaTime;
			} else {
				lastAttackTime = 0;
				switchState (2);
			}
		}else if(getOffDistance() < 0){
			faceRight = true;
			if (getOffDistance () < -offDistance) {
				hasHit = false;
				switchState (7);
			} else if (!hasHit) {
				hasHit = true;
				switchState (2);
			} else if (lastAttackTime < atkTime) {
				lastAttackTime += Time.deltaTime;
			} else {
				lastAttackTime = 0;
				switchState (2);
			}
		}
	}

	private IEnumerator switchToWalk(){
		yield return new WaitForSeconds (0.3f);
	}

	private float getOffDistance(){
		// Reads the transform, which followPosition has already updated this frame; positive means
		// the enemy is right of the player.
		return transform.position.x - AngleManager.anglePosition.x;
	}
		
	void drawBlood(int health){
		// Health 30 of 120 gives num 2.5 and an x scale of 0.25. At 10 or above the scale is left
		// alone, and at 0 the bar collapses.
		float num = health * 10f / totalHealth;
		bloodNum = num;
		if (num <= 0) {
			bloodTransform.localScale = Vector3.zero;
		} else if (num < 10) {
			bloodTransform.localScale = new Vector3 (num * 0.1f, 1, 1);
		}
	}

	void doAttack(){
		// The attack clip does not loop, so AnimationListener returns the enemy to standing when
		// it ends.
		walkSpeed = 0;

		if (!faceRight) {
			changeBehavior (oldOne, 2, false);
		} else {
			changeBehavior (oldOne, 9, false);
		}

		// Throwers deal damage when the projectile arrives; the others deal it 0.5 s after the
		// clip starts.
		if (thisNpc.ResPath.Equals ("monster_20009") || thisNpc.ResPath.Equals ("monster_20016")) {
			StartCoroutine (throwAnim ());
		} else {
			StartCoroutine (normalAttack ());
		}
	}

	IEnumerator normalAttack(){
		yield return new WaitForSeconds (0.5f);
		attackAngle ();
	}

	//怪物主角攻击

	void attackAngle(){
		//骷髅士兵
		if (thisNpc.ResPath.Equals("monster_20008")){
			SoundManager.getInstance ().Play (SoundInfo.getMusicName (13));
		}else if (thisNpc.ResPath.Equals("monster_20009")){
			SoundManager.getInstance ().Play (SoundInfo.getMusicName (14));
		}else if (thisNpc.ResPath.Equals("monster_20010")){
			SoundManager.getInstance ().Play (SoundInfo.getMusicName (15));
		}else if (thisNpc.ResPath.Equals("monster_20013")){
			SoundManager.getInstance ().Play (SoundInfo.getMusicName (16));
		}else if (thisNpc.ResPath.Equals("monster_20016")){
			SoundManager.getInstance ().Play (SoundInfo.getMusicName (17));
		}

		// Only the first configured skill is used for enemy attacks.
		SkillInfo skillInfo = ReadConfigureInfo.ReadSkillInfo(thisNpc.SkillIds[0]);
		// Rolls run 1–99 against the player's Sidestep/100: Sidestep 3000 gives 30, so rolls 1–29
		// dodge. A dodge spawns the effect at the player and deals no damage.
		int chance = Random.Range (1, 100);
		if (chance < AngleInfo.Angle.Sidestep / 100) {
			Debug.Log ("ShanBiPre");

			shanBiObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn ("ShanBiPre").gameObject;
			shanBiObj.transform.position = new Vector3 (AngleManager.anglePosition.x, -0.6f, 0);
		} else {
			////怪物伤害公式=transform（终极攻击力-（主角保护力/2.5）*攻击技能系数*常数（10，11）/10）*常数（0.6）

			int damage = 0;
			// The roll runs 9–11, a ±10% spread. Attack 100 against player Protect 50 gives
			// 100−20=80; with HurtRatio 1 and roll 10 that is 80, reduced ×0.6 to 48 when the
			// player's Effective reaches the level's FightValue. Otherwise, or when attack is not
			// above Protect/2.5+1, damage is 1.
			int roll = Random.Range (9, 12);
			if (thisNpc.AttackLevel > AngleInfo.Angle.ProtectLevel / 2.5f + 1) {
				if (AngleInfo.Angle.Effective >= Singleton<GameSceneManager>.Instance.currentLevelInfo.FightValue) {
					damage = (int)((thisNpc.AttackLevel - AngleInfo.Angle.ProtectLevel / 2.5f) * skillInfo.HurtRatio * roll / 10 * 0.6f);
				} else {
					damage = (int)((thisNpc.AttackLevel - AngleInfo.Angle.ProtectLevel / 2.5f) * skillInfo.HurtRatio * roll / 10);
				}
			} else {
				damage = 1;
			}

			roll = Random.Range (0, 100);
			// Rolls 0–99 against Crit/100; a crit doubles the damage.
			if (roll < thisNpc.Crit / 100) {
				damage *= 2;
				Singleton<GameSceneManager>.Instance.angleManager.setHurtValue (damage);
			} else {				
				Singleton<GameSceneManager>.Instance.angleManager.setHurtValue (damage);
			}
		}
	}

	//处理份状态转换
	void switchState(int requestState){
		// Allowed requests: from stand 1–7; from walk 0 and 2–7; from attack 0, 1 and 3–6; from
		// reaction clips 0 and 3–6. Anything else, including repeating stand or walk, is ignored,
		// so looping clips are not restarted.
		if (currentArmature.Equals("l_stand") || currentArmature.Equals("r_stand")) {
			if(!(requestState.Equals(1) || requestState.Equals(2) || requestState.Equals(3) || requestState.Equals(4) || requestState.Equals(5) || requestState.Equals(6) || requestState.Equals(7))){
				return;
			}
		} else if(currentArmature.Equals("l_walk") || currentArmature.Equals("r_walk")){
			if(!(requestState.Equals(0) || requestState.Equals(2) || requestState.Equals(3) || requestState.Equals(4) || requestState.Equals(5) || requestState.Equals(6) || requestState.Equals(7))){
				return;
			}
		} else if(currentArmature.Equals("l_attack") || currentArmature.Equals("r_attack")){
			if(!(requestState.Equals(0) || requestState.Equals(1) || requestState.Equals(3) || requestState.Equals(4) || requestState.Equals(5) || requestState.Equals(6))){
				return;
			}
		} else if(currentArmature.Equals("l_hit") || currentArmature.Equals("r_hit") || currentArmature.Equals("l_air") || currentArmature.Equals("r_air")
			|| currentArmature.Equals("l_up") || currentArmature.Equals("r_up")|| currentArmature.Equals("l_fly") || currentArmature.Equals("r_fly")){
			if(!(requestState.Equals(0) || requestState.Equals(3) || requestState.Equals(4) || requestState.Equals(5) || requestState.Equals(6))){
				return;
			}
		} else {
			return;
		}
		if(requestState.Equals(0)){
			doStand ();
		}else if(requestState.Equals(1)){
			doWalk ();
		}else if(requestState.Equals(2)){
			doAttack();
		}else if(requestState.Equals(3)){
			doHit ();
		} else if (requestState.Equals (4)) {
			doAir ();
		} else if (requestState.Equals (5)) {
			doUp ();
		}else if(requestState.Equals(6)){
			doFly ();
		}else if(requestState.Equals(7)){
			changeDirection ();
		}
	}
	//受到技能的攻击
	public void getHurtListener(SkillInfo skill,int hitCount, bool angelFaceRight, float skillStartPos){
		if (angelFaceRight) {
			// Range is [near, far] from the skill origin in the player's facing direction,
			// mirrored when facing left. Range [0,3] at origin 5 facing left hits enemies at x 2
			// through 5 inclusive.
			if (npcPosition.x - skillStartPos >= skill.Range [0] && npcPosition.x - skillStartPos <= skill.Range [1]) {
				beHurt (skill,hitCount);
			}
		} else {
			if (npcPosition.x - skillStartPos >= -skill.Range [1] && npcPosition.x - skillStartPos <= -skill.Range [0]) {
				beHurt (skill,hitCount);
			}
		}

	}

	//受到伤害
	private void beHurt(SkillInfo skill,int hitCount){
			attackSkill = skill;
			int chance = Random.Range (0, 100);
			// Rolls 0–99 against the enemy's Sidestep/100; a dodge spawns the effect and leaves
			// the shared hit counters untouched.
			if (chance < thisNpc.Sidestep / 100) {
				shanBiObj = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn ("ShanBiPre").gameObject;
				shanBiObj.transform.position = new Vector3 (npcPosition.x, -0.6f, 0);
			} else {
				// The combo counter is shared in NPCDispense: the first landed hit opens a window
				// of DURATION_TIME with count 1, and each later hit on any enemy adds one.
				if (NPCDispense.DH_start) {
					NPCDispense.DH_count++;
				} else {
					NPCDispense.DH_start = true;
					NPCDispense.DH_time = NPCDispense.DURATION_TIME;
					//第一次计算时就置为1
					NPCDispense.DH_count = 1;
				}
				int damage = 0;
				//怪物伤害公式=transform（终极攻击力-（主角保护力/2.5）*攻击技能系数*常数（10，11）/10）*常数（0.6）
				if (AngleInfo.Angle.AttackLevel > thisNpc.ProtectLevel / 2.5f + 1) {
					int roll = Random.Range (9, 12);
					if (AngleInfo.Angle.Effective >= Singleton<GameSceneManager>.Instance.currentLevelInfo.FightValue) {
						damage = (int)((AngleInfo.Angle.AttackLevel - thisNpc.ProtectLevel / 2.5f) * attackSkill.HurtRatio * roll / 10);
					} else {
						damage = (int)((AngleInfo.Angle.AttackLevel - thisNpc.ProtectLevel / 2.5f) * attackSkill.HurtRatio * roll / 10 * 0.6f);
					}
					if (damage < 1) {
						damage = 1;
					}
				} else {
					damage = 1;
				}
					
				chance = Random.Range (0, 100);
				// Task 9 counts crits. Crit damage does not count toward task 8, which only adds
				// non-crit hits.
				if (chance < AngleInfo.Angle.Crit / 100) {
					if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals (9)) {
						Singleton<GameSceneManager>.Instance.updateTaskProgress (1, 0);
					}
					damage *= 2;
					health -= damage;
					if (health < 0) {
						health = 0;
					}
					// Health is already clamped to 0 here, and dealHit reads it to choose between
					// death and hurt.
					dealHit (skill, hitCount);
					baojiNpc = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn ("BaojiPre").gameObject;
					baojiNpc.transform.position = new Vector3 (npcPosition.x, 0, -2f);
					baojiNpc.GetComponent<BaojiNumPre> ().drawNum (damage, -0.6f,Singleton<GameSceneManager>.Instance.npcDispense .critNums);
				} else {
					health -= damage;
					if (health < 0) {
						health = 0;
					}
					dealHit (skill, hitCount);
					//玩家造成伤害数值任务
					if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals (8))
						Singleton<GameSceneManager>.Instance.updateTaskProgress (damage,0);
					hurtNpc = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn ("HurtNumPre").gameObject;
					hurtNpc.transform.position = new Vector3 (npcPosition.x, 0, -2f);
					hitScript = hurtNpc.GetComponent<HurtNum> ();
					hitScript.drawNum (damage, 0,Singleton<GameSceneManager>.Instance.npcDispense .hurtNums);
				}
				// The bar is redrawn last, after dealHit may already have run npcDeath.
				drawBlood (health);
			}
	}

	void dealHit(SkillInfo skill,int hitCount){
		// On a lethal hit, a single-hit skill (hitCount 1) that lands after death is already
		// underway finishes the enemy at once. Otherwise alreadyDeath is set and a launch clip
		// (fly by default) plays, and AnimationListener calls npcDeath when it ends. switchState
		// always accepts 4–6.
		if (health <= 0) {
			//骷髅士兵死亡
			if (thisNpc.ResPath.Equals ("monster_20008")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (38));
			} else if (thisNpc.ResPath.Equals ("monster_20009")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (39));
			} else if (thisNpc.ResPath.Equals ("monster_20010")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (40));
			} else if (thisNpc.ResPath.Equals ("monster_20013")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (41));
			} else if (thisNpc.ResPath.Equals ("monster_20016")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (42));
			}
			if (hitCount.Equals (1) && alreadyDeath) {
				npcDeath ();
				return;
			}
			alreadyDeath = true;
			if (AngleManager.skill_type.Equals (SKillType.fly)) {
				switchState (6);
			} else if (AngleManager.skill_type.Equals (SKillType.air)) {
				switchState (4);
			} else if (AngleManager.skill_type.Equals (SKillType.up)) {
				switchState (5);
			} else {
				switchState (6);
			}
		} else {
			//骷髅士兵受伤
			if (thisNpc.ResPath.Equals ("monster_20008")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (18));
			} else if (thisNpc.ResPath.Equals ("monster_20009")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (19));
			} else if (thisNpc.ResPath.Equals ("monster_20010")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (20));
			} else if (thisNpc.ResPath.Equals ("monster_20013")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (21));
			} else if (thisNpc.ResPath.Equals ("monster_20016")) {
				SoundManager.getInstance ().Play (SoundInfo.getMusicName (22));
			}
			//如果是飞
			if (AngleManager.skill_type.Equals (SKillType.fly)) {
				switchState (6);
			}else if (AngleManager.skill_type.Equals (SKillType.air)) {
				switchState (4);
			} else if (AngleManager.skill_type.Equals (SKillType.up)) {
				switchState (5);
			} else {
				// The first hit of skill 200018 also drags the enemy toward the player through
				// moveNpc.
				if (skill.Id.Equals (200018) && hitCount.Equals (1)) {
					StartCoroutine (moveNpc());
				}
				switchState (3);
			}

			//受伤表现
			int chance = Random.Range (0, 100);
			// Rolls 0–29 out of 0–99, a 30% chance, spawn the hit effect, which followPosition
			// keeps above the enemy.
			if (chance < 30) {
				npcBeHurt = Singleton<GamePrefabPoolManager>.Instance.spawnPool.Spawn ("NpcBeHit").gameObject;
				npcBeHurt.transform.position = new Vector3 (npcPosition.x, npcPosition.y +0.6f, 0);
			}
		}
	}

	//主角技能攻击时场景移动效果处理
	void AngelSkillMove(){
		// While the background scrolls for a skill, enemies inside hitMove_x on the side the
		// scroll faces are pushed to exactly hitMove_x from the player. With hitMove_x 2, the
		// player at 5 and negative speed, an enemy at 6 moves to 7.
		if (GameBgLayerManager.moveSpeed != 0 && GameBgLayerManager.onSkillMove) {
			if (GameBgLayerManager.moveSpeed < 0) {
				if (npcPosition.x < AngleManager.anglePosition.x + NPCDispense.hitMove_x && npcPosition.x >= AngleManager.anglePosition.x) {
					npcPosition = new Vector3 (AngleManager.anglePosition.x + NPCDispense.hitMove_x, npcPosition.y, npcPosition.z);
				}
			} else {
				if (npcPosition.x > AngleManager.anglePosition.x - NPCDispense.hitMove_x && npcPosition.x <= AngleManager.anglePosition.x) {
					npcPosition = new Vector3 (AngleManager.anglePosition.x - NPCDispense.hitMove_x, npcPosition.y, npcPosition.z);
				}
			}
		}
	}

	//受击
	void doHit(){
		// Each reaction stops walking and plays its non-looping clip for the current facing, at
		// left index k or right index k+7.
		walkSpeed = 0;
		if (!faceRight) {
			changeBehavior (oldOne, 3, false);
		} else {
			changeBehavior (oldOne, 10, false);
		}
	}

	//浮空
	void doAir(){
		walkSpeed = 0;
		if (!faceRight) {
			changeBehavior (oldOne, 4, false);
		} else {
			changeBehavior (oldOne, 11, false);
		}
	}

	//上抛
	void doUp(){
		walkSpeed = 0;
		if (!faceRight) {
			changeBehavior (oldOne, 5, false);
		} else {
			changeBehavior (oldOne, 12, false);
		}
	}

	//飞
	void doFly(){
		walkSpeed = 0;
		if (!faceRight) {
			changeBehavior (oldOne, 6, false);
		} else {
			changeBehavior (oldOne, 13, false);
		}
	}

	//走
	void doWalk(){		
		// The sign of walkSpeed follows facing, so the enemy moves the way it looks.
		if (faceRight) {
			walkSpeed = thisNpc.WalkSpeed / 100f;
			changeBehavior (oldOne, 8, true);
		} else {
			walkSpeed = -thisNpc.WalkSpeed/ 100f;
			changeBehavior (oldOne, 1, true);
		}
	}

	//站立
	void doStand(){
		walkSpeed = 0;
		if (faceRight) {
			changeBehavior (oldOne, 7, true);
		} else {
			changeBehavior (oldOne, 0, true);
		}
	}

	//改变方向
	void changeDirection(){
		// This runs every frame while out of reach. It restarts the walk only when the shown walk
		// clip does not match faceRight, so a steady walk keeps playing and a flip swaps both clip
		// and speed sign.
		if (!faceRight) {
			if (currentArmature != "l_walk") {
				walkSpeed = -thisNpc.WalkSpeed / 100f;
				changeBehavior (oldOne, 1, true);
			}

		} else {
			if (currentArmature != "r_walk") {
				walkSpeed = thisNpc.WalkSpeed / 100f;
				changeBehavior (oldOne, 8, true);
			}

		}
	}

	//改变动画速率
	public void changeAnimationTimeScale(float timeScale){
		// Only the current clip's armature is changed; a later changeBehavior shows another
		// armature with its own scale.
		armatures [oldOne].Animation.TimeScale = timeScale;
	}

	/// <summary>
	/// Normal drops get an independent 0–9999 roll each, in order, and the first success is taken,
	/// so there is at most one. Each mutex group gets one roll over cumulative odds: for [2000,
	/// 3000], rolls 0–1999 pick the first, 2000–4999 the second, and 5000 or more nothing. Both
	/// lists are filled in step.
	/// </summary>
	void setDropPropInfo(int id, List<int> propIds, List<int> propNums){
		DropPropInfo dp = ReadConfigureInfo.ReadDropInfo (id);
		for (int i = 0; i < dp.NormalDrops.Length; i++) {
			int roll = Random.Range (0, 10000);
			if (roll < dp.NormalDrops [i].DropProbability) {
				propIds.Add (dp.NormalDrops [i].Id);
				propNums.Add (dp.NormalDrops [i].DropNum);
				break;
			}
		}
		for (int i = 0; i < dp.MutexPorps.Count; i++) {
			int roll = Random.Range (0, 10000);
			int probabilityAdd = 0;
			for (int j = 0; j < dp.MutexPorps[i].Length; j++) {
				probabilityAdd += dp.MutexPorps[i][j].DropProbability;
				if (roll < probabilityAdd) {
					propIds.Add (dp.MutexPorps[i][j].Id);
					propNums.Add (dp.MutexPorps[i][j].DropNum);
					break;
				}
			}
		}
	}
}
