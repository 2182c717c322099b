/*
 * Gathers numeric error codes into one enum, grouped by the area that reports them: general
 * request errors, hall rewards, stand-alone unlocks, exchange, a gold-bean range, shop, task
 * awards, friends, connection errors, game protocol errors and two turn-based card games. Every
 * member has an explicit value, so source order doesn't matter, and casting a received int gives
 * the member with that value. The decimal and hexadecimal groups share one number space, and no
 * two members share a value.
 */
namespace error
{
    public class ErrorConfig
    {
        /// <summary>
        /// Casting an int outside these values to the enum still succeeds; the result just matches
        /// no member.
        /// </summary>
        public enum ERROR_CODE
        {
            /**********************通用错误***************************/
            ERROR_P_PARAM_ERROR = 2, //请求参数错误
            ERROR_P_COOK_ERROR = 4, //客户端缺失或Session值无效
            ERROR_P_ICE_USER = 5, //本地ICE调用错误
            ERROR_P_100 = 100, //通用错误，未捕获的异常
            ERROR_P_MTKEY_ERROR = 103, //mk值错误
            /***********************hall*************************/
            ERROR_P_NO_MORE_BANKRUPT = 104, //破产领取失败，当天已达到破产领取次数上线
            ERROR_P_BANKRUPT_LESS_TIME = 112, //距破产领取最小时间，还有多久可以领取，返回一个值，text为数字的字符串，单位秒
            ERROR_P_NO_BANKRUPT = 113, //没有破产，不可以领取破产金
            ERROR_P_GOT_LOGIN_AWARD = 114, //三次登录领取已经领取，再次尝试领取
            ERROR_P_NO_LEVEL_UP = 115, //等级没有提升不可以领取奖励
            ERROR_P_GOT_LEVEL_UP_AWARD = 116, //等级奖励已领取
            ERROR_P_LOGIN_REGISTER = 117, //正在登录服务器或者正在注册服务器
            ERROR_P_GOT_NEW_HAND_AWARD = 118, //已经领取过新手奖励
            ERROR_P_UPDATE_PHOTO_LAYOUT_ERROE = 119, //编辑头像，布局没有配置
            ERROR_P_UPDATE_PHOTO_ERROR = 120, //编辑头像，更新玩家头像失败
            /***********************hall*************************/
            //err_code > 10200
            ERROR_P_STANDALONE_CAN_UNLOCK_STAR = 10230, //没有足够的星星兑换
            ERROR_P_STANDALONE_CAN_UNLOCK_CHIP = 10231, //没有足够的筹码可以解锁

            /***********************兑换*************************/
            /*10300~10399*/
            //兑换
            ERROR_P_EXCHANGE_DAILY_NOT = 10300,   //好计兑换 不符合每天最大兑换数	
            ERROR_P_EXCHANGE_DAILY_COMPLETE = 10301,//好计兑换 不符合每天最大兑换数	
            ERROR_P_EXCHANGE_NO_ELVEVEX = 10302,    //平台币不足	
            ERROR_P_EXCHANGE_NO_OPEN_TIME = 10303,//没到管理员设置的兑换开始时间	
            ERROR_P_EXCHANGE_NO_GOODS = 10304,    //无实物兑换	
            ERROR_P_EXCHANGE_GOODS_NO_UP = 10305,//不符合最低兑换数
            /***********************金豆*************************/
            /*10450~10499*/
            //金豆
            ERROR_P_JD_10450 = 10450, //您的账户信息与领取资格不符，请确认账户是否有领取资格	
            ERROR_P_JD_10451 = 10451, //房间内没人，不允许获取数据
            ERROR_P_JD_10452 = 10452, //发送房间内人员的消息出现错误
            ERROR_P_JD_10453 = 10453, //"玩家不允许赠送特定的"
            ERROR_P_JD_10454 = 10454, //用户拥有道具级别不符合广播要求
            ERROR_P_JD_10455 = 10455, //"发送房间内玩家消息失败
            //统计
            ERROR_P_JD_10500 = 10500,
            /***********************商城*************************/
            /*11000~11100*/
            //商城
            ERROR_P_SHOP_CONFIG_NO_EXIST = 11001, //goods_id 配置不存在
            ERROR_P_SHOP_NOT_SELL = 11002, //该物品尚未出售
            ERROR_P_SHOP_BUY_CHIP_LACK = 11003, //没有足够的筹码购买
            ERROR_P_SHOP_BUY_ELVEVEX_COIN_LACK = 11004, //没有足够的平台币购买
            ERROR_P_SHOP_BUY_ELVEVEX_COIN_LACK_2 = 11005, //没有足够的平台币购买(单件)
            ERROR_P_SHOP_BUY_LEVEL_LIMIT = 11006, //达到限购等级
            
