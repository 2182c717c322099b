/*
 * Turns incoming server packets into typed game events in two hops. ReceiveCmd takes a
 * PacketParser whose Cmd is already set, logs it, and rebroadcasts the parser on a private
 * EventMessage keyed by CmdServer, where the constructor has registered one handler per command.
 * Each handler casts the event back to EventData<CmdServer, PacketParser>, reads the body fields
 * in the exact order the server writes them, fills a data object, and broadcasts it on the
 * caller's EventMessage under the same key. A few handlers also write into
 * GameConfig.matchGameData or AppController.Instance.XData, which listeners can read as shared
 * state.
 */
using System;
using System.Collections.Generic;
using Elvevex.Events;
using UnityEngine;
using data;

namespace Elvevex.Net
{
    /// <summary>
    /// Holds two buses. The outer one is owned by the caller and only receives parsed results. The
    /// inner one is created per instance and only carries raw parsers from ReceiveCmd to the
    /// handlers registered in the constructor. A handler that throws while reading stops before its
    /// Boardcast call, so no outer event is sent for that packet.
    /// </summary>
    public class CmdReceiver
    {
        /// <summary>
        /// 外部通知Game消息体
        /// </summary>
        private EventMessage<CmdServer> _outerMessage;
        /// <summary>
        /// 解析完成时抛出的消息体
        /// </summary>
        private EventMessage<CmdServer> _innerMessage;

        public CmdReceiver(EventMessage<CmdServer> message)
        {
            _outerMessage = message;
            // _innerMessage must be created before registEventHandler runs, because registration
            // adds every listener to it. Calling registration first would dereference a null
            // field.
            _innerMessage = new EventMessage<CmdServer>();

            registEventHandler();
        }

        public void ReceiveCmd(PacketParser parser)
        {
            // The command is logged both in hex and by enum name. For example, a Cmd of 4097 is
            // logged as 1001.
            DebugUtils.Log("Cmd Receive", Convert.ToString((int)parser.Cmd, 16), ((CmdServer)parser.Cmd).ToString());
            // The parser is passed on with its read position unchanged, and the handler registered
            // for that key reads the body from there. The numeric Cmd cast to CmdServer is the
            // routing key, so the same value later comes back as p.Cmd inside each handler.
            _innerMessage.Boardcast((CmdServer)parser.Cmd, parser);
        }

