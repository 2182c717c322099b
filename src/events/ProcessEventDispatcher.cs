/*
 * Serves as a shared hub for collision, call-result, shop, payment and other notifications.
 * Instance() lazily creates one dispatcher, listeners subscribe to its events, and producers raise
 * them through the matching public methods. Every raise method null-checks its event before
 * invoking, so raising an event with no subscribers has no effect. Handlers run synchronously on
 * the raising thread in subscription order. An exception from one handler propagates to the raiser
 * and skips the remaining handlers.
 */
using UnityEngine;

namespace events
{
    public class ProcessEventDispatcher
    {
        /// <summary>
        /// Public, so code that calls new gets an instance whose events are separate from the
        /// shared one returned by Instance().
        /// </summary>
        public ProcessEventDispatcher()
        {
        }
        private static ProcessEventDispatcher instance = null;

        /// <summary>
        /// One CollisionHandler type serves both CollisionEnter and CollisionExit, so a single
        /// handler method can be attached to both.
        /// </summary>
        public delegate void CollisionHandler(GameObject obj, Collision c);
        public event CollisionHandler CollisionEnter;
        
        public delegate void AITrusteeship(float pow);
        public event AITrusteeship AITrusteeshipMsg;

        public event CollisionHandler CollisionExit;

        public delegate void UIHeadHandler(string url);
        public event UIHeadHandler uiMyHeadChange;

        public delegate void UINameHandler(string name);
        public event UINameHandler uiNameChange;

        public delegate void XmlLoadComplete(XmlConfig xmlConfig);
        public event XmlLoadComplete xmlLoadCompleteMsg;

        public delegate void PhpCallComplete();
        public event PhpCallComplete phpCallCompleteMsg;

        public delegate void ElvevexIDHadLoginMsg();
        public event ElvevexIDHadLoginMsg elvevexIDHadLoginMsg;

        /// <summary>
        /// ads defaults to an empty string in both the delegate and phpCallBankruptcyComlete, so
        /// callers may omit it; the raise method then passes the value on explicitly.
        /// </summary>
        public delegate void PhpCallBankruptcyComplete(int flag, int money, string ads="");
        public event PhpCallBankruptcyComplete phpCallBankruptcyMsg;

        public delegate void PhpCallFail();
        public event PhpCallFail phpCallFailMsg;

        public delegate void SetterUseGoHall();
        public event SetterUseGoHall setterUseGoHallMsg;

        /// <summary>
        /// The info and complete events share the same three-int shape but are separate, so a
        /// listener for the info reply does not hear the completion reply.
        /// </summary>
        public delegate void PhpCallEverydayAwardInfo(int times,int isrewards,int addMoney);
        public event PhpCallEverydayAwardInfo phpCallEverydayAwardInfo;

        public delegate void PhpCallEverydayAwardComplete(int times, int isrewards,int addMoney);
        public event PhpCallEverydayAwardComplete phpCallEverydayAwardComplete;

        public delegate void SurveysLoadXMLComplete();
        public event SurveysLoadXMLComplete surveysLoadXMLComplete;

        public delegate void SurveysSendComplete(int flag);
        public event SurveysSendComplete surveysSendCompleteMsg;

        public delegate void SuggestBackCompleteMsg();
        public event SuggestBackCompleteMsg suggestBackCMsg;

        public delegate void SuggestSendCompleteMsg(bool isSuccese);
        public event SuggestSendCompleteMsg suggestSendCMsg;

        public delegate void RankBackCompleteMsg();
        public event RankBackCompleteMsg rankBackCompleteMsg;

        public delegate void TaskBackCompleteMsg();
        public event TaskBackCompleteMsg taskBackCompleteMsg;

        public delegate void TaskBackAwardMsg(int flag);
        public event TaskBackAwardMsg taskBackAwardMsg;

        /// <summary>
        /// PlayHitMsg and PlaySideMsg each take a single float that is passed through untouched;
        /// this class applies no range check to it.
        /// </summary>
        public delegate void PlayHitMsg(float Value);
        public event PlayHitMsg playHitMsg;

        public delegate void PlaySideMsg(float Value);
        public event PlaySideMsg playSideMsg;

        public delegate void TimeAwardBackMsg(int flag,int money);
        public event TimeAwardBackMsg timeAwardBackMsg;

        /// <summary>
        /// Differs from TimeAwardBackMsg only by the extra times argument, and each is raised by
        /// its own method.
        /// </summary>
        public delegate void TimeAwardRoomBackMsg(int flag,int money,int times);
        public event TimeAwardRoomBackMsg timeAwardRoomBackMsg;

        public delegate void SingleModeBackData();
        public event SingleModeBackData singleModeBackDataMsg;

