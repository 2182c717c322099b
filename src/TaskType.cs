/// <summary>
/// Integer kinds of task condition, compared with each condition's tcid and with TaskData.type;
/// updateStatus switches on them to pick how an event changes a condition's amount.
/// </summary>
public class TaskType
{
    public const int TYPE_1 = 1;
    public const int TYPE_2 = 2;
    public const int TYPE_3 = 3; //比赛场
    public const int TYPE_4 = 4;
    public const int TYPE_5 = 5;
    public const int TYPE_6 = 6;
    public const int TYPE_7 = 7;
    public const int TYPE_8 = 8; //单机（通关关卡）
    public const int TYPE_9 = 9;
    public const int TYPE_10 = 10;
    public const int TYPE_11 = 11;
    public const int TYPE_12 = 12; //持有xx以上金币（player表money）
    public const int TYPE_13 = 13; //进入任意比赛场
    public const int TYPE_14 = 14; //当前等级（player表level）
    public const int TYPE_15 = 15;
}
