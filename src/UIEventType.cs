/// <summary>
/// Event keys passed to UIManager.RegistListener and RemoveListener. Each value must be unique,
/// since listeners are matched by the string and not by the constant name.
/// </summary>
public class UIEventType
{
    //大厅
    public const string Update_Player_Info = "update_player_info";
    public const string Enter_Room_Model = "enter_room_model";
    public const string Current_Select_Game = "current_select_game";
    //房间
    public const string PLAYER_ENTER_ROOM = "player_enter_room";
    public const string PLAYER_EXIT_ROOM = "player_exit_room";

    //比赛房间 client to Model
    public const string REFRESH_ROOM_AND_INIT = "refresh_room_and_init_room";
    //loginSDK
    /// <summary>
    /// 获取终端设备信息
    /// </summary>
    public const string APP_GET_DEVICEINFO = "app_get_device_info";
    /// <summary>
    /// SSO登录成功
    /// </summary>
    public const string LOGIN_SSO_SUCCESS = "login_sso_success";
    public const string LOGIN_GOD_SUCCESS= "login_god_success";

    public const string LOGIN_PHONE_SUCCESS = "login_phone_success";
    public const string LOGIN_PHONE_FAIL = "login_phone_fail";

    //支付相关
    /// <summary>
    /// 选择支付方式后
    /// </summary>
    public const string PAYMENT_SELECTED = "payment_selected";
    public const string GODSDK_NO_LOGIN = "godsdk_no_login";
    /// <summary>
    /// 上传图片
    /// </summary>
    public const string UPLOAD_PHOTO_START = "upload_photo_start";
    /// <summary>
    /// 比赛选择瞄准球，数组下标
    /// </summary>
    public const string SET_TARGET_BALL="set_target_ball";
    /// <summary>
    /// 进入比赛
    /// </summary>
    public const string  SHOW_MATCH_GAMEVIEW="show_match_gameview";
    /// <summary>
    /// 比赛下一轮开始
    /// </summary>
    public const string Match_New_Game = "match_new_game";
    //new hand 
    /// <summary>
    /// 到达房间，隐藏新手引导界面
    /// </summary>
    public const string hide_newhand_spin_hint = "hide_newhand_spin_hint";
    public const string hide_newhand_tiny_modify = "hide_newhand_tiny_modify";//微调
    /// <summary>
    /// The value uses spaces instead of underscores, so any code that builds or compares event keys
    /// by hand has to use this exact text.
    /// </summary>
    public const string hide_newhand_cue_change = "hide newhand cue change";//换杆
    public const string new_hand_free_move = "new_hand_free_move";//重置加力
    /// <summary>
    /// 引导用户进入房间
    /// </summary>
    public const string new_hand_guide_to_room = "new_hand_guide_to_room";

    /// <summary>
    /// 根据mid查找玩家资料
    /// </summary>
    public const string seeUserInfoByMid = "seeUserInfoByMid";//玩家资料

     //支付失败
    /// <summary>
    /// 货物信息获取失败
    /// </summary>
    public const string PAY_GOODS_ERROR = "pay_goods_error";
    /// <summary>
    /// 验证码获取失败
    /// </summary>
    public const string PAY_CODE_ERROR = "pay_code_error";
    /// <summary>
    /// 支付订单创建失败
    /// </summary>
    public const string PAY_ORDER_FAILED = "pay_order_failed";
    /// <summary>
    /// 支付失败
    /// </summary>
    public const string PAYMENT_FAILED = "payment_failed";
    public const string PAYMENT_SUCCESS = "payment_success";

    //兑换
    /// <summary>
    /// 兑换
    /// </summary>
    public const string Exchange_Item = "exchange_item";
    //聊天
    /// <summary>
    /// 聊天点击道具
    /// </summary>
    public const string Chat_Click_Item = "chat_click_item";
    /// <summary>
    /// 聊天点击的举报
    /// </summary>
    public const string Chat_Click_Report = "chat_click_report";
    /// <summary>
    /// 聊天点击的屏蔽
    /// </summary>
    public const string Chat_Click_Shield = "chat_click_shield";

    //shop 
    public const string Shop_Update_Cue_Data = "shop update cue data";
    public const string Shop_Tab_To_Chip = "shop tab to chip";//商城跳转到筹码购买界面

    public const string Task_Show_Pro_List = "task show pro list";//显示专业榜
    public const string Task_Show_Pro_Level = "task show pro level";//跳转到等级特权
    public const string Task_Can_Get_Num = "task can get num";//刷新任务剩余领取数量


    //friend
    public const string Friend_Close_Parent_View = "close parent view";


    //battle
    public const string Battle_Room_To_Private_Room = "battle room to private room";//对战模式退出房间至私人房间

/// <summary>
/// 点击登录界面 后的view显示
/// </summary>
    public const string Login_Change_View = "login_change_view";
    /// <summary>
    /// 清理登录界面的view
    /// </summary>
    public const string Login_Clear_View = "login_clear_view";
}