        public delegate void SingleXmlLoadComMsg();
        public event SingleXmlLoadComMsg singleXmlLoadComMsg;

        /// <summary>
        /// The shop, order, product, record and pay events pass content as a raw string; parsing is
        /// left to subscribers.
        /// </summary>
        public delegate void ShopListMsg(string content);
        public event ShopListMsg shopListMsg;

        public delegate void GoodsOrderInfoMsg(string content);
        public event GoodsOrderInfoMsg goodsOrderInfoMsg;

        public delegate void GetPaySuccessMsg();
        public event GetPaySuccessMsg getPaySuccessMsg;

        public delegate void InAppProductsInfoMsg(string content);
        public event InAppProductsInfoMsg inAppProductsInfoMsg;

        public delegate void RivalDroppedHitBallMsg(int hasTrusteeship);
        public event RivalDroppedHitBallMsg rivalDroppedHitBallMsg;

        public delegate void SetTableUIMsg(int roomLevel);
        public event SetTableUIMsg setTableUIMsg;

        public delegate void GetBuyRecordInfoCompleteMsg(string content);
        public event GetBuyRecordInfoCompleteMsg getBuyRecordInfoCompleteMsg;

        public delegate void GetUserUniqueInfoCompleteMsg(string content);
        public event GetUserUniqueInfoCompleteMsg getUserUniqueInfoCompleteMsg;

        public delegate void PayCenterWebPayCompleteMsg(string content);
        public event PayCenterWebPayCompleteMsg payCenterWebPayCompleteMsg;

        public delegate void RefreshGoodsInfoMsg(int goodsType, string content);
        public event RefreshGoodsInfoMsg refreshGoodsInfoMsg;

        //用户中心数据提交成功通知
        public delegate void RegisterIdCardCompleteMsg(int flag);
        public event RegisterIdCardCompleteMsg registerIdCardCompleteMsg;

        /// <summary>
        /// Like every event here, onQuickPlayMsg cannot be invoked from outside the class and is
        /// raised only through onQuickPlay.
        /// </summary>
        public delegate void OnQuickPlayMsg();
        public event OnQuickPlayMsg onQuickPlayMsg; 

        /// <summary>
        /// Creates the dispatcher on the first call and returns that same object afterwards; the
        /// field is never cleared, so subscriptions persist until removed.
        /// </summary>
        public static ProcessEventDispatcher Instance()
        {
            if (instance == null)
            {
                instance = new ProcessEventDispatcher();
            }
            return instance;
        }

        /// <summary>
        /// This class is not a MonoBehaviour, so Unity never calls OnCollisionEnter or
        /// OnCollisionExit here by itself; they run only when other code forwards a collision to
        /// them.
        /// </summary>
        public void OnCollisionEnter(GameObject obj, Collision c)
        {
            if (CollisionEnter != null) CollisionEnter(obj, c);
        }

        public void aiTrusteeship(float pow)
        {
            if (AITrusteeshipMsg != null) AITrusteeshipMsg(pow);
        }

        public void OnCollisionExit(GameObject obj, Collision c)
        {
            if (CollisionExit != null) CollisionExit(obj, c);
        }

        /// <summary>
        /// onHeadChange and onNameChange forward a URL string and a name string; the dispatcher
        /// neither fetches nor validates either.
        /// </summary>
        public void onHeadChange(string url)
        {
            if (uiMyHeadChange != null) uiMyHeadChange(url);
        }

        public void onNameChange(string name)
        {
            if (uiNameChange != null) uiNameChange(name);
        }
        public void xmlLoadComplete(XmlConfig xmlConfig)
        {
            if (xmlLoadCompleteMsg != null) xmlLoadCompleteMsg(xmlConfig);
        }

        public void phpCallComlete()
        {
            if (phpCallCompleteMsg != null) phpCallCompleteMsg();
        }

        public void elvevexIDHadLogin()
        {
            if (elvevexIDHadLoginMsg != null) elvevexIDHadLoginMsg();
        }

        /// <summary>
        /// Passes ads along even when it is left at its default, so subscribers get an empty string
        /// rather than null unless a caller passes null.
        /// </summary>
        public void phpCallBankruptcyComlete(int flag, int money, string ads="")
        {
            if (phpCallBankruptcyMsg != null) phpCallBankruptcyMsg(flag, money, ads);
        }

        /// <summary>
        /// The failure event carries no arguments, so listeners cannot tell from it what failed.
        /// </summary>
        public void phpCallFail()
        {
            if (phpCallFailMsg != null) phpCallFailMsg();
        }

        public void setterUseGoHall()
        {
            if (setterUseGoHallMsg != null) setterUseGoHallMsg();
        }

