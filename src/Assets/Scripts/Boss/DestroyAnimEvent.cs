using UnityEngine;

/// <summary>
/// 销毁动画帧事件响应
/// </summary>
public class DestroyAnimEvent : MonoBehaviour {

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	void Destroy(){
		// Animation event target. The one-argument call binds to Object.Destroy, not to this
		// method.
		Destroy (gameObject);
	}
	void SetActiveFalse(){
		gameObject.SetActive (false);
	}
}
