/*
 * Reassembles room packets from the raw bytes a socket hands in and passes each complete packet to
 * the SocketCallback method chosen by its command number. IncomingData appends to a 16384-byte
 * buffer and cuts every whole packet off its front using the header's Size field. Each packet goes
 * to ProcessPacket, which parses it with the shared PacketParser before switching on the command.
 * The bytes of an unfinished packet stay buffered until later data completes them.
 */
using System;
using UnityEngine;
using GameNet.NetWork;

namespace GameNet.NetWork
{
	
	public sealed class SocketCMDProcessor : IProcessCMD
	{
		private const int BufferSize = 16384;
		private PacketParser parser;
		private SocketCallback SocketCallbackDelegate;
		private int writeIndex;
		private byte[] buffer;//连包处理

		public SocketCMDProcessor (PacketParser parser, SocketCallback SocketCallbackDelegate)
		{
			this.parser = parser;
			this.SocketCallbackDelegate = SocketCallbackDelegate;
			buffer = new byte[BufferSize];
			writeIndex = 0;
		}

		public void IncomingData (byte[] data, int actualSize)
		{
			// Throws once buffered plus new bytes would reach 16384; nothing is copied in that
			// case.
			if (writeIndex + actualSize >= BufferSize) {
				throw new Exception ("Buffer Overflow!");
			}
			Array.Copy (data, 0, buffer, writeIndex, actualSize);
			writeIndex += actualSize;
			while (writeIndex >= 8) {
				PacketHeader header_tmp = new PacketHeader (buffer);
				
				// A packet's total length is Size + 2 because Size leaves out its own 2 bytes:
				// Size 11 needs 13 buffered bytes.
				if (header_tmp.Size + 2 <= writeIndex) {
					int len = header_tmp.Size + 2;
					Byte[] tmp = new Byte[len];
					Array.Copy (buffer, 0, tmp, 0, len);
					// Shifts the leftover bytes to the front so the next packet always starts at
					// index 0.
					Array.Copy (buffer, len, buffer, 0, writeIndex - len);
					writeIndex -= len;
					
					ProcessPacket (tmp);
				} else {
					break;
				}
			}
		}

		public enum PROC_RESULT
		{
			FAILED,
			SUCCESS
		}

		private PROC_RESULT ProcessPacket (byte[] packet)
		{
			// A packet that fails to parse is dropped; IncomingData ignores the FAILED result and
			// carries on.
			if (parser.Parse (packet, packet.Length) != PARSE_RESULT.SUCCESS) {
				return PROC_RESULT.FAILED;
			}

			if (SocketCallbackDelegate == null) {
				return PROC_RESULT.SUCCESS;
			}

			// Handlers run while the parser still holds this packet's header and body; command 257
			// and any command not listed return SUCCESS without calling a handler.
			switch (parser.GetHeader ().CMD) {
			case 257:
				//每秒服务器发来的心跳包
				break;
			case 8218:
				//登陆成功
				SocketCallbackDelegate.loginSucceed ();
				break;
			case 8206://通知开始游戏
				SocketCallbackDelegate.GameWillStart ();
				break;
			case 4099:
				//聊天
				SocketCallbackDelegate.Chat ();
				break;
			case 8195:
				//获取到球的信息
				SocketCallbackDelegate.getBallInfo ();
				break;
			case 8208://服务器通知开球的人
				SocketCallbackDelegate.breakOff ();
				break;
			case 8210://服务器通知谁开球
				SocketCallbackDelegate.takeTurn ();
				break;
			case 8211:
				//通知谁赢了
				SocketCallbackDelegate.gameOver ();
				break;
			case 8214:
				//获取玩家身体的颜色
				SocketCallbackDelegate.ballColor ();
				break;
			case 12290:
				//服务器通知一场游戏准备开始
				SocketCallbackDelegate.readyToHit ();
				break;
			case 8220:
				//对手上线
				SocketCallbackDelegate.oppLogin ();
				break;
			case 8221:
				//对手下线
				SocketCallbackDelegate.oppLogout ();
				break;
			case 8193:
				//本方拖动鼠标时乙方接受的同步信息
				SocketCallbackDelegate.mouseMoveData ();
				break;
			case 8216:
				//同步返回白球位置
				SocketCallbackDelegate.resetWhiteBall ();
				break;
			case 8219:
				//同步台球信息
				SocketCallbackDelegate.putDownWhiteBall ();
				break;
			case 12289:
				//登陆服务器错误
				SocketCallbackDelegate.loginError ();
				break;
			case 11:
				//服务器发来的心跳包
				SocketCallbackDelegate.serverSYN ();
				break;
			case 8215:
				//服务器发来的表情，聊天信息
				SocketCallbackDelegate.serverExpreAndTalk ();
				break;
			case 8228:
				SocketCallbackDelegate.serverPlayAgain ();
				break;
			case 8240:
				SocketCallbackDelegate.oppStarBig ();
				break;
			case 4354:
				//定时赠送活动
				SocketCallbackDelegate.backOnlineAward ();
				break;
			case 8226:
				//对方掉线
				SocketCallbackDelegate.backRivalDropped ();
				break;
			case 8227:
				//对方托管
				SocketCallbackDelegate.backRivalTrusteeship ();
				break;
			case 8222:
				//断线重连成功
				SocketCallbackDelegate.backReconnectSuccess ();
				break;
			case 16388:
				//——收到断线重连返回的信息
				SocketCallbackDelegate.ballReconnect ();
				break;
			case 16396:
				//服务器通知收到的星星数量
				SocketCallbackDelegate.noticeStar ();
				break;
			}
			return PROC_RESULT.SUCCESS;
		}
	}

}
