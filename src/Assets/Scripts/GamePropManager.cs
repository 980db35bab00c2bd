/*
 * Keeps the backpack, the worn decorations and the suit bonuses in persistent storage through
 * PrefsUtil, and turns them into the player's attribute values. The backpack is two parallel
 * arrays, item IDs and item counts, that share indexes. Every property read loads its array from
 * storage, and every write saves it back. setSuit works out suit bonuses from the worn items and
 * stores them under "SuitAddValue". refrashAnglePreprotyInfos reads that stored bonus, so setSuit
 * has to run first for the attributes to include the current suits.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 管理背包道具、穿戴装备及套装属性
/// </summary>
public class GamePropManager : MonoBehaviour
{
    #region
    /// <summary>
    /// Every caller of Instance gets this one statically created object.
    /// </summary>
    private static GamePropManager instance = new GamePropManager();
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static GamePropManager Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    #region
    /// <summary>
    /// 背包里道具ID及道具数目
    /// </summary>
    public int[] BackpackIds
    {
        // The array comes from storage on each read, so loops that index this property load it
        // again each time round.
        get
        {
            return PrefsUtil.GetArrayInt("BackpackIds");
        }
        set
        {
            PrefsUtil.SetArrayInt("BackpackIds", value);
        }
    }
    /// <summary>
    /// Index i here holds the count of the item at BackpackIds[i], so the two arrays must always be
    /// written together and keep the same length.
    /// </summary>
    public int[] BackpackNums
    {
        get
        {
            return PrefsUtil.GetArrayInt("BackpackNums");
        }
        set
        {
            PrefsUtil.SetArrayInt("BackpackNums", value);
        }
    }

    /// <summary>
    /// setSuit and refrashAnglePreprotyInfos read this list, and each entry is a prop ID passed to
    /// ReadConfigureInfo.getPropInfo.
    /// </summary>
    public int[] WearDecorationIds
    {
        get
        {
            return PrefsUtil.GetArrayInt("WearDecorationIds");
        }
        set
        {
            PrefsUtil.SetArrayInt("WearDecorationIds", value);
        }
    }
    #endregion

    /// <summary>
    /// 背包道具减去一定的数值
    /// </summary>
    /// <param name="propId">Prop identifier.</param>
    /// <param name="num">Number.</param>
    public void MinusBackPackId(int propId,int num)
    {
        // Only the first slot with a matching ID is changed. If the ID is not found, nothing is
        // stored.
        for (int i = 0; i < BackpackIds.Length; i++)
        {                 
            if (propId.Equals(BackpackIds[i]))
            {
                // When the amount taken equals the stored count, the slot is removed. For example,
                // IDs [3,7] with counts [2,5] and a call of (7,5) become IDs [3] with counts [2].
                if(BackpackNums[i].Equals(num))
                {
                    ///删除背包中道具
                    int[] newBackpackIds = new int[BackpackIds.Length-1];
                    // Both new arrays are one slot shorter, and position keeps the items that
                    // remain in their original order.
                    int[] newBackpackNums = new int[BackpackIds.Length-1];
                    int position=0;//记录位置
                    for(int j=0;j<BackpackIds.Length;j++)
                    {
                        if(j!=i)
                        {
                            newBackpackIds[position]=BackpackIds[j];
                            newBackpackNums[position]=BackpackNums[j];
                            position++;
                        }
                    }
                    // The IDs and counts are saved one right after the other so that their indexes
                    // stay in step.
                    BackpackIds=newBackpackIds;
                    BackpackNums=newBackpackNums;
                }
                else
                {
                    // Otherwise the count only goes down. For example, (7,2) turns counts [2,5]
                    // into [2,3]. The setter call is what saves the changed array.
                    int[] nums=BackpackNums;
                    nums[i] -= num;
                    BackpackNums= nums;
                }
                break;
            }
        }
    }
    /// <summary>
    /// 背包中添加某种道具
    /// </summary>
    /// <param name="propId">Prop identifier.</param>
    /// <param name="num">Number.</param>
    public void addBackPackId(int propId,int num)
    {
        // An ID that is already in the backpack has its count raised. A new ID is added at the end
        // as a new slot.
        bool find=false;
        for(int i=0;i<BackpackIds.Length;i++)
        {
            if(propId.Equals(BackpackIds[i]))
            {
                find=true;
                int[] nums=BackpackNums;
                nums[i] += num;
                BackpackNums= nums;
                Debug.Log("add propId="+propId+",current num="+BackpackNums[i]);
                break;
            }
        }
        if(!find)
        {
            // The loop above found no match, so both arrays grow by one and the old entries are
            // copied across unchanged.
            int[] newBackpackIds=new int[BackpackIds.Length+1];
            int[] newBackpackNums=new int[BackpackIds.Length+1];
            for(int i=0;i<BackpackIds.Length;i++)
            {
                newBackpackIds[i]=BackpackIds[i];
                newBackpackNums[i]=BackpackNums[i];
            }
            // The new item goes in the last index, BackpackIds.Length, which the old arrays did
            // not have.
            newBackpackIds[BackpackIds.Length]=propId;
            newBackpackNums[BackpackIds.Length]=num;
            BackpackIds=newBackpackIds;
            BackpackNums=newBackpackNums;
            Debug.Log("add propId="+propId+",current num="+BackpackNums[BackpackNums.Length-1]);
        }

    }

    /// <summary>
    /// 计算所穿装备的套装信息及套装加成
    /// </summary>
    public int[] setSuit()
    {
        // Only worn items whose DecorationID is below 7 put their SuitId here. A value of 0 is
        // skipped later, whether the slot was never filled or the item has no suit.
        int[] wornSuitIds=new int[6];//所穿装备的套装ID
        int j=0;
        for(int i=0;i<WearDecorationIds.Length;i++)
        {
            // getPropInfo is called twice for the same item, once to check the slot type and once
            // to read its SuitId.
            if(ReadConfigureInfo.getPropInfo(WearDecorationIds[i]).DecorationID<7)
            {
                wornSuitIds[j++]=ReadConfigureInfo.getPropInfo(WearDecorationIds[i]).SuitId;
            }
        }

        // distinctSuitIds lists each non-zero suit ID once, in the order it first appears.
        List<int> distinctSuitIds=new List<int>();
        for(int i=0;i<wornSuitIds.Length;i++)
        {
            if(wornSuitIds[i]!=0)
            {
                if(distinctSuitIds.Count>0)
                {
                    bool alreadyAdded=false;
                    for(int k=0;k<distinctSuitIds.Count;k++)
                    {
                        if(distinctSuitIds[k]==wornSuitIds[i])
                        {
                            alreadyAdded=true;
                            break;
                        }
                    }
                    if(!alreadyAdded)
                    {
                        distinctSuitIds.Add(wornSuitIds[i]);
                    }
                }
                else
                {
                    distinctSuitIds.Add(wornSuitIds[i]);
                }
            }
        }

        // This array has five attribute totals, and the configured attribute IDs run from 1 to 5
        // into it. saveSuitId and saveSuitCount are parallel lists of each suit that is active and
        // the tier it reached.
        int[] suitAddValues=new int[5];//套装增加的属性值
        List<int> saveSuitId=new List<int>();
        List<int> saveSuitCount=new List<int>();
        // Example: worn suit IDs [5,5,5,8,0,0] give distinct IDs [5,8]. Suit 5 counts 3 and earns
        // only its two-piece bonus, saved as (5,2). Suit 8 counts 1 and is skipped.
        for (int i = 0; i < distinctSuitIds.Count; i++)
        {
            int countNum=0;//统计出现次数
            for(int k=0;k<wornSuitIds.Length;k++)
            {
                if(wornSuitIds[k]==distinctSuitIds[i])
                {
                    countNum++;
                }
            }
            // A suit worn only once gives no bonus and is not saved.
            if(countNum>1)
            {
             
                SuitInfo suitInfo=ReadConfigureInfo.ReadSuitInfo(distinctSuitIds[i]);
                // Higher tiers add up: six pieces apply the six, four and two-piece bonuses, and
                // four or five pieces apply the four and two-piece bonuses.
                if(countNum==6)
                {
                    /// 添加六件套效果
                    for (int k=0;k<suitInfo.SixIds.Length;k++)
                    {
                        // Each attribute ID is 1-based, so it goes down by one to index
                        // suitAddValues.
                        suitAddValues[suitInfo.SixIds[k]-1]+=suitInfo.SixAddNums[k];
                    } 
                    /// 添加四件套效果
                    for (int k=0;k<suitInfo.FourIds.Length;k++)
                    {
                        suitAddValues[suitInfo.FourIds[k]-1]+=suitInfo.FourAddNums[k];
                    } 
                    /// 添加两件套效果
                    for (int k=0;k<suitInfo.TwoIds.Length;k++)
                    {
                        suitAddValues[suitInfo.TwoIds[k]-1]+=suitInfo.TwoAddNums[k];
                    } 
                    saveSuitId.Add(distinctSuitIds[i]);
                    saveSuitCount.Add(6);
                }
                else if(countNum>=4)
                {
                    /// 添加四件套效果
                    for (int k=0;k<suitInfo.FourIds.Length;k++)
                    {
                        suitAddValues[suitInfo.FourIds[k]-1]+=suitInfo.FourAddNums[k];
                    } 
                    /// 添加两件套效果
                    for (int k=0;k<suitInfo.TwoIds.Length;k++)
                    {
                        suitAddValues[suitInfo.TwoIds[k]-1]+=suitInfo.TwoAddNums[k];
                    } 
                    saveSuitId.Add(distinctSuitIds[i]);
                    saveSuitCount.Add(4);
                }
                else if(countNum>=2)
                {                  
                    /// 添加两件套效果
                    for (int k=0;k<suitInfo.TwoIds.Length;k++)
                    {
                        // This branch covers two or three pieces of the same suit.
                        suitAddValues[suitInfo.TwoIds[k]-1]+=suitInfo.TwoAddNums[k];
                    } 
                    saveSuitId.Add(distinctSuitIds[i]);
                    saveSuitCount.Add(2);
                }
            }
        }
        // The IDs, tiers and bonus totals are all saved, and the returned array is the same one
        // stored under "SuitAddValue".
        PrefsUtil.SetArrayInt("WearSuitIds", saveSuitId.ToArray());
        PrefsUtil.SetArrayInt("WearSuitCounts", saveSuitCount.ToArray());
        PrefsUtil.SetArrayInt("SuitAddValue", suitAddValues);
        return suitAddValues;
    }
    /// <summary>
    /// 刷新天使当前属性值
    /// </summary>
    public void refrashAnglePreprotyInfos()
    {
        /// 玩家增加的属性值：攻击，防守，血，暴击，闪避
        int[] tempAdd=new int[5]{0,0,0,0,0};
        PropInfo propInfo;

        /// 所穿装备增加的属性
        for(int i=0;i<WearDecorationIds.Length;i++)
        {
            // Each worn item adds its five stats to the running totals, in the order attack,
            // defense, health, crit and dodge.
            propInfo=ReadConfigureInfo.getPropInfo(WearDecorationIds[i]);
            tempAdd[0]+=propInfo.AttackLevel;
            tempAdd[1]+=propInfo.ProtectLevel;
            tempAdd[2]+=propInfo.Health;
            tempAdd[3]+=propInfo.Crit;
            tempAdd[4]+=propInfo.Sidestep;
        }
        /// 天使品阶加属性，每阶加攻20，防20，血240
        tempAdd[0]+=(AngleInfo.Angle.Rank-1)*20;
        // Rank 1 adds nothing. Rank 3 adds 40 attack, 40 defense and 480 health.
        tempAdd[1]+=(AngleInfo.Angle.Rank-1)*20;
        tempAdd[2]+=(AngleInfo.Angle.Rank-1)*240;
        /// 装备总增加属性加上基础属性得到的最终属性
        PlayerPrefs.SetInt("AttackLevel",tempAdd[0]+PlayerPrefs.GetInt("BaseAttackLevel")+PrefsUtil.GetArrayInt("SuitAddValue")[0]);
        // Each final value, starting with attack on the line above, is the item and rank total
        // plus the stored base value plus the suit bonus that setSuit last saved.
        PlayerPrefs.SetInt("ProtectLevel",tempAdd[1]+PlayerPrefs.GetInt("BaseProtectLevel")+PrefsUtil.GetArrayInt("SuitAddValue")[1]);
        PlayerPrefs.SetInt("Health",tempAdd[2]+PlayerPrefs.GetInt("BaseHealth")+PrefsUtil.GetArrayInt("SuitAddValue")[2]);
        PlayerPrefs.SetInt("Crit",tempAdd[3]+PlayerPrefs.GetInt("BaseCrit")+PrefsUtil.GetArrayInt("SuitAddValue")[3]);
        PlayerPrefs.SetInt("Sidestep",tempAdd[4]+PlayerPrefs.GetInt("BaseSidestep")+PrefsUtil.GetArrayInt("SuitAddValue")[4]);
    }
}
