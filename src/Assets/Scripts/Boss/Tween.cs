/// <summary>
/// 缓动函数（与 iTween 的同名函数一致）
/// </summary>
public class Tween {
	/// <summary>
	/// With value 1, value - 1 is 0 and the result is exactly end; with s at 1.70158, values just
	/// below 1 overshoot end before settling.
	/// </summary>
	public static float easeOutBack(float start, float end, float value) {
		float s = 1.70158f;
		end -= start;
		value = value - 1;
		return end * (value * value * ((s + 1) * value + s) + 1) + start;
	}

	/// <summary>
	/// 弹跳落地
	/// </summary>
	public static float easeOutBounceStyle1(float start, float end, float value) {
		end -= start;
		// Four parabolas split 0..1 at 1/2.75, 2/2.75 and 2.5/2.75; at value 1 the last piece
		// gives 0.140625 + 0.984375, so the result is exactly end.
		if (value < (1 / 2.75f)) {
			return end * (7.5625f * value * value) + start;
		} else if (value < (2 / 2.75f)) {
			value -= (1.5f / 2.75f);
			return end * (7.5625f * value * value + 0.75f) + start;
		} else if (value < (2.5f / 2.75f)) {
			value -= (2.25f / 2.75f);
			return end * (7.5625f * value * value + 0.9375f) + start;
		} else {
			value -= (2.625f / 2.75f);
			return end * (7.5625f * value * value + 0.984375f) + start;
		}
	}
}
