/// <summary>
/// 任务类型（与 TaskInfo.Type 比较）
/// </summary>
public enum TaskTipType
{
    CooperateSkill = 4   //释放指定技能，ObjectIDs 为技能 id
}
