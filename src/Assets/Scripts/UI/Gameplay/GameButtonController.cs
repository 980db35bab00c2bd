/*
 * Drives the in-battle control pad by polling seven GUIButtonEvent buttons and turning their touch
 * state into movement and action requests on GameSceneManager's angleManager and the static
 * AngleManager.faceRight. ButtonUpdate is the per-frame entry point: it reads input, times the
 * attack click combo, and consumes GameSceneManager.startSkillCD to start the shared skill
 * cooldown and, when that slot is open, the big-skill cooldown. Cooldowns are shown with sliding
 * mask RectTransforms and countdown texts, and while they run cd_duration and bigSkill_duration
 * block the matching requests. Other code locks or unlocks slots with setOpenState, marks an
 * upgraded skill with setSkillUp and shows or hides the big skill with setBigSkill.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
public class GameButtonController : UIBehaviour 
{
    public GameObject forwardBtnBg;
    public GameObject backBtnBg;
    public GameObject bigSkillObj;
    public Button btn_forward;//前进
    public Button btn_back;//后退
    public Button btn_attack;//攻击
    public Button btn_skill1;//技能1
    public Button btn_skill2;//技能2
    public Button btn_skill3;//技能3
    public Button btn_big_skill;//超杀
    public static int bigSkillState = 1;
    private GUIButtonEvent forwardEvent;
    private GUIButtonEvent backEvent;
    private GUIButtonEvent attackEvent;
    private GUIButtonEvent skill1Event;
    private GUIButtonEvent skill2Event;
    private GUIButtonEvent skill3Event;
    private GUIButtonEvent skillBigEvent;

    private Image skill1_img;
    private Image skill2_img;
    private Image skill3_img;
    private Image skill_big_img;
    /// <summary>
    /// Shared icon table: regular skills are looked up by skill id minus 200011 (id 200011 gives
    /// index 0, id 200013 gives index 2), the big skill by spcailSkillId minus 1.
    /// </summary>
    public Sprite[] skillIcons;

    public Image upSkill;
    public GameObject upLight;
    public GameObject rotationLight;
    public GameObject bigFire;

    /// <summary>
    /// showBtnLight switches on entries up to index 9, so the array needs at least ten entries.
    /// </summary>
    public GameObject[] btnLights;
    /// <summary>
    /// Caches the event and image components that dealInput and the cooldown code use, then dims
    /// both direction buttons and their backgrounds to 40% alpha, the resting look the fade
    /// coroutines return to.
    /// </summary>
    void Start()
    {
        forwardEvent = btn_forward.GetComponent<GUIButtonEvent>();
        backEvent = btn_back.GetComponent<GUIButtonEvent>();
        attackEvent = btn_attack.GetComponent<GUIButtonEvent>();
        skill1Event = btn_skill1.GetComponent<GUIButtonEvent>();
        skill2Event = btn_skill2.GetComponent<GUIButtonEvent>();
        skill3Event = btn_skill3.GetComponent<GUIButtonEvent>();
        skillBigEvent = btn_big_skill.GetComponent<GUIButtonEvent>();
        skill1_img = btn_skill1.GetComponent<Image>();
        skill2_img = btn_skill2.GetComponent<Image>();
        skill3_img = btn_skill3.GetComponent<Image>();
        skill_big_img = btn_big_skill.GetComponent<Image>();
        // The upgrade and big-skill visuals are hidden half a second later by setBtnState, not
        // here.
        StartCoroutine(setBtnState());

        forwardBg = forwardBtnBg.GetComponent<Image>();
        forwardBtn = btn_forward.GetComponent<Image>();
        forwardBg.color = new Color(1,1,1,0.4f);
        forwardBtn.color = new Color(1,1,1,0.4f);
        backBg = backBtnBg.GetComponent<Image>();
        backBtn = btn_back.GetComponent<Image>();
        backBg.color = new Color(1,1,1,0.4f);
        backBtn.color = new Color(1,1,1,0.4f);

    }
    /// <summary>
    /// After 0.5 s hides the upgrade marker, both lights and the fire effect, and puts the
    /// big-skill slot into its closed state through setBigSkill(false).
    /// </summary>
    IEnumerator setBtnState()
    {
        yield return new WaitForSeconds(0.5f);
        upSkill.gameObject.SetActive(false);
        upLight.SetActive(false);
        rotationLight.SetActive(false);
        bigFire.SetActive (false);
        setBigSkill(false);
    }
    /// <summary>
    /// Attack clicks counted in the current combo window; static, and reset to 0 by ButtonUpdate
    /// when the window ends.
    /// </summary>
    public static int click_num = 0;
    /// <summary>
    /// Seconds since the click that opened the current combo; later clicks do not restart it.
    /// </summary>
    private float dh_time = 0;
    private bool startDH = false;
    private float big_skill_cd;
    /// <summary>
    /// Not a Unity message, so it runs only when its owner calls it, normally once per frame.
    /// </summary>
    public void ButtonUpdate()
    {
        dealInput();

        // The window is measured from the click that set startDH: clicks at 0, 0.3 and 0.6 s give
        // click_num 3, and just after 0.9 s the count drops back to 0.
        if (startDH)
        {
            dh_time += Time.deltaTime;

            if (dh_time > 0.9f)
            {
                startDH = false;
                dh_time = 0;
                click_num = 0;
            }
        }
        // The flag is cleared at once so each request starts the cooldowns a single time;
        // startCDTime leaves GameSceneManager.CDTime untouched until it finishes, so
        // bigSkillCDTime, started right after it, can still read that value.
        if (GameSceneManager.startSkillCD)
        {
            GameSceneManager.startSkillCD = false;
            StartCoroutine(startCDTime());
            if (openState[3])
            {
                StartCoroutine(bigSkillCDTime());
            }
            changeIcon();
        }
    }
    /// <summary>
    /// True while forward is held; the fade coroutine polls it and stops fading when the button is
    /// pressed again.
    /// </summary>
    private bool forwardOnClick = false;
    /// <summary>
    /// Pressed: sets button and background to full white and ends at once. Released: waits 0.1 s,
    /// then eases from white toward 40% alpha over 0.8 s with easeOutBack, leaving the loop early
    /// if forward is pressed again, and afterwards sets both images to 40% alpha.
    /// </summary>
    IEnumerator changeforwardState()
    {
        if (forwardOnClick)
        {
            forwardBtn.color = Color.white;
            forwardBg.color = Color.white;
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            float i = 0.0f;
            float time = 0.8f;
            // rate carries i from 0 to 1 in 0.8 s; at 60 frames per second each step adds about
            // 0.021.
            float rate = 1 / time;
            while (i < 1 && !forwardOnClick)
            {
                i += Time.deltaTime * rate;
                forwardBtn.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0.4f), Tween.easeOutBack(0, 1, i));
                forwardBg.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0.4f), Tween.easeOutBack(0, 1, i));
                yield return 0;
            }
            forwardBtn.color = new Color(1, 1, 1, 0.4f);
            forwardBg.color = new Color(1, 1, 1, 0.4f);
        }
    }

    private bool backOnClick = false;
    /// <summary>
    /// Same press-and-fade behaviour as changeforwardState, applied to the back button images.
    /// </summary>
    IEnumerator changebackState()
    {
        if (backOnClick)
        {
            backBtn.color = Color.white;
            backBg.color = Color.white;
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            float i = 0.0f;
            float time = 0.8f;
            float rate = 1 / time;
            while (i < 1 && !backOnClick)
            {
                i += Time.deltaTime * rate;
                backBtn.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0.4f), Tween.easeOutBack(0, 1, i));
                backBg.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0.4f), Tween.easeOutBack(0, 1, i));
                yield return 0;
            }
            backBtn.color = new Color(1, 1, 1, 0.4f);
            backBg.color = new Color(1, 1, 1, 0.4f);
        }
    }

    //技能按钮
    private bool onBlueAnim;
    /// <summary>
    /// Movement is decided first, then at most one action: the big skill wins over skills 1 to 3,
    /// which win over attack, and each non-attack branch clears attackEvent.isTouch so a held
    /// attack does not fire alongside it.
    /// </summary>
    void dealInput()
    {
        // No direction held: both buttons begin fading back and the movement request is cleared to
        // -1.
        if (!forwardEvent.isTouch && !backEvent.isTouch)
        {
            if (forwardOnClick)
            {
                forwardOnClick = false;
                StartCoroutine(changeforwardState());
            }
            if (backOnClick)
            {
                backOnClick = false;
                StartCoroutine(changebackState());
            }
            GameSceneManager.Instance.angleManager.dic_request = -1;
        }
        else if (!forwardEvent.isTouch && backEvent.isTouch)
        {
            // While the big-skill cooldown runs, touching a direction leaves the method here, so
            // neither movement nor the skill and attack requests below are updated this frame.
            if (bigSkill_duration) return;
            if (forwardOnClick)
            {
                forwardOnClick = false;
                StartCoroutine(changeforwardState());
            }
            backOnClick = true;
            StartCoroutine(changebackState());
            // 2 requests movement backward, with faceRight cleared.
            GameSceneManager.Instance.angleManager.dic_request = 2;
            AngleManager.faceRight = false;
        }
        else if (forwardEvent.isTouch && !backEvent.isTouch)
        {
            if (bigSkill_duration) return;
            forwardOnClick = true;
            StartCoroutine(changeforwardState());

            if (backOnClick)
            {
                backOnClick = false;
                StartCoroutine(changebackState());
            }
            // 1 requests movement forward, with faceRight set.
            GameSceneManager.Instance.angleManager.dic_request = 1;
            AngleManager.faceRight = true;
        }
        //前和后同时按
        else if (forwardEvent.isTouch && backEvent.isTouch)
        {
            if (bigSkill_duration) return;
            // Forward takes precedence, so holding both buttons behaves exactly like forward
            // alone.
            forwardOnClick = true;
            StartCoroutine(changeforwardState());

            if (backOnClick)
            {
                backOnClick = false;
                StartCoroutine(changebackState());
            }
            GameSceneManager.Instance.angleManager.dic_request = 1;
            AngleManager.faceRight = true;
        }

        if (skillBigEvent.isTouch)
        {
            // Requests 9 only when the big-skill slot is open and its cooldown is idle; otherwise
            // the action request is cleared to -1.
            if ((!bigSkill_duration)&&openState[3])
                GameSceneManager.Instance.angleManager.touch_request = 9;
            else
                GameSceneManager.Instance.angleManager.touch_request = -1;
            attackEvent.isTouch = false;
        }
        else if (skill1Event.isTouch)
        {
            Debug.Log("skill1Event.isTouch");
            // Skills 1, 2 and 3 request 2, 3 and 4, and only when the shared cooldown is idle and
            // the slot is open.
            if ((!cd_duration)&&(openState[0]))
                GameSceneManager.Instance.angleManager.touch_request = 2;
            else
            {
                // A locked slot shows the shortage tip; while a tip is still playing the method
                // returns here, leaving touch_request and attackEvent.isTouch as they were.
                if (!openState[0])
                {
                    if (onBlueAnim)
                        return;
                    StartCoroutine(showBlueTip());
                }
                GameSceneManager.Instance.angleManager.touch_request = -1;
            }
            attackEvent.isTouch = false;
        }
        else if (skill2Event.isTouch)
        {
            if ((!cd_duration)&&(openState[1]))
                GameSceneManager.Instance.angleManager.touch_request = 3;
            else 
            {
                if (!openState[1])
                {
                    if (onBlueAnim)
                        return;
                    StartCoroutine(showBlueTip());
                }
                GameSceneManager.Instance.angleManager.touch_request = -1;
            }
            attackEvent.isTouch = false;
        }
        else if (skill3Event.isTouch)
        {
            if ((!cd_duration)&&(openState[2]))
                GameSceneManager.Instance.angleManager.touch_request = 4;
            else
            {
                if (!openState[2])
                {
                    if (onBlueAnim)
                        return;
                    StartCoroutine(showBlueTip());
                }
                GameSceneManager.Instance.angleManager.touch_request = -1;
            }
            attackEvent.isTouch = false;
        }
        else
        {
            // The raw touch is mirrored first, then the touch state overrides it: a finished click
            // requests 7 once, counts toward the combo and is reset to none so the next frame does
            // not count it again; a held press keeps requesting 7; any other state clears both.
            GameSceneManager.Instance.angleManager.attackIsTouch = attackEvent.isTouch;
            if (attackEvent.touchState.Equals(TouchState.Click))
            {
                startDH = true;
                click_num++;
                GameSceneManager.Instance.angleManager.touch_request = 7;
                attackEvent.touchState = TouchState.none;//恢复状态
                GameSceneManager.Instance.angleManager.attackIsTouch = false;
            } else if (attackEvent.touchState.Equals(TouchState.Down))
            {
                GameSceneManager.Instance.angleManager.attackIsTouch = true;
                GameSceneManager.Instance.angleManager.touch_request = 7;
            } else
            {
                GameSceneManager.Instance.angleManager.attackIsTouch = false;
                GameSceneManager.Instance.angleManager.touch_request = -1;
            }
        }
    }

    /// <summary>
    /// Registers BlueUnEnough with the pool, spawns it under this object's parent 30 units above
    /// that parent's origin at unit scale, blocks new tips for 0.7 s and returns it to the pool 1 s
    /// after spawning.
    /// </summary>
    IEnumerator showBlueTip()
    {
        onBlueAnim = true;
        MapPrefabPoolManager.Instance.addPool("BlueUnEnough");
        GameObject blueTip = MapPrefabPoolManager.Instance.spawnPool.Spawn("BlueUnEnough").gameObject;
        blueTip.transform.parent = transform.parent;
        blueTip.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        blueTip.GetComponent<RectTransform>().localPosition = new Vector3(0, 30, 0);
        yield return new WaitForSeconds(0.7f);
        onBlueAnim = false;
        yield return new WaitForSeconds(0.3f);
        MapPrefabPoolManager.Instance.spawnPool.Despawn(blueTip.transform);
    }

    private Image forwardBg;
    private Image forwardBtn;
    private Image backBg;
    private Image backBtn;
    private bool cd_duration = false;
    private bool bigSkill_duration = false;
    /// <summary>
    /// Entries 0 to 2 belong to skills 1 to 3 and the last entry to the big skill; loops over
    /// regular skills stop at Length - 1 so that last slot is left to bigSkillCDTime and
    /// setBigSkill.
    /// </summary>
    public RectTransform[] skill_masks;
    public Text[] countDowns;
    /// <summary>
    /// Unlock flags indexed like skill_masks: 0 to 2 for the skills, 3 for the big skill; all start
    /// open.
    /// </summary>
    bool[] openState = new bool[]{true,true,true,true};
    /// <summary>
    /// Runs the cooldown shared by the three skills over GameSceneManager.CDTime seconds, sliding
    /// each open slot's mask from 0 down to -58 and counting its label down once per accumulated
    /// second.
    /// </summary>
    IEnumerator startCDTime()
    {
        float time = 0f;
        float secondTime = 0;
        // The label starts at the truncated whole seconds: a CDTime of 3.6 shows 3S.
        int countDown = (int)GameSceneManager.CDTime;
        cd_duration = true;
        // Any pending action request is dropped when the cooldown begins.
        GameSceneManager.Instance.angleManager.touch_request = -1;
        for (int i = 0; i < countDowns.Length - 1;i++)
        {
            if (openState[i])
                countDowns[i].text = countDown.ToString()+"S";
        }
        for (int i = 0; i < skill_masks.Length - 1;i++)
        {
            if (openState[i])
                skill_masks[i].localPosition = new Vector3(0, 0, 0);
        }
        // The mask moves linearly with elapsed time: with CDTime 2, after 0.5 s it sits at -58 ×
        // 0.25 = -14.5.
        while (time <= GameSceneManager.CDTime)
        {
            time += Time.deltaTime;
            for (int i = 0; i < skill_masks.Length - 1;i++)
            {
                if (openState[i])
                    skill_masks[i].localPosition = new Vector3(0, -58 * (time / GameSceneManager.CDTime), 0);
            }
            secondTime += Time.deltaTime;

            // secondTime is zeroed rather than reduced by 1, so the part past each second is
            // dropped; the label never shows less than 1S and is blanked only after the loop.
            if (secondTime >= 1)
            {
                secondTime = 0;
                countDown--;
                for (int i = 0; i < countDowns.Length - 1;i++ )
                {
                    if (openState[i])
                    {
                        if (countDown < 1)
                            countDown = 1;
                        countDowns[i].text = countDown + "S";}
                }
            }
            yield return 0;
        }

        for (int i = 0; i < skill_masks.Length - 1;i++)
        {
            if (openState[i])
                skill_masks[i].localPosition = new Vector3(0, -58, 0);
        }
        for (int i = 0; i < countDowns.Length - 1;i++)
        {
            if (openState[i])
                countDowns[i].text = string.Empty;
        }
        // Resets the shared duration and re-enables skill requests in dealInput.
        GameSceneManager.CDTime = 0;
        cd_duration = false;
    }
    /// <summary>
    /// Runs the big-skill cooldown for CDTime plus big_skill_cd seconds, sliding the last mask from
    /// 0 down to -63 and showing the truncated remaining seconds each frame; bigSkill_duration
    /// stays true throughout, blocking the big-skill request and direction input in dealInput.
    /// </summary>
    IEnumerator bigSkillCDTime()
    {
        float time = 0f;
        float totalTime = GameSceneManager.CDTime + big_skill_cd;
        countDowns[countDowns.Length - 1].text = ((int)totalTime).ToString() + "S";
        bigSkill_duration = true;
        skill_masks[skill_masks.Length - 1].localPosition = new Vector3(0, 0, 0);
        while (time <= totalTime)
        {
            time += Time.deltaTime;
            skill_masks[skill_masks.Length - 1].localPosition = new Vector3(0, -63 * (time / totalTime), 0);
            // Truncation means that with 5 s total, 4.3 s remaining shows 4S and the final second
            // shows 0S.
            countDowns[countDowns.Length - 1].text = ((int)(totalTime - time)).ToString() + "S";
            yield return 0;
        }
        skill_masks[countDowns.Length - 1].localPosition = new Vector3(0, -63, 0);
        countDowns[skill_masks.Length - 1].text = string.Empty;
        // big_skill_cd returns to 0, so the next cooldown lasts CDTime alone unless it is set
        // again.
        big_skill_cd = 0;
        bigSkill_duration = false;
    }
    /// <summary>
    /// seq indexes openState and skill_masks, so 0 to 3 are valid. Opening moves the mask to its
    /// cleared position (-58 for skills, -63 for the big skill); locking moves it to 0, where a
    /// mask also sits at the start of a cooldown.
    /// </summary>
    public void setOpenState(int seq,bool isOpen)
    {
        if (isOpen)
        {
            openState[seq] = true;
            if (seq != 3)
                skill_masks[seq].localPosition = new Vector3(0, -58, 0);
            else
                skill_masks[seq].localPosition = new Vector3(0, -63, 0);
        }
        else
        {
            openState[seq] = false;
            skill_masks[seq].localPosition = new Vector3(0, 0, 0);
        }
    }

    private int skillUpId = 0;
    /// <summary>
    /// A negative seq hides the upgrade marker and rotating light and restores every icon. Values 1
    /// to 3 refresh that skill's icon, move both lights over its button and reparent the marker
    /// onto it. Any other non-negative value still starts showBtnLight and switches the marker and
    /// lights on without moving them.
    /// </summary>
    public void setSkillUp(int seq)
    {
        // Stored before showBtnLight starts, because that coroutine picks its lights from
        // skillUpId.
        skillUpId = seq;
        if (seq < 0)
        {
            upSkill.gameObject.SetActive(false);
            rotationLight.SetActive(false);
            changeIcon();
            return;
        }
        else
        {
            StartCoroutine(showBtnLight());
            upSkill.gameObject.SetActive(true);

            Vector3 tempPos;
            if (seq.Equals(1))
            {
                // currentSkillIds[0] holds skill 1's id; minus 200011 it indexes skillIcons.
                skill1_img.sprite = skillIcons[GameSceneManager.Instance.currentSkillIds[0] - 200011];
                RectTransform rotationLightRect = rotationLight.GetComponent<RectTransform>();
                tempPos = skill1_img.GetComponent<RectTransform>().position;
                upLight.GetComponent<RectTransform>().position = tempPos;
                rotationLightRect.position = tempPos;
                
                // Reparenting keeps the marker on the button, and a zero local position centres it
                // there.
                upSkill.transform.parent = btn_skill1.transform;
                upSkill.GetComponent<RectTransform>().localPosition = Vector3.zero;
            }
            else if (seq.Equals(2))
            {
                skill2_img.sprite = skillIcons[GameSceneManager.Instance.currentSkillIds[1] - 200011];
                RectTransform rotationLightRect = rotationLight.GetComponent<RectTransform>();
                tempPos = skill2_img.GetComponent<RectTransform>().position;
                upLight.GetComponent<RectTransform>().position = tempPos;
                rotationLightRect.position = tempPos;

                upSkill.transform.parent = btn_skill2.transform;
                upSkill.GetComponent<RectTransform>().localPosition = Vector3.zero;
            }
            else if (seq.Equals(3))
            {
                skill3_img.sprite = skillIcons[GameSceneManager.Instance.currentSkillIds[2] - 200011];
                RectTransform rotationLightRect = rotationLight.GetComponent<RectTransform>();
                tempPos = skill3_img.GetComponent<RectTransform>().position;
                upLight.GetComponent<RectTransform>().position = tempPos;
                rotationLightRect.position = tempPos;

                upSkill.transform.parent = btn_skill3.transform;
                upSkill.GetComponent<RectTransform>().localPosition = Vector3.zero;
            }

            rotationLight.SetActive(true);
            upLight.SetActive(true);
        }
    }

    /// <summary>
    /// Flashes three btnLights entries for 0.8 s. skillUpId 1, 2 and 3 light entries 0, 2, 6; 0, 1,
    /// 4; and 1, 2, 5, then also hide upLight. Otherwise, when spcailSkillId is 9, the set follows
    /// touch_request: 2 gives 0, 3, 7; 3 gives 1, 3, 8; any other value gives 2, 3, 9. With none of
    /// these, nothing is shown.
    /// </summary>
    IEnumerator showBtnLight()
    {
        if (skillUpId.Equals(1))
        {
            btnLights[0].SetActive(true);
            btnLights[2].SetActive(true);
            btnLights[6].SetActive(true);

            yield return new WaitForSeconds(0.8f);

            btnLights[0].SetActive(false);
            btnLights[2].SetActive(false);
            btnLights[6].SetActive(false);
            upLight.SetActive(false);
        }
        else if (skillUpId.Equals(2))
        {
            btnLights[0].SetActive(true);
            btnLights[1].SetActive(true);
            btnLights[4].SetActive(true);

            yield return new WaitForSeconds(0.8f);

            btnLights[0].SetActive(false);
            btnLights[1].SetActive(false);
            btnLights[4].SetActive(false);
            upLight.SetActive(false);
        }
        else if (skillUpId.Equals(3))
        {
            btnLights[1].SetActive(true);
            btnLights[2].SetActive(true);
            btnLights[5].SetActive(true);

            yield return new WaitForSeconds(0.8f);

            btnLights[1].SetActive(false);
            btnLights[2].SetActive(false);
            btnLights[5].SetActive(false);
            upLight.SetActive(false);
        }else if(GameSceneManager.Instance.angleManager.spcailSkillId.Equals(9))
        {
            if(GameSceneManager.Instance.angleManager.touch_request.Equals(2))
            {
                btnLights[0].SetActive(true);
                btnLights[3].SetActive(true);
                btnLights[7].SetActive(true);

                yield return new WaitForSeconds(0.8f);

                btnLights[0].SetActive(false);
                btnLights[3].SetActive(false);
                btnLights[7].SetActive(false);
            }
            else if (GameSceneManager.Instance.angleManager.touch_request.Equals(3))
            {
                btnLights[1].SetActive(true);
                btnLights[3].SetActive(true);
                btnLights[8].SetActive(true);

                yield return new WaitForSeconds(0.8f);

                btnLights[1].SetActive(false);
                btnLights[3].SetActive(false);
                btnLights[8].SetActive(false);
            }
            else
            {
                btnLights[2].SetActive(true);
                btnLights[3].SetActive(true);
                btnLights[9].SetActive(true);
                
                yield return new WaitForSeconds(0.8f);
                
                btnLights[2].SetActive(false);
                btnLights[3].SetActive(false);
                btnLights[9].SetActive(false);
            }
        }


    }
    /// <summary>
    /// Opening sets the big-skill icon from spcailSkillId, flashes the lights, shows the fire,
    /// rotating light and slot, moves the rotating light to the slot's local position and clears
    /// the mask to -63. Closing covers the slot with the mask at 0, drops any pending big-skill
    /// touch, clears bigSkill_duration and hides those effects.
    /// </summary>
    public void setBigSkill(bool open)
    {
        if (open)
        {
            skill_big_img.sprite = skillIcons[GameSceneManager.Instance.angleManager.spcailSkillId - 1];
            StartCoroutine(showBtnLight());
            bigFire.SetActive(true);
            rotationLight.SetActive(true);
            bigSkillObj.SetActive(true);
            rotationLight.GetComponent<RectTransform>().localPosition = bigSkillObj.GetComponent<RectTransform>().localPosition;
            skill_masks[skill_masks.Length - 1].localPosition = new Vector3(0,-63,0);
            countDowns[countDowns.Length - 1].text = string.Empty;
        }
        else
        {
            skill_masks[skill_masks.Length - 1].localPosition = new Vector3(0,0,0);
            countDowns[countDowns.Length - 1].text = string.Empty;
            skillBigEvent.isTouch = false;
            bigSkill_duration = false;
            bigSkillObj.SetActive(false);
            bigFire.SetActive(false);
            rotationLight.SetActive(false);
        }
    }

    /// <summary>
    /// The big-skill icon is changed only for a positive spcailSkillId, since index spcailSkillId -
    /// 1 would otherwise be negative.
    /// </summary>
    private void changeIcon()
    {
        skill1_img.sprite = skillIcons[GameSceneManager.Instance.currentSkillIds[0] - 200011];
        skill2_img.sprite = skillIcons[GameSceneManager.Instance.currentSkillIds[1] - 200011];
        skill3_img.sprite = skillIcons[GameSceneManager.Instance.currentSkillIds[2] - 200011];
        if (GameSceneManager.Instance.angleManager.spcailSkillId > 0)
        {
            skill_big_img.sprite = skillIcons[GameSceneManager.Instance.angleManager.spcailSkillId - 1];
        }
    }
}