        public void callEverydayAwardInfo(int times,int isrewards,int addMoney)
        {
            if (phpCallEverydayAwardInfo != null) phpCallEverydayAwardInfo(times, isrewards, addMoney);
        }

        public void callEverydayAwardComplete(int times,int isrewards,int addMoney)
        {
            if (phpCallEverydayAwardComplete != null) phpCallEverydayAwardComplete(times, isrewards, addMoney);
        }

        public void surveysXmlLoadCom()
        {
            if (surveysLoadXMLComplete != null) surveysLoadXMLComplete();
        }

        /// <summary>
        /// surveysSendComplete, taskBackAward and timeAwardBack pass flag values straight through;
        /// no value is treated specially here.
        /// </summary>
        public void surveysSendComplete(int flag)
        {
            if (surveysSendCompleteMsg != null) surveysSendCompleteMsg(flag);
        }

        public void suggestBackComplete()
        {
            if (suggestBackCMsg != null) suggestBackCMsg();
        }

        /// <summary>
        /// isSuccese is the only boolean status among these events; the others report results as
        /// int values.
        /// </summary>
        public void suggestSendComplete(bool isSuccese)
        {
            if (suggestSendCMsg != null) suggestSendCMsg(isSuccese);
        }

        public void rankBackComplete()
        {
            if (rankBackCompleteMsg != null) rankBackCompleteMsg();
        }

        public void taskBackComplete()
        {
            if (taskBackCompleteMsg != null) taskBackCompleteMsg();
        }

        public void taskBackAward(int flag)
        {
            if (taskBackAwardMsg != null) taskBackAwardMsg(flag);
        }

        public void playHit(float Value)
        {
            if (playHitMsg != null) playHitMsg(Value);
        }

        public void PlaySide(float Value)
        {
            if (playSideMsg != null) playSideMsg(Value);
        }

        public void timeAwardBack(int flag,int money)
        {
            if (timeAwardBackMsg != null) timeAwardBackMsg(flag, money);
        }

        /// <summary>
        /// The method name timeRoomAwardBack differs from its event name timeAwardRoomBackMsg, so
        /// search by the event name when tracing subscribers.
        /// </summary>
        public void timeRoomAwardBack(int flag, int money, int times)
        {
            if (timeAwardRoomBackMsg != null) timeAwardRoomBackMsg(flag, money, times);
        }

        public void singleModeBackData()
        {
            if (singleModeBackDataMsg != null) singleModeBackDataMsg();
        }

        public void singleXmlLoadCom()
        {
            if (singleXmlLoadComMsg != null) singleXmlLoadComMsg();
        }

        public void shopListBack(string content)
        {
            if (shopListMsg != null) shopListMsg(content);
        }

        public void goodsOrderInfoBack(string content)
        {
            if (goodsOrderInfoMsg != null) goodsOrderInfoMsg(content);
        }

        public void getPaySuccess()
        {
            if (getPaySuccessMsg != null) getPaySuccessMsg();
        }

        public void inAppProductsInfo(string content)
        {
            if (inAppProductsInfoMsg != null) inAppProductsInfoMsg(content);
        }

        /// <summary>
        /// hasTrusteeship is an int rather than a bool and is forwarded as is; the dispatcher does
        /// not limit it to 0 or 1.
        /// </summary>
        public void rivarlDroppedHitBall(int hasTrusteeship)
        {
            if (rivalDroppedHitBallMsg != null) rivalDroppedHitBallMsg(hasTrusteeship);
        }

        /// <summary>
        /// roomLevel is forwarded as given; the dispatcher does not map it to any table layout
        /// itself.
        /// </summary>
        public void setTableUI(int roomLevel)
        {
            if (setTableUIMsg != null) setTableUIMsg(roomLevel);
        }

        public void getBuyRecordInfoComplete(string content)
        {
            if (getBuyRecordInfoCompleteMsg != null) getBuyRecordInfoCompleteMsg(content);
        }

        public void getUserUniqueInfoComplete(string content)
        {
            if (getUserUniqueInfoCompleteMsg != null) getUserUniqueInfoCompleteMsg(content);
        }

        public void payCenterWebPayComplete(string content)
        {
            if (payCenterWebPayCompleteMsg != null) payCenterWebPayCompleteMsg(content);
        }

        public void refreshGoodsInfo(int goodsType, string content)
        {
            if (refreshGoodsInfoMsg != null) refreshGoodsInfoMsg(goodsType, content);
        }

        /// <summary>
        /// flag is forwarded unchanged; this class gives it no meaning.
        /// </summary>
        public void registerIdCardComplete(int flag)
        {
            if (registerIdCardCompleteMsg != null) registerIdCardCompleteMsg(flag);
        }

        public void onQuickPlay()
        {
            if (onQuickPlayMsg != null) onQuickPlayMsg();
        }
    }
}
