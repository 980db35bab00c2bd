/*
 * Contract for objects driven forward by AdvanceTime with the time that has passed.
 */
using DragonBones;


namespace DragonBones.Animation{
public interface IAnimatable{
			void AdvanceTime (float passedTime);
		}

}
