/*
 * Registers prefabs with the "GamePool" spawn pool on demand. addPool maps a prefab name to a
 * Resources folder and an add method, which loads the Transform and creates a PrefabPool with its
 * own preload, limit and cull settings. Each add method keeps its PrefabPool in a field and skips
 * creation while spawnPool._perPrefabPoolOptions contains that object, so a second call for the
 * same name does nothing. Start must run first, because every add method reads spawnPool.
 */
using UnityEngine;
using PathologicalGames;
using System;
using System.Collections.Generic;

public class GamePrefabPoolManager : Singleton<GamePrefabPoolManager> {
	/// <summary>
	/// Set in Start; the add methods append to its _perPrefabPoolOptions list and then call
	/// CreatePrefabPool on the same pool, looked up again by name.
	/// </summary>
	public SpawnPool spawnPool;
	#region
	/// <summary>
	/// Each field is null until its add method runs, then holds that PrefabPool and serves as the
	/// key for the Contains check that prevents a second registration.
	/// </summary>
	private PrefabPool gameBgPool;
	private PrefabPool mapLayer1;//地形层
	private PrefabPool mapLayer2;
	private PrefabPool topPool;
	private PrefabPool comboPool;
	private PrefabPool gameBtnPool;
	private PrefabPool npcPool;
	private PrefabPool hurtNumPool;
	private PrefabPool critPool;
	private PrefabPool sidestepPool;
	private PrefabPool npcGetHurtPool;
	private PrefabPool reviveTip;
	private PrefabPool gameBgLayer;
	private PrefabPool dropObj;
	private PrefabPool goNextWave;
	private PrefabPool taskPanel;
	private PrefabPool taskTip;
	private PrefabPool pausePanel;
	private PrefabPool getDropDesc;
	private PrefabPool bombTimer;
	private PrefabPool npcWaring;
	private PrefabPool bombNpcTip;
	private PrefabPool bossDropGold;
	private static Dictionary<string, int> dg;

	#endregion
	void Start () {
		// Runs once per instance, so addPool called before Start finds spawnPool null.
		spawnPool = PoolManager.Pools["GamePool"];
	}

	/// <summary>
	/// Folders by name: Layer1, Layer2, NPCPrefab and GameBgLayer load from Prefab/ControlPrefab/;
	/// TopMgr, Combo and GameButtons from Prefab/ResidentPrefab/; HurtNumPre and GoNextWave from
	/// Prefab/; the rest from Prefab/Pool/. For example, "NpcBeHit" loads Prefab/Pool/NpcBeHit into
	/// npcGetHurtPool. Names not listed are ignored.
	/// </summary>
	public void addPool(string name) {
		switch (name) {
		case "BossDropGold":
			addBossDropGold ("Prefab/Pool/" + name);
			break;
		case "NpcWaring":
			addNpcWaring ("Prefab/Pool/" + name);
			break;
		case "BombNpcTip":
			addBombNpcTip ("Prefab/Pool/" + name);
			break;
		case "BombTimer":
			addBombTimer ("Prefab/Pool/" + name);
			break;
		case "GetDropDesc":
			addGetDropDesc ("Prefab/Pool/" + name);
			break;
		case "PausePanel":
			addPausePanel ("Prefab/Pool/" + name);
			break;
		case "TaskTip":
			addTaskTip ("Prefab/Pool/" + name);
			break;
		case "TaskPanel":
			addTaskPanel ("Prefab/Pool/" + name);
			break;
		case "DropObj":
			addDropObj ("Prefab/Pool/" + name);
			break;
		case "ReviveTip":
			addReviveTip ("Prefab/Pool/" + name);
			break;
		case "Layer1":
			addLayer1 ("Prefab/ControlPrefab/" + name);
			break;
		case "Layer2":
			addLayer2 ("Prefab/ControlPrefab/" + name);
			break;
		case "TopMgr":
			addTopMgr ("Prefab/ResidentPrefab/" + name);
			break;
		case "Combo":
			addCombo ("Prefab/ResidentPrefab/" + name);
			break;
		case "GameButtons":
			addGameButtons ("Prefab/ResidentPrefab/" + name);
			break;
		case "NPCPrefab":
			addNpcPool ("Prefab/ControlPrefab/" + name);
			break;
		case "GameBgLayer":
			addGameBg ("Prefab/ControlPrefab/" + name);
			break;
		case "HurtNumPre":
			addHurtNumPool ("Prefab/" + name);
			break;
		case "GoNextWave":
			addGoNextWave ("Prefab/" + name);
			break;
		case "BaojiPre":
			addBaoji ("Prefab/Pool/" + name);
			break;
		case "NpcBeHit":
			addNpcGetHurt ("Prefab/Pool/" + name);
			break;
		case "ShanBiPre":
			addSideStep ("Prefab/Pool/" + name);
			break;
		}
	}

