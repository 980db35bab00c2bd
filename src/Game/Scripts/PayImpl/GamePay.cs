/*
 * Contract for payment handlers: pay takes a numeric pay point, and the success and fail callbacks
 * receive it as a string.
 */
using UnityEngine;

public interface GamePay
{
	void pay (int payPointNum);

	void paySuccess (string payPointNum);

	void payFail (string payPointNum);
}
