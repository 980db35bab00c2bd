/// <summary>
/// Payment states numbered explicitly from 1, so the default value 0 matches no named state.
/// </summary>
public enum Pay_State
{

	PAY_REQUEST = 1,

	PAY_SUCCESS = 2,

	PAY_FAIL = 3,

	PAY_END		= 4

}
