/*
 * Serves hint texts chosen at random from a fixed table numbered 1 to 19. The draws are limited to
 * an adjustable id range and never repeat the previous pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandomHintStr
{
    private Dictionary<int, string> strDict;

    private int _min;
    private int _max;
    private int _curIndex;

    public RandomHintStr()
    {
        strDict = new Dictionary<int, string>();
        strDict[1] = "新手完成新手教程，可以赢得丰富的筹码哦";
        strDict[2] = "微调可以使您精细瞄准";
        strDict[3] = "点击桌面任意区域，即可快速定位瞄准线至目标位置哦";
        strDict[4] = "加塞改变母球击球点，让您实现完美走位";
        strDict[5] = "向下滑动右侧力度条或直接点击力度条中间某位置即可击球";
        strDict[6] = "每一杆必须在规定时间内完成击球，否则超时犯规哦";
        strDict[7] = "点击个人信息，快来编辑您的专属头像和昵称吧";
        strDict[8] = "称号是您真正实力的体现哦";
        strDict[9] = "完成兑换系统球局任务，可以获得丰富大奖哦";
        strDict[10] = "排行榜中可以查看各路大神们的排名，今天你榜上有名了吗";
        strDict[11] = "比赛场让您享受冠军宝座";
        strDict[12] = "翻倍玩法让您赢得多，更刺激";
        strDict[13] = "帮助系统可以解答您的各种疑惑哦";
        strDict[14] = "单机闯关里各种关卡，有挑战也有惊喜";
        strDict[15] = "自动更新让您无需消耗流量即可更新最新版本";
        strDict[16] = "想和高手玩家讨教球技吗，那就加官方QQ群吧123456789";
        strDict[17] = "升级后还可获得丰富的升级奖励哦";
        strDict[18] = "首冲更实惠，充值超过6元立即送100000筹码哦";
        strDict[19] = "游戏当中有任何问题欢迎及时向我们反馈哦";

        // The default range starts at 7 and ends at the entry count, 19.
        SetBound(7, strDict.Count);
    }

    public void SetBound(int min, int max)
    {
        this._min = min;
        this._max = max;
    }

    public void SetMin(int min)
    {
        this._min = min;
    }

    public void SetMax(int max)
    {
        this._max = max;
    }

    public string getRandomStr()
    {
        int id = NGUITools.RandomRange(_min, _max);
        // The draw is repeated until it differs from the last id. _curIndex starts at 0, which is
        // outside the default range, so the first draw is always accepted.
        while (id == _curIndex)
        {
            id = NGUITools.RandomRange(_min, _max);
        }
        _curIndex = id;

        // The bounds must stay within 1 to 19, and destroy must not have been called yet;
        // otherwise this lookup throws.
        return strDict[id];
    }

    public void destroy()
    {
        strDict = null;
    }
}
