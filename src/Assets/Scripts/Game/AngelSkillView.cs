/*
 * Plays a one-off preview of a chosen skill. initInfo stores the id and the name tables, then
 * starts playback, which hides the play button, spawns a pooled particle effect and builds a
 * DragonBones armature. Each frame, Update polls the armature and shows the play button again once
 * the animation completes. It also turns clicks on colliders named play or close into a replay or
 * into hiding this object.
 */
using UnityEngine;
using DragonBones;

public class AngelSkillView : MonoBehaviour
{
    private RaycastHit2D hit;
    private Vector3 inputPos;
    public GameObject play;
    string[] armatureNames;
    string[] effectNames;
    GameObject effect;
    string currentEffect;
    GameObject Angle;
    Armature armature;
    private int skillId = 200011;

    public void initInfo(int currentSkillId)
    {
        skillId = currentSkillId;
        armatureNames = new string[]{"r_skill1","r_skill2","r_skill4","r_skill5","r_skill7","r_skill8","r_skill9"};
        effectNames = new string[] { "skill_01", "skill_02_1", "skill_04", "skill_05", "skill_07", "skill_08", "skill_09" };
        playSkill();

    }
    /// <summary>
    /// The id becomes an index into both name tables: below 200013 the index is id - 200011, from
    /// 200013 to 200015 it is id - 200012, and from 200016 it is id - 200013. For example, 200014
    /// gives index 2 (skill_04, r_skill4), and 200016 gives index 3, as does 200015.
    /// </summary>
    private void playSkill() {
        play.SetActive(false);
        if (skillId < 200013)
        {
            loadEffect(effectNames[skillId - 200011]);
            playBehavior(armatureNames[skillId - 200011], false);
        }
        else if (skillId < 200016)
        {
            loadEffect(effectNames[skillId - 200012]);
            playBehavior(armatureNames[skillId - 200011 - 1], false);
        }
        else {
            loadEffect(effectNames[skillId - 200013]);
            playBehavior(armatureNames[skillId - 200011 - 2], false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        AnimationListener();
        dealInput();
    }
    void dealInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            inputPos.z = 0;
            // A zero direction with a 0.1 distance makes this a hit test at the clicked point,
            // with mask -1 covering all layers.
            hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, -1);
            if (hit.collider != null)
            {
                if (hit.transform.name == "play")
                {
                    playSkill();
                }
                else if (hit.transform.name == "close")
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }

    private void AnimationListener()
    {
        //dragonBones动画播放监听
        if (armature != null && armature.Animation.IsComplete == true)
        {
            play.SetActive(true);
        }
    }
    public void playBehavior(string armatureName, bool isLoop)
    {
        //清除安收动画
        if (armature != null)
        {
            // The previous armature's display is destroyed and its clock entry removed before a
            // new one is built, so the world clock advances only one armature from this view.
            Destroy((armature.Display as DragonBones.Display.UnityArmatureDisplay).Display);
            DragonBones.Animation.WorldClock.Clock.Remove(armature);
        }

        armature = GlobalManager.angle_skill_factory.BuildArmature(armatureName, null, "tian_shi_skill");
        Angle = (armature.Display as DragonBones.Display.UnityArmatureDisplay).Display;
        Angle.name = "Angle";
        Angle.transform.parent = this.transform;
        Angle.transform.localPosition = new Vector3(0, -1.7f, 0);
        Angle.layer = gameObject.layer;
        //dragonBones播放相关
        armature.AdvanceTime(1);
        DragonBones.Animation.WorldClock.Clock.Add(armature);
        armature.Animation.GotoAndPlay(armatureName, -1, -1, isLoop ? 0 : float.NaN, 0);
        showEffect();
    }

    void loadEffect(string name)
    {
        // Asking for the effect already loaded keeps the spawned instance, and showEffect replays
        // it.
        if (name.Equals(currentEffect))
        {
            return;
        }
        currentEffect = name;
        if (effect != null)
        {
            Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(effect.transform);
        }

        Singleton<MapPrefabPoolManager>.Instance.addPool(name);
        effect = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn(name).gameObject;
        effect.transform.parent = transform;
        // Placed at y -10 until showEffect moves it to y -0.8.
        effect.transform.localPosition = new Vector3(0, -10, -9);
    }
    /**
     * 显示技能特效
     */
    void showEffect()
    {
        effect.transform.localPosition = new Vector3(0, -0.8f, -9);
        ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particles.Length; ++i)
        {
            // Particles and legacy animations are forced to play once, like the non-looping
            // armature whose completion re-enables the play button.
            particles[i].loop = false;
            particles[i].Play();
        }

        Animation[] animations = effect.GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < animations.Length; ++i)
        {
            animations[i].wrapMode = WrapMode.Once;
            animations[i].Play();
        }
    }

}
