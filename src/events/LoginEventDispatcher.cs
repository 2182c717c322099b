/*
 * Gives login, profile, notice, activity and navigation notifications one shared hub. Instance()
 * lazily creates a single dispatcher, listeners subscribe to its events, and any code raises an
 * event by calling the matching public method. Each raise method checks for subscribers first, so
 * raising an event nobody listens to does nothing. Handlers run synchronously in subscription
 * order on the caller's thread. An exception from one handler reaches the caller and skips the
 * handlers after it.
 */
using System.Collections.Generic;
using UnityEngine;
using data;

namespace events
{
    public class LoginEventDispatcher
    {
        /// <summary>
        /// The constructor is public, so new LoginEventDispatcher() gives a separate object whose
        /// subscribers are not shared with the one from Instance().
        /// </summary>
        public LoginEventDispatcher()
        {
        }

        /// <summary>
        /// Set on the first Instance() call and kept for the life of the program; nothing in this
        /// class resets it.
        /// </summary>
        private static LoginEventDispatcher instance = null;

        public delegate void RefreshSelfMoneyMsg(int money);

        public delegate void RefreshUserInfoMsg();

        public delegate void LoginPlatformCompleteMsg(Dictionary<string, object> data);

        public delegate void ImageGetCompleteMsg(string path);

        public delegate void UpdataUserIconMsg(string path);

        public delegate void UPLoadIconCompleteMsg(Dictionary<string, object> data, Texture icon);

        public delegate void UPLoadIconErrMsg();

        public delegate void ShowNoticMsg(NoticeData noticdata);

        public delegate void ShowActivityMsg(ActivityData activityData, bool isHasSmalls);

        public delegate void RefreshActivitiesGantanMsg();

        public delegate void RefreshTaskGantanMsg();

        public delegate void SwichGoToPanelMsg(int panelID);

        public delegate void NavToWindowMsg(int winID);

        public delegate void GotoPrivateRoomMsg();

        public delegate void GotoHallFromPRoomMsg();

        public delegate void GotoIntoPrivateRoomMsg(PrivateRoomData privateRoomData);

        public delegate void NavToAddictionMsg();

        public delegate void LoginQQPlatformCompleteMsg(string message);

        public delegate void LoginElvevexIDCompleteMsg(string message);

        public delegate void LoginElvevexIDBackLGuestMsg();

        /// <summary>
        /// Declared as events, so outside code may only add or remove handlers; raising them must
        /// go through the methods below.
        /// </summary>
        public event RefreshSelfMoneyMsg refreshSelfMoneyComplete;

        public event RefreshUserInfoMsg refreshUserInfoComplete;

        public event LoginPlatformCompleteMsg LoginPlatformComplete;

        public event ImageGetCompleteMsg ImageGetComplete;

        public event UpdataUserIconMsg UpdataUserIconComplete;

        public event UPLoadIconCompleteMsg upLoadIconCompleteMsg;

        public event UPLoadIconErrMsg upLoadIconErrMsg;

        public event ShowNoticMsg showNoticeMsg;

        public event ShowActivityMsg showActivityMsg;

        public event RefreshActivitiesGantanMsg refreshACGantanMsg;

        public event RefreshTaskGantanMsg refreshTaskGantanMsg;

        public event SwichGoToPanelMsg swichGoToPanelMsg;

        public event NavToWindowMsg navToWindowMsg;

        public event GotoPrivateRoomMsg gotoPrivateRoomMsg;

        public event GotoHallFromPRoomMsg gotoHallFromPRoomMsg;

        public event GotoIntoPrivateRoomMsg gotoIntoPrivateRoomMsg;

        public event NavToAddictionMsg navToAddictionMsg;

        public event LoginQQPlatformCompleteMsg loginQQPlatformCompleteMsg;

        public event LoginElvevexIDCompleteMsg loginElvevexIDCompleteMsg;

        public event LoginElvevexIDBackLGuestMsg loginElvevexIDBackLGuestMsg;

