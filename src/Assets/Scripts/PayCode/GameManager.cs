using UnityEngine;

/// <summary>
/// Game manager.游戏全局管理类
/// </summary>
public class GameManager : MonoBehaviour {

    private static GamePay payInstance;	//支付接口实例

	/// <summary>
	/// Stores the pay implementation for global access; getPayInstance returns null until this
	/// runs, and a later call replaces it.
	/// </summary>
	public static void init(GamePay payInstance){
		GameManager.payInstance = payInstance;
	}
	
	/// <summary>
	/// 获取当前支付接口类.
	/// </summary>
	public static GamePay getPayInstance(){
		return GameManager.payInstance;
	}
}
