/*
 * Turns numeric error codes into on-screen messages. showErrorCode uses ERROR_PLACE to pick one of
 * two private lookup tables: showPhpError for PHP codes or showServerError for server codes. Each
 * table matches a code to a message, shows it and returns true, or returns false for a code it
 * does not list. When the chosen table returns false, a generic error tip asking the player to
 * restart the game is shown instead. Most messages appear as a two-second error tip; one server
 * code opens a confirm dialog instead.
 */
using UnityEngine;

namespace error
{
    public class ErrorManager
    {
        /// <summary>
        /// Chooses which lookup table showErrorCode consults; SERVER is used when the caller passes
        /// no place.
        /// </summary>
        public enum ERROR_PLACE
        {
            PHP,
            SERVER,
        }
        public ErrorManager()
        {
        }

        /// <summary>
        /// The two place checks are independent, so each call consults only the table for its own
        /// place. A PHP code sent with the default SERVER place is looked up only in the server
        /// table. Example: showErrorCode(x, place: PHP) with x missing from showPhpError's switch
        /// gets false there, skips the SERVER branch and reaches the fallback tip. submit and
        /// cancel are only passed through to the tables.
        /// </summary>
        public static void showErrorCode(int errorCode, ConfirmDlg.SubmitEvent submit = null, ConfirmDlg.CancelEvent cancel = null, ERROR_PLACE place = ERROR_PLACE.SERVER)
        {
            if (place == ERROR_PLACE.PHP)
            {
                if (showPhpError(errorCode, submit, cancel))
                {
                    return;
                }
            }
            if (place == ERROR_PLACE.SERVER)
            {
                if (showServerError(errorCode, submit, cancel))
                {
                    return;
                }
            }
            //默认都提示网络错误
            UIManager.ShowSystemTips("网络错误，请重新启动游戏", UIManager.SystemTipType.ErrorType, 2.0f);
        }
        /// <summary>
        /// Looks up codes reported by the PHP side. The locals start at the values used for a plain
        /// system tip; the button labels, biClickEvent and layout values matter only to the
        /// ShowConfirmDlg branch after the switch.
        /// </summary>
        private static bool showPhpError(int errorCode, ConfirmDlg.SubmitEvent submit = null, ConfirmDlg.CancelEvent cancel = null)
        {
            bool sys_info = true;
            string error_msg = string.Empty;
            string submit_str = string.Empty;
            string cancel_str = string.Empty;
            string biClickEvent = string.Empty;
            ConfirmDlg.BUTTON_MODEL button_model = ConfirmDlg.BUTTON_MODEL.CENTER;
            ConfirmDlg.SIZE size = ConfirmDlg.SIZE.MIDDLE;
            ConfirmDlg.KIND kind = ConfirmDlg.KIND.HAS_PIC;
            // Every case only assigns error_msg, so the display step after the switch depends
            // solely on whether a message was found.
            switch (errorCode)
            {
                // Both codes fall through to the same "network error, try again later" message.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_PARAM_ERROR:
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_COOK_ERROR:
                    error_msg = "网络出错，请稍后再试！";
                    break;
                // The next three cases cover the account being banned, logged in elsewhere, or
                // idle too long.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_ICE_USER:
                    error_msg = "你的账号已被封，无法登陆游戏！";//账户被封禁
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_100:
                    error_msg = "您的账号在别处登录，请重新登录！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_MTKEY_ERROR:
                    error_msg = "您长时间无操作，请重新登录！";
                    break;
                // Bankruptcy-aid claims: the aid was already claimed, claimed before the waiting
                // time, or the player is not currently bankrupt.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_NO_MORE_BANKRUPT:
                    error_msg = "您已领取过破产补助，无法重复领取！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_BANKRUPT_LESS_TIME:
                    error_msg = "破产补助领取时间未到，无法领取";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_NO_BANKRUPT:
                    error_msg = "您当前未破产，无法领取破产补助！";
                    break;

                // Reward claims for login, level-up and tutorial completion, each rejected because
                // the reward was already taken or not yet earned.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_GOT_LOGIN_AWARD:
                    error_msg = "您已领取过登陆奖励，无法重复领取！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_NO_LEVEL_UP:
                    error_msg = "您当前未升级，无法领取升级奖励！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_GOT_LEVEL_UP_AWARD:
                    error_msg = "您已领取过升级奖励，无法重复领取！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_LOGIN_REGISTER:
                    error_msg = "您的登陆信息验证出错，请重新登陆！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_GOT_NEW_HAND_AWARD:
                    error_msg = "您已领取过新手教程奖励，无法重复领取！";
                    break;

                // Avatar upload failures; the first reports an unsupported image format, the
                // second a failed upload.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_UPDATE_PHOTO_LAYOUT_ERROE:
                    error_msg = "您上传的图片格式错误，请上传png、jpg、jepg格式的图片！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_UPDATE_PHOTO_ERROR:
                    error_msg = "您的头像上传失败，请重新上传！";
                    break;

                // Unlocking a level fails because the player lacks enough stars or enough chips.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_STANDALONE_CAN_UNLOCK_STAR:
                    error_msg = "您当前获得的星星不足，无法解锁该关卡！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_STANDALONE_CAN_UNLOCK_CHIP:
                    error_msg = "您当前筹码数不足，无法解锁该关卡！";
                    break;

                // Daily task voucher rewards and the voucher exchange: task unfinished, reward
                // already taken, too few vouchers, outside opening hours, prize sold out, prize
                // not yet available.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_EXCHANGE_DAILY_NOT:
                    error_msg = "您当前未完成此任务，无法领取星耀券奖励";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_EXCHANGE_DAILY_COMPLETE:
                    error_msg = "您已领取过星耀券奖励，无法重复领取！";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_EXCHANGE_NO_ELVEVEX:
                    error_msg = "您的星耀券不足，无法兑换此奖品！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_EXCHANGE_NO_OPEN_TIME:
                    error_msg = "兑换系统未到开放时间，请您在开放时间内兑换奖品!";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_EXCHANGE_NO_GOODS:
                    error_msg = "该奖品已被兑换完毕，您当前无法兑换此奖品！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_EXCHANGE_GOODS_NO_UP:
                    error_msg = "该奖品还未上线，您无法兑换此奖品！";
                    break;
                // Phone verification and account login failures: code send or check failed, phone
                // number unknown, codes differ, phone already bound, wrong account or password.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_JD_10450:
                    error_msg = "手机验证码发送失败";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_JD_10451:
                    error_msg = "手机验证码验证失败 ";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_JD_10452:
                    error_msg = "手机号不存在 ";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_JD_10453:
                    error_msg = "两次验证码不一致";
                    break;

                case (int)ErrorConfig.ERROR_CODE.ERROR_P_JD_10454:
                    error_msg = "手机已经绑定过 ";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_JD_10455:
                    error_msg = "登录错误，账号或密码错误";
                    break;
                // The iOS payment success callback failed.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_JD_10500:
                    error_msg = "IOS支付成功回调失败 ";
                    break;
                // Shop and item cases: missing config, item not for sale, too few chips or coins,
                // level too low, repeat purchase, delivery, recycling, repair, durability, missing
                // cue and charge failures.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_CONFIG_NO_EXIST:
                    error_msg = "配置不存在";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_NOT_SELL:
                    error_msg = "该道具不可卖，无法购买该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_BUY_CHIP_LACK:
                    error_msg = "您的筹码不足，无法购买该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_BUY_ELVEVEX_COIN_LACK:
                    error_msg = "您的星耀币不足，无法购买该道具";
                    break;
                // This case deliberately shows the same text as
                // ERROR_P_SHOP_BUY_ELVEVEX_COIN_LACK. Keep the two in step if either is reworded.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_BUY_ELVEVEX_COIN_LACK_2:
                    error_msg = "您的星耀币不足，无法购买该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_BUY_LEVEL_LIMIT:
                    error_msg = "您未到达该道具的解锁等级，无法购买该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_NOT_REPEAT_BUY:
                    error_msg = "无法重复购买该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_DILIVER_FAIL:
                    error_msg = "道具发货失败";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_GOODS_NOT_EXIST:
                    error_msg = "您没有该道具，没法使用该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_RECYCLE_FAIL:
                    error_msg = "道具回收失败";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_NOT_REPAIRABLE_GOODS:
                    error_msg = "无法修复该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_REPAIR_LACK_CHIP:
                    error_msg = "您的修复费用不足，无法修复该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_REPAIR_FAIL:
                    error_msg = "道具修复失败";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_GOODS_NO_DURABLE:
                    error_msg = "耐久度不足，无法继续使用该道具";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_CUE_NOT_EXIST:
                    error_msg = "您的球杆不存在，无法操作该球杆";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_SHOP_DEDUTION_RMB_FAIL:
                    error_msg = "道具扣费失败";
                    break;
                // Task cases. ERROR_P_TASK_NOT_FINISH shows the same restart text as the fallback
                // in showErrorCode, so on screen it looks the same as an unknown code.
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_TASK_HAS_GET:
                    error_msg = "任务已经完成";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_TASK_NOT_EXIXT:
                    error_msg = "任务不存在";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_TASK_NOT_FINISH:
                    error_msg = "网络错误，请重新启动游戏";
                    break;
                //好友系统相关的状态码
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_FRIEND_IS_FRIEND_ALREADY:
                    //已是好友
                    error_msg = "该玩家已经是您的好友";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_FRIEND_COUNT_OVER_MAX:
                    //好友数目已达上限
                    error_msg = "您的好友数目已经达到上限";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_FRIEND_IS_BLACK_ALREADY:
                    //黑名单里已经有他
                    error_msg = "该玩家已经在您的黑名单里";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_FRIEND_BLACK_OVER_MAX:
                    //黑名单数量已经达到上限
                    error_msg = "您的黑名单人数已经达到上限";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_P_FRIEND_BLACK_ADD_NO_PERSON:
                    //黑名单 用户不存在
                    error_msg = "该用户不存在";
                    break;
                
                // An unlisted code leaves error_msg empty, so the method returns false and
                // showErrorCode falls back to the generic tip.
                default:
                    error_msg = string.Empty;
                    break;
            }
            // An empty message means the code was not found; nothing is shown.
            if (!string.IsNullOrEmpty(error_msg))
            {
                // When true, a non-blocking error tip is shown for 2.0 seconds. When false,
                // ShowConfirmDlg receives the message, the labels and the caller's submit and
                // cancel callbacks.
                if (sys_info)
                {
                    UIManager.ShowSystemTips(error_msg, UIManager.SystemTipType.ErrorType, 2.0f);
                }
                else
                {
                    UIManager.ShowConfirmDlg(error_msg, submit_str, cancel_str, biClickEvent, submit, cancel, null, button_model, size, kind, null);
                }
                // Returning true tells showErrorCode a message was shown, which stops the generic
                // fallback.
                return true;
            }

            return false;
        }
        /// <summary>
        /// Looks up codes reported by the game server with the same structure as showPhpError. Here
        /// a case may also switch the display to a dialog or open extra UI.
        /// </summary>
        private static bool showServerError(int errorCode, ConfirmDlg.SubmitEvent submit = null, ConfirmDlg.CancelEvent cancel = null)
        {
            bool sys_info = true;
            string error_msg = string.Empty;
            string submit_str = string.Empty;
            string cancel_str = string.Empty;
            string biClickEvent = string.Empty;
            ConfirmDlg.BUTTON_MODEL button_model = ConfirmDlg.BUTTON_MODEL.CENTER;
            ConfirmDlg.SIZE size = ConfirmDlg.SIZE.MIDDLE;
            ConfirmDlg.KIND kind = ConfirmDlg.KIND.HAS_PIC;
            switch (errorCode)
            {
                // A failed reconnect is reported as "the previous game has already ended".
                case (int)ErrorConfig.ERROR_CODE.ERROR_RECONNECT_FAILED:
                    error_msg = "上局游戏已结束";
                    break;
                // Both codes fall through to the restart message, which matches the fallback text.
                case (int)ErrorConfig.ERROR_CODE.ERROR_NO_USERINFO:
                case (int)ErrorConfig.ERROR_CODE.ERROR_SERVER_ERROR:
                    error_msg = "网络错误，请重新启动游戏";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_MYKEY_INCORRECT:
                    error_msg = "你的账户已在别处登陆，请重新登陆游戏";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_NOT_MY_TURN:
                    error_msg = "你的网络不佳，击球超时！";
                    break;
                // This case clears sys_info, so its message is shown in a confirm dialog with a
                // confirm label and the biClickEvent tag. The cancel label stays empty, and the
                // caller's submit and cancel callbacks reach the dialog.
                case (int)ErrorConfig.ERROR_CODE.ERROR_DIFF_TABLE_INFO_FRAME:
                    sys_info = false;
                    error_msg = "双方球局数据不一致，正在等待服务器重新读取。";
                    submit_str = "确定";
                    biClickEvent = "dihan 00";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_ENTER_MATCH_REPAIR:
                    error_msg = "比赛场正在维护，请稍后再试！";
                    break;
                // The kick dialog is opened during the switch, before the tip below, so this code
                // produces both the dialog and an error tip.
                case (int)ErrorConfig.ERROR_CODE.ERROR_ACCOUNT_OTHER_LOGIN:
                    error_msg = "您的帐号在别处登录";
                    UIManager.ShowKickUserDlg();
                    break;
                // The next cases report an idle kick from the room, a lost connection, server
                // maintenance, a voided game, and chips above the room's limit.
                case (int)ErrorConfig.ERROR_CODE.ERROR_NO_AGAIN_KICK:
                    error_msg = "长时间未操作，您被踢出房间";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_PREPARE_TIME_OUT:
                    error_msg = "网络不佳，与服务器断开链接";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_SERVER_CLOSE:
                    error_msg = "服务器维护中，请稍后再试";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_STOP_GAME:
                    error_msg = "数据异常，球局作废";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_MORE_CHIP:
                    error_msg = "您的筹码超过要进入场次上限，请选择更高级的场次进行游戏";
                    break;
                // The hex-named codes show messages for a system error, a missing item, an expired
                // item, repair-related states and an expired account.
                case (int)ErrorConfig.ERROR_CODE.ERROR_0X0111:
                    error_msg = "系统错误，请重新登录游戏！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_0X0112:
                    error_msg = "该道具不存在，请重新登录游戏！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_0X0113:
                    error_msg = "道具已过期，无法使用！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_0X0114:
                    error_msg = "修复后可继续使用！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_0X0115:
                    error_msg = "筹码不足，修理失败！";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_0X0116:
                    error_msg = "道具已是最新状态，无需修复";
                    break;
                case (int)ErrorConfig.ERROR_CODE.ERROR_0X0117:
                    error_msg = "您的账户已过期，请重新登陆游戏";
                    break;
                // Unlisted codes return false so the caller falls back to the generic tip.
                default:
                    error_msg = string.Empty;
                    break;
            }
            // Same display step as showPhpError. Only ERROR_DIFF_TABLE_INFO_FRAME reaches the
            // dialog branch from this switch.
            if (!string.IsNullOrEmpty(error_msg))
            {
                if (sys_info)
                {
                    UIManager.ShowSystemTips(error_msg, UIManager.SystemTipType.ErrorType, 2.0f);
                }
                else
                {
                    UIManager.ShowConfirmDlg(error_msg, submit_str, cancel_str, biClickEvent, submit, cancel, null, button_model, size, kind, null);
                }
                // True stops showErrorCode from also showing its generic tip.
                return true;
            }
            
            return false;
        }
    }
}
