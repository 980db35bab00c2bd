/*
 * A pooled drop. initInfo loads the prop and its sprite and arms pickup, and Update checks the
 * angel's distance each frame while the game is Playing. pickUp runs once: it counts the prop
 * toward a Type 3 task if its id is a target, then despawns the object back to the pool.
 */
using UnityEngine;

/// <summary>
/// 战斗中掉落在地上的道具，天使走到跟前时拾取
/// </summary>
public class DropObjController : MonoBehaviour
{
    public SpriteRenderer dropIcon;     //掉落物图片

    private int propId;
    private PropInfo propInfo;
    private bool canPick = false;       //是否可以拾取
    private float pickDistance = 1f;    //拾取距离

    /// <summary>
    /// 初始化掉落道具
    /// </summary>
    /// <param name="propId">道具ID</param>
    public void initInfo(int propId)
    {
        this.propId = propId;
        propInfo = ReadConfigureInfo.getPropInfo(propId);
        dropIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/diao_luo/" + propInfo.DropModle).sprite;
        canPick = true;
    }

    void Update()
    {
        if (!canPick || !GameSceneManager.gameState.Equals(GameState.Playing))
        {
            return;
        }
        // Only x distance counts: an angel at 3.4 and a drop at 4.2 differ by 0.8, within 1, so
        // the drop is picked up.
        if (Mathf.Abs(AngleManager.anglePosition.x - transform.position.x) <= pickDistance)
        {
            pickUp();
        }
    }

    //拾取：获取道具类任务计数，回到对象池(战斗奖励仍由结算时掉落计算)
    private void pickUp()
    {
        // Cleared first so later frames skip pickup; initInfo arms it again when the pool reuses
        // the object.
        canPick = false;
        TaskInfo taskInfo = Singleton<GameSceneManager>.Instance.taskInfo;
        if (taskInfo.Type.Equals(3))
        {
            for (int i = 0; i < taskInfo.ObjectIDs.Length; i++)
            {
                if (taskInfo.ObjectIDs[i].Equals(propId))
                {
                    Singleton<GameSceneManager>.Instance.showDropDesc("获得" + propInfo.Name);
                    Singleton<GameSceneManager>.Instance.updateTaskProgress(1, i);
                    break;
                }
            }
        }
        Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
    }
}
