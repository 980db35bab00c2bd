/*
 * Shows a pay point in a prompt, forwards it on confirm or cancel to the pay instance's paySuccess
 * or payFail, then destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePayTip : MonoBehaviour {
	public Text desc;
	private int payPoint;
	public void initInfo(int payPoint) {
		GamePayImpl.payState = Pay_State.PAY_REQUEST;
		desc.text = "计费点" + payPoint;
		this.payPoint = payPoint;
	}

	public void BtnOkClick() {
		GameManager.getPayInstance().paySuccess(payPoint + "");
		Destroy(this.gameObject);
	}

	public void BtnCancel() {
		GameManager.getPayInstance ().payFail (payPoint + "");
		Destroy(this.gameObject);
	}
}
