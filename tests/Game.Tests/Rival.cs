/*
 * A second client for the in-process server: the constructor logs in as a guest over HTTP, opens
 * its own TCP link, starts a background reader and sends a first packet, failing unless the
 * reply's first signed byte is 1. The reader thread splits the stream into frames and queues their
 * parsers in _got. Wait, Has and Last run on the test thread and share that queue under its lock,
 * while _last keeps, per command, the packet Wait took most recently.
 */
extern alias server;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Xunit;
using Out = server::Server.Out;
using Parser = server::Elvevex.Net.PacketParser;

/// <summary>A second client: HTTP guest login, then the hall and room protocol on its own socket.</summary>
class Rival
{
    public readonly int Mid;
    public readonly string Key, Name;
    readonly NetworkStream _stream;
    /// <summary>
    /// Packets received and not yet taken, in arrival order; the reader thread adds to it, so every
    /// access locks it.
    /// </summary>
    readonly List<Parser> _got = new List<Parser>();
    readonly Dictionary<int, Parser> _last = new Dictionary<int, Parser>();

    public Rival(Session s, string puid)
    {
        string api = "{\"chn\":1,\"version\":1,\"mid\":0,\"mtkey\":\"\",\"param\":{\"puid\":\"" + puid + "\",\"ltype\":\"guest\"}}";
        FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "api", api } });
        // Blocks on the HTTP call; the mid, key and name come from the reply's "success" object.
        string text = new HttpClient().PostAsync(s.Host.BaseUrl + "?m=member&p=login", form).Result.Content.ReadAsStringAsync().Result;
        JsonElement success = JsonDocument.Parse(text).RootElement.GetProperty("success");
        Mid = success.GetProperty("mid").GetInt32();
        Key = success.GetProperty("mtkey").GetString();
        Name = success.GetProperty("name").GetString();
        _stream = new TcpClient("127.0.0.1", s.Host.TcpPort).GetStream();
        new Thread(Read) { IsBackground = true }.Start();
        Send(new Out(4098).I32(Mid).B(1).I32(1).I32(1).I32(1).I32(1).I32(1).I64(5000).I32(0).I32(0).B(0));
        Assert.Equal(1, Wait(4109).ReadSByte());
    }

    /// <summary>Asks for a table at the place (4103) and logs in to it (257).</summary>
    public void Seat(int place)
    {
        Send(new Out(4103).B(place).I32(1).I64(5000).I32(0).I32(0).B(1).B(0).B(0).B(0));
        Parser allot = Wait(4107);
        Assert.Equal(1, allot.ReadSByte());
        // ReadInt32 continues after the status byte read above, so the allot reply's next int
        // becomes the login packet's second field.
        Send(Profile(new Out(257).I32(Mid).I32(allot.ReadInt32()).B(1).I32(1).I32(0).I32(1).I32(1).I32(-1).I32(0).Str(Key).Str("rival")));
    }

    /// <summary>The three profile blocks (INFO, VALUE, EQUIP) after o.</summary>
    public Out Profile(Out o)
    {
        o.Block(new Out(0).I32(Mid).Str("s").Str(Name).Str(string.Empty).Str(string.Empty).B(1).B(0));
        o.Block(new Out(0).B(1).I32(0).I32(0).I64(5000).I32(0).I16(0).I16(0).I32(0).I32(0).I32(0).I32(0).I32(0).I32(0).I32(0));
        o.Block(new Out(0).I32(10000).I32(0).I32(0).I32(0).I32(0).I16(0).B(0));
        return o;
    }

    public void Send(Out o)
    {
        byte[] bytes = o.Build();
        _stream.Write(bytes, 0, bytes.Length);
    }

    public bool Has(int cmd)
    {
        // Only peeks, so a later Wait still gets the packet.
        lock (_got) return _got.Any(p => p.Cmd == cmd);
    }

    /// <summary>The last packet of this command taken by Wait (or waited for now).</summary>
    public Parser Last(int cmd)
    {
        while (Has(cmd)) Wait(cmd);
        // _last is filled only by Wait, so this throws KeyNotFoundException if no packet of this
        // command was ever taken.
        return _last[cmd];
    }

    public Parser Wait(int cmd)
    {
        // Polls every 10 ms for up to 10 seconds and removes the earliest queued packet of the
        // command, leaving the others queued.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (DateTime.Now < end)
        {
            lock (_got)
            {
                int i = _got.FindIndex(p => p.Cmd == cmd);
                if (i >= 0)
                {
                    Parser p = _got[i];
                    _got.RemoveAt(i);
                    return _last[cmd] = p;
                }
            }
            Thread.Sleep(10);
        }
        throw new TimeoutException("no " + cmd);
    }

    void Read()
    {
        // A failed read, including the peer closing, ends the thread quietly; later Waits then
        // time out.
        try
        {
            byte[] head = new byte[2];
            while (true)
            {
                Fill(head, 0, 2);
                // The 16-bit big-endian header counts the bytes after it: 0x00 0x0A gives a
                // 12-byte frame, and the parser gets the whole frame, header included.
                byte[] frame = new byte[((head[0] << 8) | head[1]) + 2];
                frame[0] = head[0];
                frame[1] = head[1];
                Fill(frame, 2, frame.Length - 2);
                Parser p = new Parser();
                p.Parse(frame);
                lock (_got) _got.Add(p);
            }
        }
        catch (Exception)
        {
        }
    }

    void Fill(byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            // A read may return fewer bytes than asked, so this loops; zero means the peer closed.
            int n = _stream.Read(buffer, offset, count);
            if (n <= 0) throw new IOException();
            offset += n;
            count -= n;
        }
    }
}