            ERROR_P_SHOP_NOT_REPEAT_BUY = 11007, //不能重复购买
            ERROR_P_SHOP_DILIVER_FAIL = 11008, //使用道具失败
            ERROR_P_SHOP_GOODS_NOT_EXIST = 11009, //该道具已不存在
            ERROR_P_SHOP_RECYCLE_FAIL = 11010, //道具回收失败
            ERROR_P_SHOP_NOT_REPAIRABLE_GOODS = 11011, //不是可维修的物品
            ERROR_P_SHOP_REPAIR_LACK_CHIP = 11012, //没有足够的筹码维修
            ERROR_P_SHOP_REPAIR_FAIL = 11013, //修理失败
            ERROR_P_SHOP_GOODS_NO_DURABLE = 11014, //该物品没有耐久度
            ERROR_P_SHOP_CUE_NOT_EXIST = 11015, //用户没有该球杆，不能使用
            ERROR_P_SHOP_DEDUTION_RMB_FAIL = 11016, //扣除RMB失败
            /***********************成就*************************/
            ERROR_P_TASK_HAS_GET = 12000, //礼包已经领取
            ERROR_P_TASK_NOT_EXIXT = 12001, //礼包不存在
            ERROR_P_TASK_NOT_FINISH = 12002, //礼包未完成
            /***********************好友*************************/
            ERROR_P_FRIEND_IS_FRIEND_ALREADY = 10400, //已经是好友
            ERROR_P_FRIEND_COUNT_OVER_MAX = 10401, //好友数量已达上限
            ERROR_P_FRIEND_IS_BLACK_ALREADY = 10402, //已是黑名单用户
            ERROR_P_FRIEND_BLACK_OVER_MAX = 10403, //黑名单用户数量已达上限
            ERROR_P_FRIEND_BLACK_ADD_NO_PERSON = 10404, //黑名单太小，没有此人不能加

            /***********************TCP通用错误***************************/
            ERROR_RECONNECT_FAILED = 0x101,
            ERROR_MORE_CHIP = 0x103,
            ERROR_NO_USERINFO = 0x105,
            ERROR_SERVER_ERROR = 0x108,
            ERROR_MYKEY_INCORRECT = 0x109,
            ERROR_NOT_MY_TURN = 0x10f,
            ERROR_DIFF_TABLE_INFO_FRAME = 0x107,
            ERROR_ENTER_POWER_ROOM = 0x110,
            ERROR_ENTER_MATCH_REPAIR = 0x10b,
            ERROR_ACCOUNT_OTHER_LOGIN = 0x104,



    /***********************游戏协议错误码***************************/

            ERROR_NO_AGAIN_KICK = 0x201,    // 重复踢人
            ERROR_PREPARE_TIME_OUT = 0x202, //纯本地定义
            ERROR_SERVER_CLOSE = 0x203,     // 服务器关闭
            ERROR_STOP_GAME = 0x206,

    /***********************回合制斗地主错误码***************************/
            ERROR_0X0111 = 0x111,   // 报单没有大过上家
            ERROR_0X0112 = 0x112,   // 牌型错误
            ERROR_0X0113 = 0x113,   // 出牌错误
            ERROR_0X0114 = 0x114,   // 牌不符合需求
            ERROR_0X0115 = 0x115,   // 没有这条牌
            ERROR_0X0116 = 0x116,   // 此花色下没有这样的牌
            ERROR_0X0117 = 0x117,   // 收到的最大牌



    /***********************回合制炸金花错误码***************************/
            ERROR_0X0300 = 0x300, // 等待另一方亮牌,比牌失败
            ERROR_0X0301 = 0x301,// 不能自己比自己
            ERROR_0X0302 = 0x302,// 不能跟不是跟注的人比
            ERROR_0X0303 = 0x303,// 已经弃牌，不能比牌
            ERROR_0X0304 = 0x304,// 不能进行比牌
            ERROR_0X0305 = 0x305,// 当前状态不能比牌
    };

    }

}
