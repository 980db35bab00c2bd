/// <summary>
/// 任务类型常量（与 TaskInfo.Type 的 int 比较）
/// </summary>
public class Init_Resource
{
    public static class TaskType
    {
        public const int DistanceTask = 2;   //移动距离任务，进度为绝对值
    }
}
