/*
 * Sets a pooled object's description text; AnimEnd despawns the object back to its map pool.
 */
using UnityEngine;

using UnityEngine.UI;
public class GetDropDesc : MonoBehaviour {
    public Text info;
	
    public void initInfo(string desc)
    {
        info.text = desc;
    }

    void AnimEnd()
    {
        Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
    }
}