	/// <summary>
	/// Shared pattern for the tip and effect pools that follow: one preloaded instance and
	/// limitInstances false, so spawning past the first creates more instances.
	/// </summary>
	private void addBossDropGold(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (bossDropGold)) {
			bossDropGold = new PrefabPool (Resources.Load<Transform> (path));
			bossDropGold.preloadAmount = 1;
			bossDropGold.limitInstances = false;
			// Added to the options list before CreatePrefabPool, which is what lets the Contains
			// check above detect it on the next call.
			spawnPool._perPrefabPoolOptions.Add (bossDropGold);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (bossDropGold);
		}
	}

	private void addNpcWaring(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (npcWaring)) {
			npcWaring = new PrefabPool (Resources.Load<Transform> (path));
			npcWaring.preloadAmount = 1;
			npcWaring.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (npcWaring);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (npcWaring);
		}
	}

	private void addBombNpcTip(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (bombNpcTip)) {
			bombNpcTip = new PrefabPool (Resources.Load<Transform> (path));
			bombNpcTip.preloadAmount = 1;
			bombNpcTip.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (bombNpcTip);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (bombNpcTip);
		}
	}

	private void addBombTimer(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (bombTimer)) {
			bombTimer = new PrefabPool (Resources.Load<Transform> (path));
			bombTimer.preloadAmount = 1;
			bombTimer.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (bombTimer);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (bombTimer);
		}
	}

	private void addGetDropDesc(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (getDropDesc)) {
			getDropDesc = new PrefabPool (Resources.Load<Transform> (path));
			getDropDesc.preloadAmount = 1;
			getDropDesc.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (getDropDesc);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (getDropDesc);
		}
	}

	private void addBaoji(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (critPool)) {
			critPool = new PrefabPool (Resources.Load<Transform> (path));
			critPool.preloadAmount = 1;
			critPool.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (critPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (critPool);
		}
	}

	private void addNpcGetHurt(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (npcGetHurtPool)) {
			npcGetHurtPool = new PrefabPool (Resources.Load<Transform> (path));
			npcGetHurtPool.preloadAmount = 1;
			npcGetHurtPool.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (npcGetHurtPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (npcGetHurtPool);
		}
	}

	private void addSideStep(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (sidestepPool)) {
			sidestepPool = new PrefabPool (Resources.Load<Transform> (path));
			sidestepPool.preloadAmount = 1;
			sidestepPool.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (sidestepPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (sidestepPool);
		}
	}

	private void addPausePanel(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (pausePanel)) {
			pausePanel = new PrefabPool (Resources.Load<Transform> (path));
			pausePanel.preloadAmount = 1;
			pausePanel.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (pausePanel);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (pausePanel);
		}
	}

	private void addTaskTip(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (taskTip)) {
			taskTip = new PrefabPool (Resources.Load<Transform> (path));
			taskTip.preloadAmount = 1;
			taskTip.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (taskTip);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (taskTip);
		}
	}

	private void addTaskPanel(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (taskPanel)) {
			taskPanel = new PrefabPool (Resources.Load<Transform> (path));
			taskPanel.preloadAmount = 1;
			taskPanel.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (taskPanel);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (taskPanel);
		}
	}

	private void addGoNextWave(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (goNextWave)) {
			goNextWave = new PrefabPool (Resources.Load<Transform> (path));
			goNextWave.preloadAmount = 1;
			goNextWave.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (goNextWave);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (goNextWave);
		}
	}

	private void addDropObj(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (dropObj)) {
			dropObj = new PrefabPool (Resources.Load<Transform> (path));
			dropObj.preloadAmount = 1;
			dropObj.limitInstances = false;
			spawnPool._perPrefabPoolOptions.Add (dropObj);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (dropObj);
		}
	}

	/// <summary>
	/// Same pattern as the tip pools, with limitFIFO and a limitAmount of 1 also set.
	/// </summary>
	private void addReviveTip(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (reviveTip)) {
			reviveTip = new PrefabPool (Resources.Load<Transform> (path));
			reviveTip.preloadAmount = 1;
			reviveTip.limitInstances = false;
			reviveTip.limitFIFO = true;
			reviveTip.limitAmount = 1;
			spawnPool._perPrefabPoolOptions.Add (reviveTip);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (reviveTip);
		}
	}

	/// <summary>
	/// Map layers preload two instances and leave limits and culling at the library defaults.
	/// </summary>
	private void addLayer1(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (mapLayer1)) {
			mapLayer1 = new PrefabPool (Resources.Load<Transform> (path));
			mapLayer1.preloadAmount = 2;
			spawnPool._perPrefabPoolOptions.Add (mapLayer1);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (mapLayer1);
		}
	}

	private void addLayer2(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (mapLayer2)) {
			mapLayer2 = new PrefabPool (Resources.Load<Transform> (path));
			mapLayer2.preloadAmount = 2;
			spawnPool._perPrefabPoolOptions.Add (mapLayer2);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (mapLayer2);
		}
	}

	/// <summary>
	/// Damage numbers preload 5 and cap live instances at 30 with FIFO, so the 31st spawn recycles
	/// the oldest; cullDespawned false keeps despawned ones instead of destroying them.
	/// </summary>
	private void addHurtNumPool(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (hurtNumPool)) {
			hurtNumPool = new PrefabPool (Resources.Load<Transform> (path));
			hurtNumPool.preloadAmount = 5;
			hurtNumPool.limitInstances = true;
			hurtNumPool.limitFIFO = true;
			hurtNumPool.limitAmount = 30;
			hurtNumPool.cullDespawned = false;
			spawnPool._perPrefabPoolOptions.Add (hurtNumPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (hurtNumPool);
		}
	}

	/// <summary>
	/// NPCs preload 15 with no hard cap. Once the instance total passes 30, culling destroys
	/// despawned NPCs at most one per pass after a 10-second delay until the total is back at 30.
	/// </summary>
	private void addNpcPool(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (npcPool)) {
			npcPool = new PrefabPool (Resources.Load<Transform> (path));
			npcPool.preloadAmount = 15;
			npcPool.limitInstances = false;
			npcPool.limitFIFO = true;
			npcPool.limitAmount = 30;
			npcPool.cullDespawned = true;
			npcPool.cullAbove = 30;
			npcPool.cullDelay = 10;
			npcPool.cullMaxPerPass = 1;
			spawnPool._perPrefabPoolOptions.Add (npcPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (npcPool);
		}
	}

	/// <summary>
	/// Single-instance setup: limitInstances with FIFO and a limit of 1, so spawning again reuses
	/// the one existing instance instead of adding a second.
	/// </summary>
	private void addGameButtons(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (gameBtnPool)) {
			gameBtnPool = new PrefabPool (Resources.Load<Transform> (path));
			gameBtnPool.preloadAmount = 1;
			gameBtnPool.limitInstances = true;
			gameBtnPool.limitFIFO = true;
			gameBtnPool.limitAmount = 1;
			spawnPool._perPrefabPoolOptions.Add (gameBtnPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (gameBtnPool);
		}
	}

	/// <summary>
	/// Same single-instance setup as addGameButtons.
	/// </summary>
	private void addCombo(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (comboPool)) {
			comboPool = new PrefabPool (Resources.Load<Transform> (path));
			comboPool.preloadAmount = 1;
			comboPool.limitInstances = true;
			comboPool.limitFIFO = true;
			comboPool.limitAmount = 1;
			spawnPool._perPrefabPoolOptions.Add (comboPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (comboPool);
		}
	}

	/// <summary>
	/// Same single-instance setup as addGameButtons.
	/// </summary>
	private void addTopMgr(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (topPool)) {
			topPool = new PrefabPool (Resources.Load<Transform> (path));
			topPool.preloadAmount = 1;
			topPool.limitInstances = true;
			topPool.limitFIFO = true;
			topPool.limitAmount = 1;
			spawnPool._perPrefabPoolOptions.Add (topPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (topPool);
		}
	}

	/// <summary>
	/// Background preloads one instance and, unlike the single-instance pools above, sets
	/// limitInstances to false.
	/// </summary>
	private void addGameBg(string path) {
		if (!spawnPool._perPrefabPoolOptions.Contains (gameBgPool)) {
			gameBgPool = new PrefabPool (Resources.Load<Transform> (path));
			gameBgPool.preloadAmount = 1;
			gameBgPool.limitInstances = false;
			gameBgPool.limitFIFO = true;
			gameBgPool.limitAmount = 1;
			spawnPool._perPrefabPoolOptions.Add (gameBgPool);
			PoolManager.Pools ["GamePool"].CreatePrefabPool (gameBgPool);
		}
	}
}
