using UnityEngine;

/// <summary>
/// 骨骼动画销毁控制
/// </summary>
public class DestroyContral : MonoBehaviour {

	public GameObject destroyObj;

	/// <summary>
	/// destroyEvent,动画帧事件响应
	/// </summary>
	void destroyEvent(){
		// Animation event that destroys destroyObj, which may be another object than this one.
		Destroy (destroyObj);
	}
}
