/*
 * Holds the character record as one static instance whose properties read and write PlayerPrefs
 * directly, so values persist across sessions and every caller sees the same data. Unset keys come
 * back as PlayerPrefs defaults, 0 or an empty string. Stats with only getters can be read through
 * this class but not changed by it.
 */
using UnityEngine;

/*
 * 完整的角色数据
 */
public class AngleInfo {
    private static AngleInfo angle = new AngleInfo();

    /// <summary>
    /// The shared instance that AngelInfoPart and Effective read every value through.
    /// </summary>
    public static AngleInfo Angle
    {
        get { return angle; }
    }

    /// <summary>
    /// The properties below read and write PlayerPrefs keys rather than these fields.
    /// </summary>
    private string name;
    private int rank;
    private int experience;
    private int gold;
    private int diamonds;
    private int checkpoint;
    private int taskProgress;

    /// <summary>
    /// 移动速度
    /// </summary>
    private float walkSpeed;

    /// <summary>
    /// 攻击等级
    /// </summary>
    private int attackLevel;

    /// <summary>
    /// 防守等级
    /// </summary>
    private int protectLevel;

    /// <summary>
    /// 血量
    /// </summary>
    private int health;

    /// <summary>
    /// 耐力
    /// </summary>
    private int energy;

    /// <summary>
    /// 暴击概率
    /// </summary>
    private int crit;

    /// <summary>
    /// 闪避概率
    /// </summary>
    private int sidestep;

    private int[] skillIds;

    private float atkTime;

    private int effective;

    private int manual;

	public float AtkTime
	{
		set { PlayerPrefs.SetFloat("AtkTime", value); }
		get { return PlayerPrefs.GetFloat("AtkTime"); }
	}

    public int Manual
    {
        set { PlayerPrefs.SetInt("AngelManual", value); }
        get { return PlayerPrefs.GetInt("AngelManual"); }
    }

    /// <summary>
    /// Power is a weighted sum of the saved stats minus 500, truncated toward zero by the int cast.
    /// Attack 300, protect 100, health 2000, crit 20 and sidestep 15 give 600 + 80 + 200 + 20 + 15
    /// - 500 = 415. It is recomputed on every read.
    /// </summary>
    public int Effective
    {
        get
        {
            return (int)(Angle.AttackLevel * 2f + Angle.ProtectLevel * 0.8f + Angle.Health * 0.1f + Angle.Crit + Angle.Sidestep - 500f);
        }
    }

    public float WalkSpeed
    {
        set { PlayerPrefs.SetFloat("WalkSpeed",value); }
        get { return PlayerPrefs.GetFloat("WalkSpeed"); }
    }

    public string Name
    {
        set { PlayerPrefs.SetString("AngleName",value); }
        get { return PlayerPrefs.GetString("AngleName"); }
    }

    public int Rank
    {
        set { PlayerPrefs.SetInt("AngleRank",value); }
        get { return PlayerPrefs.GetInt("AngleRank"); }
    }

    public int Experience
    {
        set { PlayerPrefs.SetInt("AngleExperience", value); }
        get { return PlayerPrefs.GetInt("AngleExperience"); }
    }

    public int Diamonds
    {
        set { PlayerPrefs.SetInt("AngleDiamonds", value); }
        get { return PlayerPrefs.GetInt("AngleDiamonds"); }
    }

    public int Gold
    {
        set { PlayerPrefs.SetInt("AngleGold", value); }
        get { return PlayerPrefs.GetInt("AngleGold"); }
    }

    public int Checkpoint
    {
        set { PlayerPrefs.SetInt("AngleCheckpoint", value); }
        get { return PlayerPrefs.GetInt("AngleCheckpoint"); }
    }

    public int TaskProgress
    {
        set { PlayerPrefs.SetInt("AngleTaskProgress", value); }
        get { return PlayerPrefs.GetInt("AngleTaskProgress"); }
    }

    /// <summary>
    /// Stored and read through PrefsUtil's array helpers under the key SkillIds.
    /// </summary>
    public int[] SkillIds
    {
        set { PrefsUtil.SetArrayInt("SkillIds",value);}
        get { return PrefsUtil.GetArrayInt("SkillIds"); }
    }

    /// <summary>
    /// Sidestep, Crit, Health, ProtectLevel and AttackLevel have only getters, so this class can
    /// read these keys but never change them.
    /// </summary>
    public int Sidestep
    {
        get { return PlayerPrefs.GetInt("Sidestep"); }
    }

    public int Crit
    {
        get { return PlayerPrefs.GetInt("Crit");}
    }

    public int Energy
    {
        set { PlayerPrefs.SetInt("Energy",value); }
        get { return PlayerPrefs.GetInt("Energy"); }
    }

    public int Health
    {
        get { return PlayerPrefs.GetInt("Health"); }
    }

    public int ProtectLevel
    {
        get { return PlayerPrefs.GetInt("ProtectLevel"); }
    }

    public int AttackLevel
    {
        get { return PlayerPrefs.GetInt("AttackLevel"); }
    }
}