        /// <summary>
        /// Each of these methods raises its event with the arguments unchanged and adds no check
        /// beyond the subscriber test.
        /// </summary>
        public void refreshSelfMoney(int money)
        {
            if (refreshSelfMoneyComplete != null) refreshSelfMoneyComplete(money);
        }

        public void refreshUserInfo()
        {
            if (refreshUserInfoComplete != null) refreshUserInfoComplete();
        }

        public void LoginPlatform(Dictionary<string, object> data)
        {
            if (LoginPlatformComplete != null) LoginPlatformComplete(data);
        }

        public void ImageGet(string path)
        {
            if (ImageGetComplete != null) ImageGetComplete(path);
        }

        public void updataUserIcon(string path)
        {
            if (UpdataUserIconComplete != null) UpdataUserIconComplete(path);
        }

        /// <summary>
        /// Upload results come as two events: the complete event passes the returned data and
        /// texture, while the error event passes nothing. Listeners that need both outcomes must
        /// subscribe to both.
        /// </summary>
        public void upLoadIconComplete(Dictionary<string, object> data, Texture icon)
        {
            if (upLoadIconCompleteMsg != null) upLoadIconCompleteMsg(data, icon);
        }

        public void upLoadIconErr()
        {
            if (upLoadIconErrMsg != null) upLoadIconErrMsg();
        }

        public void showNotice(NoticeData noticeData)
        {
            if (showNoticeMsg != null) showNoticeMsg(noticeData);
        }

        public void showActivity(ActivityData activityData, bool isHasSmalls)
        {
            if (showActivityMsg != null) showActivityMsg(activityData, isHasSmalls);
        }

        public void refreshACGantan()
        {
            if (refreshACGantanMsg != null) refreshACGantanMsg();
        }

        public void refreshTaskGantan()
        {
            if (refreshTaskGantanMsg != null) refreshTaskGantanMsg();
        }

        /// <summary>
        /// panelID and winID are passed on as raw ints; this class neither checks nor interprets
        /// them.
        /// </summary>
        public void swichGoToPanel(int panelID)
        {
            if (swichGoToPanelMsg != null) swichGoToPanelMsg(panelID);
        }

        public void navToWindow(int winID)
        {
            if (navToWindowMsg != null) navToWindowMsg(winID);
        }

        /// <summary>
        /// gotoPrivateRoom, gotoHallFromPRoom and gotoIntoPrivateRoom raise separate events, so a
        /// listener for one never hears the others; only the last carries room data.
        /// </summary>
        public void gotoPrivateRoom()
        {
            if (gotoPrivateRoomMsg != null) gotoPrivateRoomMsg();
        }

        public void gotoHallFromPRoom()
        {
            if (gotoHallFromPRoomMsg != null) gotoHallFromPRoomMsg();
        }

        public void gotoIntoPrivateRoom(PrivateRoomData privateRoomData)
        {
            if (gotoIntoPrivateRoomMsg != null) gotoIntoPrivateRoomMsg(privateRoomData);
        }

        public void navToAddiction()
        {
            if (navToAddictionMsg != null) navToAddictionMsg();
        }

        public void LoginQQPlatformComplete(string message)
        {
            if (loginQQPlatformCompleteMsg != null) loginQQPlatformCompleteMsg(message);
        }

        public void LoginElvevexIDComplete(string message)
        {
            if (loginElvevexIDCompleteMsg != null) loginElvevexIDCompleteMsg(message);
        }

        public void LoginElvevexIDBackLGuest()
        {
            if (loginElvevexIDBackLGuestMsg != null) loginElvevexIDBackLGuestMsg();
        }

        /// <summary>
        /// Returns the same object on every call after the first, which is how separate callers
        /// share subscriptions.
        /// </summary>
        public static LoginEventDispatcher Instance()
        {
            if (instance == null)
            {
                instance = new LoginEventDispatcher();
            }
            return instance;
        }
    }
}