        /// <summary>
        /// Binds each server command to one parsing method, and acts as the full routing table of
        /// this class. A command not added here gets no handler from this class. The
        /// connection-state commands share receiveNetStatus, which reads no body. Every other
        /// command has its own handler, so each handler's read layout must match that command's
        /// body exactly.
        /// </summary>
        private void registEventHandler()
        {
            //连接状态
            _innerMessage.AddListener(CmdServer.Cmd_Connected, receiveNetStatus);
            _innerMessage.AddListener(CmdServer.Cmd_ConnectError, receiveNetStatus);
            _innerMessage.AddListener(CmdServer.Cmd_SendError, receiveNetStatus);
            _innerMessage.AddListener(CmdServer.Cmd_ReceiveError, receiveNetStatus);
            _innerMessage.AddListener(CmdServer.Cmd_ServerError, receiveNetStatus);
            _innerMessage.AddListener(CmdServer.Cmd_Connected_Test, receiveNetStatus);

            //心跳
            _innerMessage.AddListener(CmdServer.Cmd_Heart_Server, receiveHeartCmd);

            //大厅
            _innerMessage.AddListener(CmdServer.Cmd_Back_Create_PriRoom, receiHallCreatePriRoom);
            _innerMessage.AddListener(CmdServer.Cmd_Back_PriRoom_List, receivePriRoomList);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Server_Kick_User, receiveServerKickUser);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Look_For_PriRoom, receiveLookForPriRoom);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Allot_Result, receiveHallAllotRoomResult);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Hall_Error, receiveHallAllError);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Hall_Login_Result, receiveHallLoginResult);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Hall_Kick_User, receiveHallKickUser);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Private_Room_Allocation, receiveHallJoinPri);
            _innerMessage.AddListener(CmdServer.Cmd_Online_Count_New, onOnlineCountHandler);
            _innerMessage.AddListener(CmdServer.Cmd_Refersh_Assets, onRefershHandler);
            _innerMessage.AddListener(CmdServer.Cmd_Message_Boardcast, onBoardcastHandler);
            _innerMessage.AddListener(CmdServer.Cmd_Chat_Public_Message, onPublicMessageHandler);//大厅公共聊天
            _innerMessage.AddListener(CmdServer.Cmd_ElvevexAd_Control, onElvevexAdHandler);

            //房间
            _innerMessage.AddListener(CmdServer.Cmd_Move_Ball_Arm, receiveMoveBallArm);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Chat_Exp, receiveChatExp);//房间聊

            _innerMessage.AddListener(CmdServer.Cmd_Back_Rotation, receiveRotation);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Move_Put_White_Ball, receiveMovePuWhiteBall);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Put_White_Ball, receivePuWhiteBall);

            _innerMessage.AddListener(CmdServer.Cmd_Back_Game_Login_Result, receiveLoginRoom);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Rival_Enter_Room, receiveRivalLoginRoom);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Rival_Level_Room, receiveRivalLevelRoom);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Rival_Drop_Off, receiveRivalDropOffRoom);

            _innerMessage.AddListener(CmdServer.Cmd_Back_Game_Begin, receiveBeginGame);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Hit_Ball, receiveHitBall);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Begin_Hit, receiveBeginHitBall);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Change_Hit, receiveBroadcastChangeTurn);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Star, receiveStarInfo);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Distinguish_Ball, receiveDistinguishBall);

            _innerMessage.AddListener(CmdServer.Cmd_Back_User_Exit, receiveGameOverUserExit);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Game_Over, receiveGameOver);
            _innerMessage.AddListener(CmdServer.Cmd_Power_Game_Result, receivePowerGameResult);

            _innerMessage.AddListener(CmdServer.Cmd_Back_Reconnect, receiveReconnectSucc);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Again, receiveAgain);

            _innerMessage.AddListener(CmdServer.Cmd_Back_Game_Server_Kick_User, receiveKickToHall);
            _innerMessage.AddListener(CmdServer.Cmd_ReccSucc_Table_info, receiveReccSuccTableInfo);
            _innerMessage.AddListener(CmdServer.Cmd_Real_Multiple, receiveMultiple);
            _innerMessage.AddListener(CmdServer.Cmd_Hit_Ball_Package, receiveHitBallPackage);

            _innerMessage.AddListener(CmdServer.Cmd_User_Base_Info, receiveUserBaseInfoPackage);
            _innerMessage.AddListener(CmdServer.Cmd_User_Value_Info, receiveUserValueInfoPackage);
            _innerMessage.AddListener(CmdServer.Cmd_User_Equip_Info, receiveUserEquipInfoPackage);

            //////////////////////火线赛//////////////////////
            _innerMessage.AddListener(CmdServer.Cmd_EnterMatch_Result, receiveEnterMatchResult);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGame_Info, receiveMatchInfoResult);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGame_Start, receiveMatchGameStart);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGame_Update, receiveMatchGameUpdate);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGame_NewPlayer, receiveMatchNewPlayer);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGame_VS, receiveMatchGameVS);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGame_End, receiveMatchGameEnd);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGame_Over, receiveMatchGameOver);
            _innerMessage.AddListener(CmdServer.Cmd_MatchGiveUp_Result, receiveMatchGameResult);
            _innerMessage.AddListener(CmdServer.Cmd_Match_Enter_Room, receiveMatchBaseInfo);
            _innerMessage.AddListener(CmdServer.Cmd_Match_Change_Turn, receiveMatchChangeTurn);
            _innerMessage.AddListener(CmdServer.Cmd_Match_Game_Over, receiveMatchEndGameOver);
            _innerMessage.AddListener(CmdServer.Cmd_MathcROOM_Login_Result, receiveMatchRoomRecc);

            _innerMessage.AddListener(CmdServer.Cmd_Rival_GiveUp_Game, receiveRivalGiveUp);

            ///////////换杆//////////
            _innerMessage.AddListener(CmdServer.Cmd_Back_Change_Cue, receiveBackChangeCue);
            // Cmd_Back_Change_Cue and Cmd_Change_Cue are separate commands with different body
            // layouts, handled by receiveBackChangeCue and receiveBackRivalChangeCue respectively.
            _innerMessage.AddListener(CmdServer.Cmd_Change_Cue, receiveBackRivalChangeCue);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Repair_Cue, receiveBackRepairCue);

            // 好友在线状态
            _innerMessage.AddListener(CmdServer.Cmd_Back_Player_Online_Status, receiveBackPlayerStatus);

            // 挑战
            _innerMessage.AddListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, receiveBackChallengeCheck);
            // Cmd_Hall_Challenge_Rival and its Back counterpart both produce
            // HallChallengeResultData, but their bodies differ. The first carries the sender's
            // name and no success flag. The second carries a success flag and an error code on
            // failure.
            _innerMessage.AddListener(CmdServer.Cmd_Hall_Challenge_Rival, receiveRivalChallenge);
            _innerMessage.AddListener(CmdServer.Cmd_Back_Hall_Challenge_Rival, receiveBackChallengeResult);
        }

        //连接状态
        private void receiveNetStatus(IEventData<CmdServer> eventData)
        {
            // Connection-state events carry no body to parse, so the inner event key itself is
            // forwarded. eventData is never cast to the parser type here, so this handler does not
            // depend on the payload type.
            _outerMessage.Boardcast(eventData.EventKey);
        }

        //心跳
        private void receiveHeartCmd(IEventData<CmdServer> eventData)
        {
            // Unlike receiveNetStatus, the key is taken from the parser's Cmd rather than the
            // event key. Both hold the same value because ReceiveCmd keys the inner event with
            // that Cmd. No body fields are read.
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        //大厅创建私密房间
        private void receiHallCreatePriRoom(IEventData<CmdServer> eventData)
        {
            // The cast matches what ReceiveCmd always broadcasts, the parser as the event's data.
            // Raising this key on the inner bus with another payload type would make the cast
            // throw InvalidCastException. Every handler below relies on the same cast.
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new HallCreatePriRoomData();
            // The body starts with a status byte. Only the value 1 counts as success and is
            // followed by a room ID. Any other value, including negative ones, is followed by an
            // error code. Either way exactly one Int32 follows, and the raw status is kept in
            // createSucc.
            sbyte success = p.ReadSByte();
            cmdData.createSucc = success;
            if (success == 1)
            {
                cmdData.roomID = p.ReadInt32();
            }
            else
            {
                cmdData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //私密房间列表
        private void receivePriRoomList(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new HallPriRoomListData();
            // The count is a signed 16-bit value widened to int. A zero or negative count skips
            // the loop and yields an empty, non-null list, with TotalRoomNum set to that count.
            int num = p.ReadInt16();
            cmdData.TotalRoomNum = num;
            cmdData.list = new List<HallPriRoomData>();
            for (int i = 0; i < num; i++)
            {
                // Each entry is a fixed 24-byte run (Int32, Int32, SByte, Int64, three SBytes,
                // Int32) followed by a variable-length name string. Because of the string, entries
                // must be read strictly one after another. receiveLookForPriRoom reads the same
                // layout for a single room.
                var data = new HallPriRoomData();
                data.roomID = p.ReadInt32();
                data.createID = p.ReadInt32();
                data.roomLevel = p.ReadSByte();
                data.roomBaseChip = p.ReadInt64();
                data.roomHumanNum = p.ReadSByte();
                data.tableID = p.ReadSByte();
                data.lightOfSight = p.ReadSByte();
                data.reserve = p.ReadInt32();
                data.roomName = p.ReadString();
                cmdData.list.Add(data);
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //用户被服务器k掉
        private void receiveServerKickUser(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Fixed 8-byte body: the kicked user's ID followed by a reason code, both passed
            // through unchanged.
            var cmdData = new GServerKickUserData();
            cmdData.userID = p.ReadInt32();
            cmdData.kickReason = p.ReadInt32();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //查询房间
        private void receiveLookForPriRoom(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new HallPriLookForResultData();
            // The status is read as a signed byte and widened. A value of 1 means a room block
            // follows, with the same 24-byte prefix and name string as a list entry. Any other
            // value means only a failure code follows, and hallPriRoomData is not assigned.
            int isSucc = p.ReadSByte();
            if (isSucc == 1)//找到房间
            {
                var data = new HallPriRoomData();
                data.roomID = p.ReadInt32();
                data.createID = p.ReadInt32();
                data.roomLevel = p.ReadSByte();
                data.roomBaseChip = p.ReadInt64();
                data.roomHumanNum = p.ReadSByte();
                data.tableID = p.ReadSByte();
                data.lightOfSight = p.ReadSByte();
                data.reserve = p.ReadInt32();
                data.roomName = p.ReadString();
                cmdData.hallPriRoomData = data;
            }
            else
            {
                cmdData.failResult = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //大厅分配结果
        private void receiveHallAllotRoomResult(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new HallAllotRoomResultData();
            // Same success-or-error shape as room creation. Status 1 is followed by the table ID,
            // and any other status by an error code. The raw status is forwarded in allotResult.
            var success = p.ReadSByte();
            cmdData.allotResult = success;
            if (success == 1)
            {
                cmdData.tableID = p.ReadInt32();
            }
            else
            {
                cmdData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //大厅错误处理
        private void receiveHallAllError(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new HallErrorData();
            // Two error values are read back to back with no status byte ahead of them, and both
            // are forwarded without interpretation.
            cmdData.error1 = p.ReadInt32();
            cmdData.error2 = p.ReadInt32();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //大厅登入返回
        private void receiveHallLoginResult(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new HallLoginData();
            // On status 1 the body carries room ID, level, hall ID, type, then a signed-byte count
            // of site records. Each site record is SByte, Int32, Int32 (9 bytes), so a count of 3
            // consumes 27 bytes after the count, and a count of zero or less leaves an empty list.
            // Any other status carries only an error code, and list stays unassigned.
            var success = p.ReadSByte();
            cmdData.result = success;
            if (success == 1)
            {
                cmdData.roomID = p.ReadInt32();
                cmdData.roomLevel = p.ReadSByte();
                cmdData.roomHallID = p.ReadInt32();
                DebugUtils.Log("CmdReceiver receiveHallLoginResult roomHallID="+cmdData.roomHallID);
                cmdData.roomType = p.ReadSByte();
                int siteNum = p.ReadSByte();
                cmdData.levelSiteNum = siteNum;
                cmdData.list = new List<HallSiteData>();
                for (int i = 0; i < siteNum; i++)
                {
                    var data = new HallSiteData();
                    data.placeID = p.ReadSByte();
                    data.totalHumanNum = p.ReadInt32();
                    data.baseChips = p.ReadInt32();
                    cmdData.list.Add(data);
                }
            }
            else
            {
                cmdData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //大厅用户被踢下线
        private void receiveHallKickUser(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // The status is sent as a bare int rather than wrapped in a data object, so listeners
            // for this command receive an Int32 payload.
            int i_status = p.ReadInt32();
            _outerMessage.Boardcast((CmdServer)p.Cmd, i_status);
        }

        //大厅加入私密房
        private void receiveHallJoinPri(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var data = new HallJoinPriData();
            sbyte b_status = p.ReadSByte();
            data.result = b_status;
            if (b_status == 1)
            {
                data.tableLongID = p.ReadInt32();
                // The second table ID has 30 added to the wire value before it is stored, so a
                // received 5 is forwarded as 35. receiveRivalChallenge and
                // receiveBackChallengeResult add the same offset to their place ID.
                data.tableShortID = p.ReadInt32() + 30;
            }
            else
            {
                data.failCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, data);
        }

        //在线人数
        private void onOnlineCountHandler(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Parses three consecutive lists, each with a signed-byte count, into three
            // dictionaries keyed by the type byte's decimal string (type 3 becomes key "3"). Only
            // the first list carries a second Int32 per entry, which is read and dropped to stay
            // aligned. Entries are therefore 9 bytes in the first list and 5 bytes in the other
            // two.
            sbyte b_num = p.ReadSByte();
            sbyte b_type;
            int i_num;
            Dictionary<string, int> oneData = new Dictionary<string, int>();
            for (sbyte i = 0; i < b_num; i++)
            {
                b_type = p.ReadSByte();
                i_num = p.ReadInt32();
                p.ReadInt32();//最大值暂时不处理
                // Dictionary.Add throws ArgumentException if a type repeats within one list, which
                // abandons the packet before the broadcast. The two later lists use the same Add
                // call and so behave the same way.
                oneData.Add(b_type.ToString(), i_num);
            }
            b_num = p.ReadSByte();
            Dictionary<string, int> towData = new Dictionary<string, int>();
            for (sbyte i = 0; i < b_num; i++)
            {
                b_type = p.ReadSByte();
                i_num = p.ReadInt32();
                towData.Add(b_type.ToString(), i_num);
            }
            b_num = p.ReadSByte();
            Dictionary<string, int> threeData = new Dictionary<string, int>();
            for (sbyte i = 0; i < b_num; i++)
            {
                b_type = p.ReadSByte();
                i_num = p.ReadInt32();
                threeData.Add(b_type.ToString(), i_num);
            }
            // The array keeps wire order, index 0 to 2. It is broadcast under the fixed key
            // Cmd_Online_Count_New, which equals p.Cmd because this handler is registered only for
            // that key.
            Dictionary<string, int>[] allData = new Dictionary<string, int>[] { oneData, towData, threeData };
            _outerMessage.Boardcast(CmdServer.Cmd_Online_Count_New, allData);
        }

        /// <summary>
        /// 更新用户资产类型
        /// </summary>
        /// <param name="eventData"></param>
        private void onRefershHandler(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Chips, level, point and ticket are read in that order before the description string.
            // point and tick are not forwarded, but they must still be read so that the string is
            // taken from its true offset. The outer event carries three arguments: chip, level and
            // desc.
            long chip = p.ReadInt64();
            int level = p.ReadInt32();
            int point = p.ReadInt32();
            //点卷
            int tick = p.ReadInt32();
            string desc = p.ReadString();
            _outerMessage.Boardcast(CmdServer.Cmd_Refersh_Assets, chip, level, desc);
        }

        /// <summary>
        /// 喇叭播送
        /// </summary>
        /// <param name="eventData"></param>
        private void onBoardcastHandler(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // The first byte selects the layout. Type 1 carries a winner record from which a
            // congratulation line is built, and types 2 and 4 carry ready-made text. Any other
            // type reads nothing more and broadcasts an empty string. The type is forwarded as the
            // second argument so listeners can tell the cases apart.
            sbyte bType = p.ReadSByte();
            string itemStr = string.Empty;
            if (bType == 1)
            {
                int mid = p.ReadInt32();
                string name = p.ReadString();
                sbyte gameType = p.ReadSByte();
                sbyte roomLevel = p.ReadSByte();
                int chipType = p.ReadInt32();
                long chips = p.ReadInt64();
                // mid, roomLevel and chipType are read only to keep the cursor aligned for the
                // chip amount that follows them. gameType is used to look up the place whose name
                // goes into the message.
                GamePlace place = AppController.Instance.XData.PlaceData.GetPlaceById(gameType);
                // The line is built only when the looked-up place has a non-zero PlaceId.
                // Otherwise itemStr stays empty even though the whole record was read.
                if (place.PlaceId != 0)
                    itemStr = string.Format("恭喜 [FFFF00]{0}[-] 在 [FCEA27]{1}[-]凭借精湛球技 赢得[FCEA27]{2}[-]筹码！", name, place.PlaceName, chips);
            }
            else if (bType == 2)
            {
                itemStr = p.ReadString();
            }
            else if (bType == 4)
            {
                itemStr = p.ReadString(); //广播信息
            }

            _outerMessage.Boardcast(CmdServer.Cmd_Message_Boardcast, itemStr, (int)bType);
        }

        //大厅公共聊天
        private void onPublicMessageHandler(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Mid, name, two signed bytes converted to int, then the message text. The second byte
            // is cast to SenderType, and an enum cast in C# accepts any int, so a value with no
            // named member passes through as a plain number.
            var cmdData = new ChatPublicData();
            cmdData.Mid = p.ReadInt32();
            cmdData.Name = p.ReadString();
            cmdData.UserType = Convert.ToInt32(p.ReadSByte());
            cmdData.MsgType = (SenderType)Convert.ToInt32(p.ReadSByte());
            cmdData.Message = p.ReadString();

            _outerMessage.Boardcast(CmdServer.Cmd_Chat_Public_Message, cmdData);
        }

        /// <summary>
        /// 大厅中广告通知
        /// </summary>
        /// <param name="eventData"></param>
        private void onElvevexAdHandler(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Writes the shared XData.AdQuite flag directly instead of broadcasting. Any non-zero
            // byte sets it true and zero sets it false, and no outer event is raised for this
            // command.
            var quiteStatus = p.ReadSByte();
            AppController.Instance.XData.AdQuite = quiteStatus == 0 ? false : true;
        }

        //房间登入房间
        private void receiveLoginRoom(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Two leading flags select one of four layouts. reconnect 1 with success 1 restores an
            // in-progress game state, and reconnect 1 with success 0 carries an error code.
            // reconnect 0 with success 1 carries a fresh entry. Every other combination, including
            // values such as reconnect 2, falls into the last branch and reads an error code plus
            // an Int64.
            int reconnect = p.ReadSByte();
            int success = p.ReadSByte();
            var logData = new RoomLoginData();
            logData.reconnect = reconnect;
            logData.successLogin = success;
            if (reconnect == 1 && success == 1)
            {
                logData.roomID = p.ReadInt32();
                logData.roomBaseChip = p.ReadInt32();
                logData.roomSession = p.ReadSByte();
                logData.curTotalCue = p.ReadSByte();
                logData.selfBallColor = p.ReadSByte();
                logData.curLinkage = p.ReadSByte();
                logData.maxLinkage = p.ReadSByte();
                logData.winTimes = p.ReadSByte();
                logData.curHitState = p.ReadSByte();
                logData.loseHitBallTime = p.ReadSByte();//剩余犯规次数，火箭版，火箭模式下犯规被清台扣的总次数
                logData.lineOfSightType = p.ReadSByte();
                logData.hitBallTime = p.ReadSByte();
                logData.freeBall = p.ReadSByte();
                logData.hasRival = p.ReadSByte();
                // The rival record is present only when hasRival is exactly 1. In this reconnect
                // form, three rival counters come before it, which the fresh-entry branch does not
                // have.
                if (logData.hasRival == 1)
                {
                    logData.curRivalLinkage = p.ReadSByte();
                    logData.rivalMaxLinkage = p.ReadSByte();
                    logData.rivalWinTimes = p.ReadSByte();
                    logData.rivalInfoData = getPlayerData(p);
                }
            }
            else if (reconnect == 1 && success == 0)
            {
                logData.errorCode = p.ReadInt32();
            }
            else if (reconnect == 0 && success == 1)
            {
                logData.roomID = p.ReadInt32();
                logData.roomBaseChip = p.ReadInt32();
                logData.serverLevel = p.ReadSByte();
                logData.lineOfSightType = p.ReadSByte();
                logData.hasRival = p.ReadSByte();
                if (logData.hasRival == 1)
                {
                    logData.rivalInfoData = getPlayerData(p);
                }
            }
            else
            {
                logData.errorCode = p.ReadInt32();
                logData.someRightNum = p.ReadInt64();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, logData);
        }

        private PlayerData getPlayerData(PacketParser parser)
        {
            // Reads three length-prefixed blocks in fixed order: base info, grade info, then
            // equipment. Each block is taken from the outer parser with ReadBinary of its stated
            // length and read by a fresh PacketParser via ParseOnlyBody. The outer position
            // therefore follows the length prefixes, not the number of fields read inside each
            // block. Several handlers below repeat this layout inline.
            PlayerData userData = new PlayerData();
            //玩家基本信息
            int userInfoLen = parser.ReadInt32();
            PacketParser userInfoParser = new PacketParser();
            userInfoParser.ParseOnlyBody(parser.ReadBinary(userInfoLen));
            userData.Mid = userInfoParser.ReadInt32();
            userData.Sitemid = userInfoParser.ReadString();
            userData.Name = userInfoParser.ReadString();
            userData.Icon = userInfoParser.ReadString();
            userData.Homepage = userInfoParser.ReadString();
            userData.Sex = userInfoParser.ReadSByte();
            userData.Vip = userInfoParser.ReadSByte();
            //玩家资产信息
            int userGradeInfoLen = parser.ReadInt32();
            PacketParser userGradeInfoParser = new PacketParser();
            userGradeInfoParser.ParseOnlyBody(parser.ReadBinary(userGradeInfoLen));
            userData.Level = userGradeInfoParser.ReadSByte();
            userData.Exp = userGradeInfoParser.ReadInt32();
            userData.Point = userGradeInfoParser.ReadInt32();
            userData.Money = userGradeInfoParser.ReadInt64();
            userData.Ticket = userGradeInfoParser.ReadInt32();
            userData.Skin = userGradeInfoParser.ReadInt16();
            userData.Avator = userGradeInfoParser.ReadInt16();
            userData.Rate = userGradeInfoParser.ReadInt32();
            userData.WinTimes = userGradeInfoParser.ReadInt32();
            userData.LoseTimes = userGradeInfoParser.ReadInt32();
            // The trailing grade fields are optional. Clearup, BankruptTimes and MakeBanrupt are
            // read only when isReadLenEnd(4) is false, and CurTaskMedal needs a second such check.
            // When the block is shorter, those members keep whatever PlayerData gives them by
            // default.
            if (!userGradeInfoParser.isReadLenEnd(4))
            {
                userData.Clearup = userGradeInfoParser.ReadInt32();
                userData.BankruptTimes = userGradeInfoParser.ReadInt32();
                userData.MakeBanrupt = userGradeInfoParser.ReadInt32();
                if (!userGradeInfoParser.isReadLenEnd(4))
                {
                    userData.CurTaskMedal = userGradeInfoParser.ReadInt32();
                }
            }

            //玩家装备信息
            int userEquipInfoLen = parser.ReadInt32();
            PacketParser userEquipInfoParser = new PacketParser();
            userEquipInfoParser.ParseOnlyBody(parser.ReadBinary(userEquipInfoLen));
            // userData was just constructed, so dressData is created here unless the PlayerData
            // constructor already supplies one.
            if (userData.dressData == null) {
                userData.dressData = new DressData();
            }
            userData.dressData.Cue = userEquipInfoParser.ReadInt32();
            userData.dressData.Ornament = userEquipInfoParser.ReadInt32();
            userData.dressData.TableBg = userEquipInfoParser.ReadInt32();
            userData.dressData.TableFigure = userEquipInfoParser.ReadInt32();
            userData.dressData.TableEdge = userEquipInfoParser.ReadInt32();
            // The cue count is a signed byte, so at most 127 IDs follow. When it is zero or
            // negative no IDs are read and CueList is not assigned. For a count of 2, the five
            // Int32 fields, the count byte and two IDs make 29 bytes read from this block.
            int cueNum = userEquipInfoParser.ReadSByte();
            if (cueNum > 0)
            {
                int[] omwnCueList = new int[cueNum];
                for (int i = 0; i < cueNum; i++)
                {
                    omwnCueList[i] = userEquipInfoParser.ReadInt32();
                    DebugUtils.Log("i=" + i);
                }
                userData.dressData.CueList = omwnCueList;
            }

            return userData;
        }

        //对手登入房间
        private void receiveRivalLoginRoom(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // The whole body is one player record, so getPlayerData starts reading at the
            // beginning of the body.
            _outerMessage.Boardcast((CmdServer)p.Cmd, getPlayerData(p));
        }

        //对手离开房间
        private void receiveRivalLevelRoom(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Leave notices carry no body. Only the command key is forwarded, and listeners act on
            // the key alone.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        //对手掉线
        private void receiveRivalDropOffRoom(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Same as the leave notice: no fields are read.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        //游戏开始
        private void receiveBeginGame(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            GameBeginData gameBeginData = new GameBeginData();
            gameBeginData.list = new List<GameBeginDataInfo>();
            // The body always holds exactly two entries with no count prefix, each an Int32 mid
            // then an SByte win count (5 bytes). The list keeps the order of the wire.
            for (int i = 0; i < 2; i++)
            {
                GameBeginDataInfo dt = new GameBeginDataInfo();
                dt.mid = p.ReadInt32();
                dt.winTimes = p.ReadSByte();
                gameBeginData.list.Add(dt);
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, gameBeginData);
        }

        //开始击球
        private void receiveHitBall(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var hitBallData = new RoomBackHitBall();
            // agreeBeginHit holds the raw status. Only 0 carries a trailing error code, so any
            // non-zero value, not just 1, reads nothing more.
            var success = p.ReadSByte();
            hitBallData.agreeBeginHit = success;
            if (success == 0)
            {
                hitBallData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, hitBallData);
        }

        //广播开始击球
        private void receiveBeginHitBall(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new RoomBroadcastHit();
            cmdData.selfHit = p.ReadSByte();
            cmdData.hitTime = p.ReadSByte();
            // The two energy fields are read only in EarnChip places, and that choice comes from
            // GameConfig.gamePlace, not from the packet. GameConfig.gamePlace must therefore
            // already describe the current place when this command arrives. Otherwise the reads
            // are skipped for a body that has them, or attempted on one that does not.
            if (GameConfig.gamePlace.PlaceType == GameType.EarnChip)
            {
                cmdData.curEnergy = p.ReadInt32();
                cmdData.nextEnergyRestore = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //回合结束广播
        private void receiveBroadcastChangeTurn(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new RoomBroadcastTurnData();
            // Six signed bytes followed by two Int32 values, 14 bytes with no branching.
            // receiveMatchChangeTurn reads foulType as Int16 and orders its fields differently, so
            // the two parsers cannot stand in for each other.
            cmdData.selfHit = p.ReadSByte();
            cmdData.foulType = p.ReadSByte();
            cmdData.currentCombo = p.ReadSByte();
            cmdData.hitTotalCue = p.ReadSByte();
            cmdData.starMultiple = p.ReadSByte();
            cmdData.starHole = p.ReadSByte();
            cmdData.cueLeftUse = p.ReadInt32();
            cmdData.curRoundTime = p.ReadInt32();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //一轮开始星球信息广播
        private void receiveStarInfo(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new RoomStarData();
            // Two signed bytes. The same pair also appears inside every change-turn broadcast.
            cmdData.starMultiple = p.ReadSByte();
            cmdData.starHole = p.ReadSByte();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        private void receiveDistinguishBall(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // A single signed byte, widened to int, is forwarded as a bare int payload.
            int clickType = p.ReadSByte();
            _outerMessage.Boardcast((CmdServer)p.Cmd, clickType);
        }

        //房间聊
        private void receiveChatExp(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // The body is one string, forwarded as a bare string payload.
            _outerMessage.Boardcast((CmdServer)p.Cmd, p.ReadString());
        }

        private void receiveMoveBallArm(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // One float is read and forwarded directly as the payload.
            _outerMessage.Boardcast((CmdServer)p.Cmd, p.ReadFloat());
        }

        private void receiveRotation(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Only the key is forwarded; no body field is read.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        private void receiveMovePuWhiteBall(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new BallInfoData();
            // Two doubles give the cue ball position, and ballState is not set. receivePuWhiteBall
            // uses the same 16-byte layout and the same BallInfoData type, so listeners can tell
            // the two apart only by command key.
            cmdData.xPos = p.ReadDouble();
            cmdData.yPos = p.ReadDouble();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        private void receivePuWhiteBall(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new BallInfoData();
            cmdData.xPos = p.ReadDouble();
            cmdData.yPos = p.ReadDouble();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //服务器广播离开游戏玩家mid
        private void receiveGameOverUserExit(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // The departing player's mid is forwarded as a bare Int32 payload.
            _outerMessage.Boardcast((CmdServer)p.Cmd, p.ReadInt32());
        }

        //游戏结束结算
        private void receiveGameOver(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new RoomGameOverData();
            // Layout: winner ID, exactly two player records with no count prefix, then the
            // room-wide settlement fields. Each record mixes widths: an Int32 ID, two Int64, seven
            // Int32, one SByte, two Int32, and two Int16, which makes 61 bytes, so the pair takes
            // 122. A single wrong width shifts every later field, including the closing string.
            cmdData.winnerID = p.ReadInt32();
            cmdData.listPlayer = new List<GameOverUserData>();
            for (int i = 0; i < 2; i++)
            {
                GameOverUserData ud = new GameOverUserData();
                ud.userID = p.ReadInt32();
                ud.userWinTotalChips = p.ReadInt64();
                ud.userTotalChips = p.ReadInt64();
                ud.userAddLadder = p.ReadInt32();
                ud.userTotalLadder = p.ReadInt32();
                ud.userAddRank = p.ReadInt32();
                ud.userCurrRank = p.ReadInt32();
                ud.userAddExp = p.ReadInt32();
                ud.userLeftBallNum = p.ReadInt32();
                ud.userFoulNum = p.ReadInt32();
                ud.userEnterBallNum = p.ReadSByte();
                ud.userMaxLinkage = p.ReadInt32();
                ud.userMultiBall = p.ReadInt32();
                ud.userPoint = p.ReadInt16();
                ud.userRate = p.ReadInt16();
                cmdData.listPlayer.Add(ud);
            }
            // The settlement fields are mostly Int32 multipliers, with starNum as SByte and
            // vipAddition as Int16. They end with an Int64 table cost, two signed bytes and a
            // free-form string.
            cmdData.clearingType = p.ReadSByte();
            cmdData.noNormalMultiple = p.ReadInt32();//正常的结算倍率
            cmdData.roomBaseChip = p.ReadInt32();
            cmdData.starType = p.ReadInt32();
            cmdData.starNum = p.ReadSByte();
            cmdData.starMultiple = p.ReadInt32();
            cmdData.clearTableMultiple = p.ReadInt32();
            cmdData.linkageMultiple = p.ReadInt32();
            cmdData.multiBallMultiple = p.ReadInt32();
            cmdData.leftBallMultiple = p.ReadInt32();
            cmdData.foulMultiple = p.ReadInt32();
            cmdData.enterBallNumMultiple = p.ReadInt32();
            cmdData.totalMultiple = p.ReadInt32();
            cmdData.vipAddition = p.ReadInt16();
            cmdData.tableCost = p.ReadInt64();
            cmdData.roomCloseTime = p.ReadSByte();
            cmdData.broatcastType = p.ReadSByte();
            cmdData.additionInfo = p.ReadString();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //火力比赛场胜利方
        private void receivePowerGameResult(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Reuses RoomGameOverData with a shorter player record: ID, two Int64 chip totals and
            // four Int32 values, 36 bytes each. Ladder, rank and multiplier fields that
            // receiveGameOver fills are not assigned here.
            var cmdData = new RoomGameOverData();
            cmdData.winnerID = p.ReadInt32();
            cmdData.listPlayer = new List<GameOverUserData>();
            for (int i = 0; i < 2; i++)
            {
                GameOverUserData ud = new GameOverUserData();
                ud.userID = p.ReadInt32();
                ud.userWinTotalChips = p.ReadInt64();
                ud.userTotalChips = p.ReadInt64();
                ud.userAddExp = p.ReadInt32();
                ud.userAddPower = p.ReadInt32();
                ud.userPower = p.ReadInt32();
                ud.userPowerTime = p.ReadInt32();
                cmdData.listPlayer.Add(ud);
            }
            cmdData.clearingType = p.ReadSByte();
            cmdData.roomBaseChip = p.ReadInt32();
            cmdData.roomCloseTime = p.ReadSByte();
            cmdData.broatcastType = p.ReadSByte();
            cmdData.additionInfo = p.ReadString();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //断线重连成功
        private void receiveReconnectSucc(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Reconnect success carries no body; only the key is forwarded.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        //再来一场
        private void receiveAgain(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // The rematch notice carries no body; only the key is forwarded.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        //服务器踢回大厅
        private void receiveKickToHall(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new KickUserToHallData();
            // Only a reason code is read. It is wrapped in KickUserToHallData rather than passed
            // as a bare int the way receiveHallKickUser does.
            cmdData.kickReason = p.ReadInt32();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //重连成功桌子信息
        private void receiveReccSuccTableInfo(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new ReSuccBallInfoData();
            cmdData.list = new List<BallInfoData>();
            // The table state is a fixed block of 16 ball records, each an Int16 state plus two
            // doubles (18 bytes). That is 288 bytes before the two trailing signed bytes. A ball's
            // list index is its position in the packet.
            for (int i = 0; i < 16; i++)
            {
                var data = new BallInfoData();
                data.ballState = p.ReadInt16();
                data.xPos = p.ReadDouble();
                data.yPos = p.ReadDouble();
                cmdData.list.Add(data);
            }
            cmdData.myTurn = p.ReadSByte();
            cmdData.loseHitTime = p.ReadSByte();
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //倍率结算
        private void receiveMultiple(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            var cmdData = new RealTimeMultipleListData();
            cmdData.list = new List<RealTimeMultipleData>();
            // Exactly two player records are read. After the Int32 user ID, each record holds six
            // pairs of a signed-byte count and its Int32 multiplier, then the Int32 total: 4 + 6×5
            // + 4 = 38 bytes per record.
            for (int i = 0; i < 2; i++)
            {
                var data = new RealTimeMultipleData();
                data.userID = p.ReadInt32();
                data.userMaxLinkage = p.ReadSByte();
                data.userMaxLinkageMultiple = p.ReadInt32();
                data.userMultiBallNum = p.ReadSByte();
                data.userMultiBallMultiple = p.ReadInt32();

                data.RivalLeftBallNum = p.ReadSByte();
                data.leftBallMultiple = p.ReadInt32();
                data.rivalFoulNum = p.ReadSByte();
                data.foulMultiple = p.ReadInt32();
                data.enterBallNum = p.ReadSByte();
                data.enterBallNumMultiple = p.ReadInt32();
                data.starNum = p.ReadSByte();
                data.starMultiple = p.ReadInt32();
                data.totalMultiple = p.ReadInt32();
                cmdData.list.Add(data);
                DebugUtils.Log("rData.userMaxLinkageMultiple=" + data.userMaxLinkageMultiple + " rData.userMultiBallMultiple=" + data.userMultiBallMultiple + " rData.leftBallMultiple=" + data.leftBallMultiple + " rData.foulMultiple=" + data.foulMultiple + " rData.enterBallNumMultiple=" + data.enterBallNumMultiple + " rData.totalMultiple=" + data.totalMultiple);
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        private void receiveHitBallPackage(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // The packet starts with three doubles, then three more stored as the world-space
            // force. Then comes the same 16-record ball table as receiveReccSuccTableInfo: 48 +
            // 288 = 336 bytes in all. Both parts travel together in one HitBallInfo payload.
            BallForceInfoData forceInfoData = new BallForceInfoData();
            forceInfoData.x = p.ReadDouble();
            forceInfoData.y = p.ReadDouble();
            forceInfoData.z = p.ReadDouble();

            //世界坐标力
            forceInfoData.xW = p.ReadDouble();
            forceInfoData.yW = p.ReadDouble();
            forceInfoData.zW = p.ReadDouble();

            List<BallInfoData> infoList = new List<BallInfoData>();
            for (int i = 0; i < 16; i++)
            {
                BallInfoData ballInfoData = new BallInfoData();
                ballInfoData.ballState = p.ReadInt16();
                ballInfoData.xPos = p.ReadDouble();
                ballInfoData.yPos = p.ReadDouble();
                infoList.Add(ballInfoData);
            }
            HitBallInfo hitBallInfo = new HitBallInfo();
            hitBallInfo.ballForceInfoData = forceInfoData;
            hitBallInfo.list = infoList;
            _outerMessage.Boardcast((CmdServer)p.Cmd, hitBallInfo);
        }

        private void receiveUserBaseInfoPackage(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Carries only the base block of a player record, read exactly as getPlayerData reads
            // its first block. All grade and equipment members of the broadcast PlayerData stay
            // unassigned.
            PlayerData userData = new PlayerData();
            //玩家基本信息
            int userInfoLen = p.ReadInt32();
            PacketParser userInfoParser = new PacketParser();
            userInfoParser.ParseOnlyBody(p.ReadBinary(userInfoLen));
            userData.Mid = userInfoParser.ReadInt32();
            userData.Sitemid = userInfoParser.ReadString();
            userData.Name = userInfoParser.ReadString();
            userData.Icon = userInfoParser.ReadString();
            userData.Homepage = userInfoParser.ReadString();
            userData.Sex = userInfoParser.ReadSByte();
            userData.Vip = userInfoParser.ReadSByte();
            _outerMessage.Boardcast((CmdServer)p.Cmd, userData);
        }

        private void receiveUserValueInfoPackage(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Carries only the grade block, with the same optional-tail checks as getPlayerData.
            // Base and equipment members of the broadcast PlayerData stay unassigned.
            PlayerData userData = new PlayerData();
            int userGradeInfoLen = p.ReadInt32();
            PacketParser userGradeInfoParser = new PacketParser();
            userGradeInfoParser.ParseOnlyBody(p.ReadBinary(userGradeInfoLen));
            userData.Level = userGradeInfoParser.ReadSByte();
            userData.Exp = userGradeInfoParser.ReadInt32();
            userData.Point = userGradeInfoParser.ReadInt32();
            userData.Money = userGradeInfoParser.ReadInt64();
            userData.Ticket = userGradeInfoParser.ReadInt32();
            userData.Skin = userGradeInfoParser.ReadInt16();
            userData.Avator = userGradeInfoParser.ReadInt16();
            userData.Rate = userGradeInfoParser.ReadInt32();
            userData.WinTimes = userGradeInfoParser.ReadInt32();
            userData.LoseTimes = userGradeInfoParser.ReadInt32();
            if (!userGradeInfoParser.isReadLenEnd(4))
            {
                userData.Clearup = userGradeInfoParser.ReadInt32();
                userData.BankruptTimes = userGradeInfoParser.ReadInt32();
                userData.MakeBanrupt = userGradeInfoParser.ReadInt32();
                if (!userGradeInfoParser.isReadLenEnd(4))
                {
                    userData.CurTaskMedal = userGradeInfoParser.ReadInt32();
                }
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, userData);
        }

        private void receiveUserEquipInfoPackage(IEventData<CmdServer> eventData)
        {
            var e = (EventData<CmdServer, PacketParser>)eventData;
            PacketParser p = e.Data;
            // Carries only the equipment block, read as in getPlayerData. Only dressData is filled
            // on the broadcast PlayerData.
            PlayerData userData = new PlayerData();
            int userEquipInfoLen = p.ReadInt32();
            PacketParser userEquipInfoParser = new PacketParser();
            userEquipInfoParser.ParseOnlyBody(p.ReadBinary(userEquipInfoLen));
            if (userData.dressData == null) {
                userData.dressData = new DressData();
            }
            userData.dressData.Cue = userEquipInfoParser.ReadInt32();
            userData.dressData.Ornament = userEquipInfoParser.ReadInt32();
            userData.dressData.TableBg = userEquipInfoParser.ReadInt32();
            userData.dressData.TableFigure = userEquipInfoParser.ReadInt32();
            userData.dressData.TableEdge = userEquipInfoParser.ReadInt32();
            int cueNum = userEquipInfoParser.ReadSByte();
            if (cueNum > 0)
            {
                int[] omwnCueList = new int[cueNum];
                for (int i = 0; i < cueNum; i++)
                {
                    omwnCueList[i] = userEquipInfoParser.ReadInt32();
                    DebugUtils.Log("i=" + i);
                }
                userData.dressData.CueList = omwnCueList;
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, userData);
        }
        #region 火线比赛

        private void receiveEnterMatchResult(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>) (e);
            var p = data.Data;
            // Two flags select the layout. Reconnect success gives position, level, hall ID, room
            // ID, site and status, while a fresh success gives only hall ID, site and status. Any
            // failure carries an error code, plus an Int64 only when it is not a reconnect.
            // Reconnect is tested for exactly 1, so any other value takes the fresh-entry branch.
            var result = new MatchEnterResult();
            result.Reconnect = p.ReadSByte();
            result.Success = p.ReadSByte();
            if (result.Reconnect == 1)
            {
                if (result.Success == 1)
                {
                    result.Position = p.ReadSByte();
                    result.RoomLevel = p.ReadSByte();
                    result.RoomHallID = p.ReadInt32();
                    DebugUtils.Log("CmdReceiver receiveHallLoginResult rec roomHallID="+result.RoomHallID);
                    result.RoomId = p.ReadInt32();
                    result.Site = p.ReadSByte();
                    result.Status = p.ReadSByte();
                }
                else
                {
                    result.ErrCode = p.ReadInt32();
                }
            }
            else
            {
                if (result.Success == 1)
                {
                    result.RoomHallID = p.ReadInt32();
                    DebugUtils.Log("CmdReceiver receiveHallLoginResult normal roomHallID="+result.RoomHallID);
                    result.Site = p.ReadSByte();
                    result.Status = p.ReadSByte();
                }
                else
                {
                    result.ErrCode = p.ReadInt32();
                    result.Extends = p.ReadInt64();
                }
            }
            // The result is stored on GameConfig.matchGameData before the broadcast. Listeners can
            // therefore read EnterResult from shared state while they run, as well as from the
            // payload.
            GameConfig.matchGameData.EnterResult = result;
            _outerMessage.Boardcast((CmdServer)p.Cmd, result);
        }

        private void receiveMatchInfoResult(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>) (e);
            var p = data.Data;
            // Layout: Int32 award, signed-byte player count, status byte, that many player
            // records, then a fixed table of MatchGameData.SiteCount seats. Each record begins
            // with a plain Mid and Name, which are then overwritten by the values inside its base
            // block. The grade block that follows is read only up to LoseTimes.
            MatchGameInfo info = new MatchGameInfo();
            info.WinnerAward = p.ReadInt32();
            info.PlayerCount = p.ReadSByte();
            info.GameStatus = p.ReadSByte();
            info.Players = new Dictionary<int,PlayerData>();
            int total = info.PlayerCount;
            int i = 0;
            int len = 0;
            for (i = 0; i < total; i++)
            {
                var player = new PlayerData();
               
                player.Mid = p.ReadInt32();
                player.Name = p.ReadString();
                //用户基本信息
                len = p.ReadInt32();
                var userInfo = new PacketParser();
                userInfo.ParseOnlyBody(p.ReadBinary(len));
                player.Mid = userInfo.ReadInt32();
                player.Sitemid = userInfo.ReadString();
                player.Name = userInfo.ReadString();
                player.Icon = userInfo.ReadString();
                player.Homepage = userInfo.ReadString();
                player.Sex = userInfo.ReadSByte();
                player.Vip = userInfo.ReadSByte();
                //用户资产信息
                len = p.ReadInt32();
                var assetInfo = new PacketParser();
                assetInfo.ParseOnlyBody(p.ReadBinary(len));
                player.Level = assetInfo.ReadSByte();
                player.Exp = assetInfo.ReadInt32();
                player.Point = assetInfo.ReadInt32();
                player.Money = assetInfo.ReadInt64();
                player.Ticket = assetInfo.ReadInt32();
                player.Skin = assetInfo.ReadInt16();
                player.Avator = assetInfo.ReadInt16();
                player.Rate = assetInfo.ReadInt32();
                player.WinTimes = assetInfo.ReadInt32();
                player.LoseTimes = assetInfo.ReadInt32();
                // Players are keyed by the Mid from the base block. If two records share a Mid,
                // the later one replaces the earlier one in the dictionary.
                info.Players[player.Mid] = player;
            }
            info.Sites = new MatchSite[MatchGameData.SiteCount];
            // Seats carry no index on the wire; the seat number is the record's position in the
            // table. Each seat takes five bytes, an Int32 mid and an SByte status.
            for (i = 0; i < MatchGameData.SiteCount; i++)
            {
                var site = new MatchSite();
                site.Site = i;
                site.Mid = p.ReadInt32();
                site.Status = p.ReadSByte();
                info.Sites[i] = site;
            }
            // The parsed info replaces GameConfig.matchGameData.MatchInfo before listeners run, as
            // the enter result does.
            GameConfig.matchGameData.MatchInfo = info;
            _outerMessage.Boardcast((CmdServer)p.Cmd, info);
        }

        private void receiveMatchGameStart(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer,PacketParser>)(e);
            var p = data.Data;
            // A single signed byte, widened to int, is the only field and is forwarded bare.
            int count = p.ReadSByte();
            _outerMessage.Boardcast((CmdServer) p.Cmd, count);
        }

        private void receiveMatchGameUpdate(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            // Each changed seat carries its own index, unlike the full table in
            // receiveMatchInfoResult. Every 9-byte record goes to UpdateSite with a null player.
            // The broadcast payload is the shared matchGameData rather than the parsed records,
            // and a count of zero or less updates nothing but still broadcasts.
            int count = p.ReadSByte();
            MatchSite site;
            for (int i = 0; i < count;i++)
            {
                site = new MatchSite();
                site.Site = p.ReadSByte();
                site.Mid = p.ReadInt32();
                site.Status = p.ReadSByte();
                site.LastTime = p.ReadInt16();
                site.LastBall = p.ReadSByte();
                GameConfig.matchGameData.UpdateSite(site, null);
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, GameConfig.matchGameData);
        }

        private void receiveMatchNewPlayer(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            var site = new MatchSite();
            var player = new PlayerData();
            // The chained assignment gives site and player the same outer mid. player.Mid is later
            // replaced by the base block's value, while site.Mid keeps the outer one. The seat
            // status is set locally to 5 rather than read from the packet.
            site.Mid = player.Mid = p.ReadInt32();
            site.Site = p.ReadSByte();
            site.Status = 5;
            player.Name = p.ReadString();
            //用户基本信息
            int len = p.ReadInt32();
            var userInfo = new PacketParser();
            userInfo.ParseOnlyBody(p.ReadBinary(len));
            player.Mid = userInfo.ReadInt32();
            player.Sitemid = userInfo.ReadString();
            player.Name = userInfo.ReadString();
            player.Icon = userInfo.ReadString();
            player.Homepage = userInfo.ReadString();
            player.Sex = userInfo.ReadSByte();
            player.Vip = userInfo.ReadSByte();
            //用户资产信息
            len = p.ReadInt32();
            var assetInfo = new PacketParser();
            assetInfo.ParseOnlyBody(p.ReadBinary(len));
            player.Level = assetInfo.ReadSByte();
            player.Exp = assetInfo.ReadInt32();
            player.Point = assetInfo.ReadInt32();
            player.Money = assetInfo.ReadInt64();
            player.Ticket = assetInfo.ReadInt32();
            player.Skin = assetInfo.ReadInt16();
            player.Avator = assetInfo.ReadInt16();
            player.Rate = assetInfo.ReadInt32();
            player.WinTimes = assetInfo.ReadInt32();
            player.LoseTimes = assetInfo.ReadInt32();
            // The seat and its player go to UpdateSite together, only after both are fully read.
            // The broadcast then carries the shared matchGameData.
            GameConfig.matchGameData.UpdateSite(site, player);
            _outerMessage.Boardcast((CmdServer)p.Cmd, GameConfig.matchGameData);
        }

        private void receiveMatchGameVS(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            // Only a seat number is read and forwarded as an int.
            int site = p.ReadSByte();
            _outerMessage.Boardcast((CmdServer)p.Cmd, site);
        }

        private void receiveMatchGameEnd(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            // No body; only the key is forwarded.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        private void receiveMatchGameOver(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            // No body; only the key is forwarded.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        private void receiveMatchGameResult(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            MatchOverUserData user = new MatchOverUserData();
            // winner and award are not stored on MatchOverUserData; they travel as the second and
            // third broadcast arguments, so listeners receive three values. user.mid is not set
            // here.
            int winner = p.ReadInt32();
            user.ranking = p.ReadSByte();
            int award = p.ReadInt32();
            user.winChips = p.ReadInt64();
            user.totalChips = p.ReadInt64();
            user.addExp = p.ReadInt32();
            user.addPoint = p.ReadInt32();
            _outerMessage.Boardcast((CmdServer)p.Cmd, user,winner,award);
        }

        private void receiveMatchBaseInfo(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            // The body starts with room ID, stage, champion award and an Int16 game time. The same
            // three blocks that getPlayerData reads follow and are parsed inline here. The room
            // data and the player record are broadcast as two separate arguments.
            MatchAroundBaseData matchData = new MatchAroundBaseData();
            matchData.roomID = p.ReadInt32();
            matchData.stage = p.ReadSByte();
            matchData.championAward = p.ReadInt32();
            matchData.gameTime = p.ReadInt16();
            var userData = new PlayerData();
            int userInfoLen = p.ReadInt32();
            PacketParser userInfoParser = new PacketParser();
            userInfoParser.ParseOnlyBody(p.ReadBinary(userInfoLen));
            userData.Mid = userInfoParser.ReadInt32();
            userData.Sitemid = userInfoParser.ReadString();
            userData.Name = userInfoParser.ReadString();
            userData.Icon = userInfoParser.ReadString();
            userData.Homepage = userInfoParser.ReadString();
            userData.Sex = userInfoParser.ReadSByte();
            userData.Vip = userInfoParser.ReadSByte();

            int userGradeInfoLen = p.ReadInt32();
            DebugUtils.Log("userGradeInfoLen ="+userGradeInfoLen);
            PacketParser userGradeInfoParser = new PacketParser();
            userGradeInfoParser.ParseOnlyBody(p.ReadBinary(userGradeInfoLen));
            userData.Level = userGradeInfoParser.ReadSByte();
            userData.Exp = userGradeInfoParser.ReadInt32();
            userData.Point = userGradeInfoParser.ReadInt32();
            userData.Money = userGradeInfoParser.ReadInt64();
            userData.Ticket = userGradeInfoParser.ReadInt32();
            userData.Skin = userGradeInfoParser.ReadInt16();
            userData.Avator = userGradeInfoParser.ReadInt16();
            userData.Rate = userGradeInfoParser.ReadInt32();
            userData.WinTimes = userGradeInfoParser.ReadInt32();
            userData.LoseTimes = userGradeInfoParser.ReadInt32();
            if (!userGradeInfoParser.isReadLenEnd(4))
            {
                userData.Clearup = userGradeInfoParser.ReadInt32();
                userData.BankruptTimes = userGradeInfoParser.ReadInt32();
                userData.MakeBanrupt = userGradeInfoParser.ReadInt32();
                DebugUtils.Log("userInfoData.MakeBanrupt=" + userData.MakeBanrupt);
                if (!userGradeInfoParser.isReadLenEnd(4))
                {
                    userData.CurTaskMedal = userGradeInfoParser.ReadInt32();
                }
                DebugUtils.Log("userInfoData.CurTaskMedal="+userData.CurTaskMedal);
            }

            int userEquipInfoLen = p.ReadInt32();
            DebugUtils.Log("userInfoData.userEquipInfoLen=" + userEquipInfoLen);
            PacketParser userEquipInfoParser = new PacketParser();
            userEquipInfoParser.ParseOnlyBody(p.ReadBinary(userEquipInfoLen));
            if (userData.dressData == null) {
                userData.dressData = new DressData();
            }
            userData.dressData.Cue = userEquipInfoParser.ReadInt32();
            DebugUtils.Log("userInfoData.dressData.Cue=" + userData.dressData.Cue);
            userData.dressData.Ornament = userEquipInfoParser.ReadInt32();
            userData.dressData.TableBg = userEquipInfoParser.ReadInt32();
            userData.dressData.TableFigure = userEquipInfoParser.ReadInt32();
            userData.dressData.TableEdge = userEquipInfoParser.ReadInt32();
            int cueNum = userEquipInfoParser.ReadSByte();
            if (cueNum > 0)
            {
                int[] omwnCueList = new int[cueNum];
                for (int i = 0; i < cueNum; i++)
                {
                    omwnCueList[i] = userEquipInfoParser.ReadInt32();
                }
                userData.dressData.CueList = omwnCueList;
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd,matchData,userData);
        }

        private void receiveMatchChangeTurn(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            MatchChangTurnData matchData = new MatchChangTurnData();
            // Fixed layout of 12 bytes: SByte turn, Int16 foul type, three SBytes, Int16 remaining
            // time, then Int32 cue uses.
            matchData.turn = p.ReadSByte();
            matchData.foulType = p.ReadInt16();
            matchData.hitTotalCue = p.ReadSByte();
            matchData.currentLinkage = p.ReadSByte();
            matchData.hitTime = p.ReadSByte();
            matchData.currentLeftTotalTime = p.ReadInt16();
            matchData.cueLeftUse = p.ReadInt32();
            _outerMessage.Boardcast((CmdServer)p.Cmd,matchData);
        }

        private void receiveMatchEndGameOver(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            // Exactly two user records follow the stage, winner and award. Here ranking comes last
            // in each record, while receiveMatchGameResult reads it right after the winner. Each
            // record is 4 + 8 + 8 + 4 + 4 + 1 = 29 bytes.
            MatchEndGameOverData matchData = new MatchEndGameOverData();
            matchData.stage = p.ReadSByte();
            matchData.winnerMid = p.ReadInt32();
            matchData.championAward = p.ReadInt32();
            var list = new List<MatchOverUserData>();
            for (int i = 0; i < 2; i++)
            {
                MatchOverUserData userData = new MatchOverUserData();
                userData.mid = p.ReadInt32();
                userData.winChips = p.ReadInt64();
                userData.totalChips = p.ReadInt64();
                DebugUtils.Log("userData.totalChips=" + userData.totalChips+" userData.winChips="+userData.winChips);
                userData.addExp = p.ReadInt32();
                userData.addPoint = p.ReadInt32();
                userData.ranking = p.ReadSByte();
                list.Add(userData);
            }
            matchData.overUserList=  list;
            matchData.type = p.ReadSByte();
            matchData.roomCloseTime = p.ReadSByte();
            matchData.extras = p.ReadString();
            DebugUtils.Log("data.stage="+matchData.stage+" data.championAward="+matchData.championAward);
            _outerMessage.Boardcast((CmdServer)p.Cmd, matchData);
        }

        private void receiveMatchRoomRecc(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            var eData = new MatchRoomRecData();
            // Two flags choose the layout. Reconnect success carries the full turn state followed
            // by the rival's three blocks, and reconnect failure carries an error code. A
            // non-reconnect failure carries an error code and an Int64. Any other pair, such as
            // reconnection 0 with success 1, reads nothing more and broadcasts only the two flags.
            int reconnection = p.ReadSByte();
            int success = p.ReadSByte();
            eData.reconnection = reconnection;
            eData.succ = success;
            DebugUtils.Log("rec="+reconnection+" succ="+success);
            if ((reconnection == 1) && (success == 1))
            {
                eData.roomID = p.ReadInt32();
                eData.roomLevel = p.ReadSByte();
                eData.stage = p.ReadSByte();
                eData.championAward = p.ReadInt32();
                eData.curTotalCue = p.ReadSByte();
                eData.curLinkage = p.ReadSByte();
                eData.selfTarget = p.ReadSByte();
                eData.turn = p.ReadSByte();
                eData.totalLeftHitTime = p.ReadInt16();
                eData.loseHitTime = p.ReadSByte();
                eData.lineOfSightType = p.ReadSByte();
                eData.hitTime = p.ReadSByte();
                eData.freeBall = p.ReadSByte();
                eData.rivalCurLinkage = p.ReadSByte();
                eData.rivalTotalLeftHitTime = p.ReadInt16();
                DebugUtils.Log("data.roomID="+eData.roomID+" data.stage="+eData.stage+" data.championAward="+eData.championAward);
                // The rival record follows the turn fields. Its three length-prefixed blocks, with
                // the optional grade fields, are read inline exactly as getPlayerData reads them,
                // and the result is stored in rivalPlayerData.
                var userData = new PlayerData();
                int userInfoLen = p.ReadInt32();
                PacketParser userInfoParser = new PacketParser();
                userInfoParser.ParseOnlyBody(p.ReadBinary(userInfoLen));
                userData.Mid = userInfoParser.ReadInt32();
                userData.Sitemid = userInfoParser.ReadString();
                userData.Name = userInfoParser.ReadString();
                userData.Icon = userInfoParser.ReadString();
                userData.Homepage = userInfoParser.ReadString();
                userData.Sex = userInfoParser.ReadSByte();
                userData.Vip = userInfoParser.ReadSByte();

                int userGradeInfoLen = p.ReadInt32();
                PacketParser userGradeInfoParser = new PacketParser();
                userGradeInfoParser.ParseOnlyBody(p.ReadBinary(userGradeInfoLen));
                userData.Level = userGradeInfoParser.ReadSByte();
                userData.Exp = userGradeInfoParser.ReadInt32();
                userData.Point = userGradeInfoParser.ReadInt32();
                userData.Money = userGradeInfoParser.ReadInt64();
                userData.Ticket = userGradeInfoParser.ReadInt32();
                userData.Skin = userGradeInfoParser.ReadInt16();
                userData.Avator = userGradeInfoParser.ReadInt16();
                userData.Rate = userGradeInfoParser.ReadInt32();
                userData.WinTimes = userGradeInfoParser.ReadInt32();
                userData.LoseTimes = userGradeInfoParser.ReadInt32();
                if (!userGradeInfoParser.isReadLenEnd(4))
                {
                    userData.Clearup = userGradeInfoParser.ReadInt32();
                    userData.BankruptTimes = userGradeInfoParser.ReadInt32();
                    userData.MakeBanrupt = userGradeInfoParser.ReadInt32();
                    if (!userGradeInfoParser.isReadLenEnd(4))
                    {
                        userData.CurTaskMedal = userGradeInfoParser.ReadInt32();
                    }
                }

                int userEquipInfoLen = p.ReadInt32();
                PacketParser userEquipInfoParser = new PacketParser();
                userEquipInfoParser.ParseOnlyBody(p.ReadBinary(userEquipInfoLen));
                if (userData.dressData == null) {
                    userData.dressData = new DressData();
                }
                userData.dressData.Cue = userEquipInfoParser.ReadInt32();
                userData.dressData.Ornament = userEquipInfoParser.ReadInt32();
                userData.dressData.TableBg = userEquipInfoParser.ReadInt32();
                userData.dressData.TableFigure = userEquipInfoParser.ReadInt32();
                userData.dressData.TableEdge = userEquipInfoParser.ReadInt32();
                int cueNum = userEquipInfoParser.ReadSByte();
                if (cueNum > 0)
                {
                    int[] omwnCueList = new int[cueNum];
                    for (int i = 0; i < cueNum; i++)
                    {
                        omwnCueList[i] = userEquipInfoParser.ReadInt32();
                    }
                    userData.dressData.CueList = omwnCueList;
                }
                eData.rivalPlayerData = userData;
            }
            else if ((reconnection == 1) && (success == 0))
            {
                eData.errorCode = p.ReadInt32();
            }
            else if ((reconnection == 0) && (success == 0))
            {
                eData.errorCode = p.ReadInt32();
                eData.someParm = p.ReadInt64();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, eData);
        }

        #endregion

        private void receiveRivalGiveUp(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer,PacketParser>)(e);
            var p = data.Data;
            // No body; only the key is forwarded.
            _outerMessage.Boardcast((CmdServer)p.Cmd);
        }

        /// <summary>
        /// 点击换杆回调
        /// </summary>
        /// <param name="e"></param>
        private void receiveBackChangeCue(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            var cmdData = new ChangeCueData();
            // Status 1 is followed by three Int32 values: oid, pnid and leftUse. Any other status
            // is followed only by an error code.
            cmdData.succ = p.ReadSByte();
            if (cmdData.succ == 1)
            {
                cmdData.oid = p.ReadInt32();
                cmdData.pnid = p.ReadInt32();
                cmdData.leftUse = p.ReadInt32();
            }
            else
            {
                cmdData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        /// <summary>
        /// 对方换杆协议
        /// </summary>
        /// <param name="e"></param>
        private void receiveBackRivalChangeCue(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            var p = data.Data;
            CueGoodsOwned cueGoods = new CueGoodsOwned();
            // The two leading signed bytes and the trailing leftUse byte are read only to move
            // past them. The payload is a CueGoodsOwned built from ortid, with oid assigned after
            // createCueGoods returns.
            p.ReadSByte();
            p.ReadSByte();
            int oid = p.ReadInt32();
            int ortid = p.ReadInt32();
            int leftUse = p.ReadSByte();
            cueGoods.createCueGoods(ortid);
            cueGoods.oid = oid;
            _outerMessage.Boardcast((CmdServer)p.Cmd, cueGoods);
        }

        /// <summary>
        /// 球杆修复回调
        /// </summary>
        /// <param name="e"></param>
        private void receiveBackRepairCue(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer, PacketParser>)(e);
            PacketParser p = data.Data;
            var cmdData = new RepairCueData();
            // On status 1, four Int32 values and an Int64 money total follow, 24 bytes in all. Any
            // other status is followed only by an error code.
            cmdData.succ = p.ReadSByte();
            if (cmdData.succ == 1)
            {
                cmdData.oid = p.ReadInt32();
                cmdData.dueTime = p.ReadInt32();
                cmdData.leftUseTimes = p.ReadInt32();
                cmdData.repairCost = p.ReadInt32();
                cmdData.afterRepairTotalMoney = p.ReadInt64();
            }
            else
            {
                cmdData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        //////////////////////////////////////////////////////////
        // 好友在线状态
        //////////////////////////////////////////////////////////
        private void receiveBackPlayerStatus(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer,PacketParser>)e;
            PacketParser p = data.Data;

            // Each entry is an Int32 mid and two SBytes (6 bytes); the second byte is read only to
            // stay aligned and is dropped. Entries are stored through the indexer, so a repeated
            // mid keeps its last value instead of throwing. A count of zero or less gives an empty
            // dictionary.
            int count = p.ReadSByte();
            Dictionary<int, int> onlineDict = new Dictionary<int, int>();
            for (int i = 0; i < count; ++i)
            {
                int mid = p.ReadInt32();
                int whereKind = p.ReadSByte();
                int whereSpec = p.ReadSByte();

                onlineDict[mid] = whereKind;
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, onlineDict);
        }

        //////////////////////////////////////////////////////////
        // 挑战
        //////////////////////////////////////////////////////////
        private void receiveBackChallengeCheck(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer,PacketParser>)e;
            PacketParser p = data.Data;

            var cmdData = new HallChallengeCheckData();

            // The rival's mid and name always come first, then a status byte compared with 1 to
            // set succ. On success the rival's money follows. Otherwise a status byte follows and,
            // only when isReadLenEnd(4) is false, an error code; if the body ends early, errorCode
            // keeps its default.
            cmdData.rivalMid = p.ReadInt32();
            cmdData.rivalName = p.ReadString();

            cmdData.succ = p.ReadSByte() == 1;
            if (cmdData.succ)
            {
                cmdData.rivalMoney = p.ReadInt64();
            }
            else
            {
                cmdData.status = p.ReadSByte();
                if(!p.isReadLenEnd(4))
                    cmdData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        private void receiveRivalChallenge(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer,PacketParser>)e;
            PacketParser p = data.Data;

            var cmdData = new HallChallengeResultData();
            // An incoming challenge lists sender and receiver identities in order, then a place ID
            // with 30 added, as in receiveHallJoinPri. No success flag is read, so succ keeps its
            // default.
            cmdData.senderMid = p.ReadInt32();
            cmdData.senderName = p.ReadString();
            cmdData.receiveMid = p.ReadInt32();
            cmdData.receiveName = p.ReadString();
            cmdData.placeId = p.ReadInt32() + 30;
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }

        private void receiveBackChallengeResult(IEventData<CmdServer> e)
        {
            var data = (EventData<CmdServer,PacketParser>)e;
            PacketParser p = data.Data;

            var cmdData = new HallChallengeResultData();
            // Unlike the incoming challenge, no sender name is read. The two mids are followed by
            // the receiver name, the offset place ID and a success byte, and only a failed result
            // carries an error code.
            cmdData.senderMid = p.ReadInt32();
            cmdData.receiveMid = p.ReadInt32();
            cmdData.receiveName = p.ReadString();
            cmdData.placeId = p.ReadInt32() + 30;
            cmdData.succ = p.ReadSByte() == 1;
            if (!cmdData.succ)
            {
                cmdData.errorCode = p.ReadInt32();
            }
            _outerMessage.Boardcast((CmdServer)p.Cmd, cmdData);
        }
    }
}
