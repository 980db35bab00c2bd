/*
 * Pause menu that freezes game time while shown and handles quit, sound toggle and resume. init
 * sets the sound icon and sets the time scale to 0. Quit and resume both restore it to 1. The
 * toggle flips BgVoice and SoundVoice together and applies them to the audio managers.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
	public UnityEngine.UI.Image voiceImg;
	public Sprite[] voiceSprites;

	public void init()
	{
		// voiceSprites needs at least two entries: index 1 means on, index 0 means off.
		if (PlayerPrefs.GetInt("BgVoice").Equals(1))
		{
			this.voiceImg.sprite = this.voiceSprites[1];
		}
		else
		{
			this.voiceImg.sprite = this.voiceSprites[0];
		}
		Debug.Log("pause");
		Time.timeScale = 0f;
		GamePayImpl.showADV();
	}

	public void btnQuitClick()
	{
		// Time.timeScale is global and survives scene loads, so it must be reset before MapScene
		// loads.
		Time.timeScale = 1f;
		Singleton<GameSceneManager>.Instance.clearEffects();
		GamePayImpl.failLevel(Singleton<GameSceneManager>.Instance.currentLevelInfo.Id);
		PlayerPrefs.SetString("LastScene", "FailScene");
		Application.LoadLevel("MapScene");
	}

	public void btnVoiceClick()
	{
		// Both keys are set from BgVoice alone, so SoundVoice always ends up matching it even if
		// they differed before.
		if (PlayerPrefs.GetInt("BgVoice").Equals(1))
		{
			PlayerPrefs.SetInt("BgVoice", 0);
			PlayerPrefs.SetInt("SoundVoice", 0);
		}
		else
		{
			PlayerPrefs.SetInt("BgVoice", 1);
			PlayerPrefs.SetInt("SoundVoice", 1);
		}
		this.initVoiceSet();
	}

	private void initVoiceSet()
	{
		if (PlayerPrefs.GetInt("BgVoice") == 1)
		{
			// Each manager is checked for null before use, so the toggle still saves settings when
			// a manager is absent.
			if (AudioManager.getInstance() != null)
			{
				AudioManager.getInstance().setAllowPlay(true);
				AudioManager.getInstance().Play(SoundInfo.getMusicName(2));
			}
		}
		else if (AudioManager.getInstance() != null)
		{
			AudioManager.getInstance().setAllowPlay(false);
			AudioManager.getInstance().Stop();
		}
		if (PlayerPrefs.GetInt("SoundVoice") == 1)
		{
			if (SoundManager.getInstance() != null)
			{
				SoundManager.getInstance().setAllowPlay(true);
			}
		}
		else if (SoundManager.getInstance() != null)
		{
			SoundManager.getInstance().setAllowPlay(false);
			SoundManager.getInstance().Clean();
		}
		if (PlayerPrefs.GetInt("BgVoice").Equals(1))
		{
			this.voiceImg.sprite = this.voiceSprites[1];
		}
		else
		{
			this.voiceImg.sprite = this.voiceSprites[0];
		}
	}

	public void btnGameClick()
	{
		Time.timeScale = 1f;
		Singleton<GameSceneManager>.Instance.pauseTime = false;
		// The panel goes back to the game prefab pool rather than being destroyed.
		Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(base.transform);
	}
}
