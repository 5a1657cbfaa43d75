/*
 * Checks that messages survive ProtoMsgHeader's write and read unchanged, including nested
 * messages, empty bodies and a bare command enum.
 */
using System.Collections.Generic;
using System.IO;
using com.storm.message;
using com.storm.message.activity;
using com.storm.message.pvp;
using Message;
using Newtonsoft.Json;
using ProtoBuf;
using Xunit;

namespace Game.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// WriteMsg returns a buffer and the used length. The body starts after a 4-byte header,
        /// the id is read back from offset 0, and only the first length bytes are decoded.
        /// </summary>
        static T RoundTrip<T>(int msgId, object msg, out byte[] body) where T : new()
        {
            byte[] bytes = ProtoMsgHeader.WriteMsg(msgId, msg, out ushort length);
            body = bytes[4..length];
            Assert.Equal(msgId, ProtoMsgHeader.GetMsgId(bytes, 0));
            return ProtoMsgHeader.GetMsg<T>(new MemoryStream(bytes[..length]), length);
        }

        static MemberMsgInfo Member(string id, bool robot) => new MemberMsgInfo
        {
            playerId = id, name = "n" + id, head = "3", level = 7, uid = 2, robot = robot,
            heroInfo = new MemberHeroMsgInfo { heroId = "1001", skin = "5", cup = 40, talentList = { "1", "2" } },
            skillInfos = { new MemberSkillMsgInfo { groupId = "11", level = 2 }, new MemberSkillMsgInfo { groupId = "12", level = -1 } },
        };

        [Fact]
        public void MessagesComeBackEqual()
        {
            var war = new NotifyWarInfoResponse { ip = "127.0.0.1", port = 9528, groupInfos1 = new BattleGroupMessage(), groupInfos2 = new BattleGroupMessage() };
            war.groupInfos1.memberInfos.Add(Member("p1", false));
            war.groupInfos2.memberInfos.AddRange(new[] { Member("p2", true), Member("p3", false) });
            var back = RoundTrip<NotifyWarInfoResponse>(40001, war, out _);
            // Comparing JSON forms checks every nested group, member, hero and skill field by
            // field.
            Assert.Equal(JsonConvert.SerializeObject(war), JsonConvert.SerializeObject(back));

            var limit = new LimitActivityDataRequest { cmd = ProtobufMessageCommand.CMD_LUCKY_DRAW_REQ };
            Assert.Equal(limit.cmd, RoundTrip<LimitActivityDataRequest>((int)limit.cmd, limit, out _).cmd);
            // A request with no fields set encodes to zero body bytes.
            RoundTrip<LimitActivityDataRequest>(34001, new LimitActivityDataRequest(), out byte[] empty);
            Assert.Empty(empty);
        }

        [Fact]
        public void CommandEnumGoesThroughThePrecompiledWriter()
        {
            // The enum itself is written as the message, and its body must match these exact
            // bytes.
            Assert.Equal(ProtobufMessageCommand.CMD_GAMBLE_COIN_EXCHANGE_REQ, RoundTrip<ProtobufMessageCommand>(1, ProtobufMessageCommand.CMD_GAMBLE_COIN_EXCHANGE_REQ, out byte[] body));
            Assert.Equal(new byte[] { 0x08, 0x9B, 0xF6, 0x12 }, body);
            // A command value with no named enum member makes WriteMsg throw ProtoException.
            Assert.Throws<ProtoException>(() => ProtoMsgHeader.WriteMsg(1, new com.storm.message.chat.ChatRequest { cmd = (ProtobufMessageCommand)31043 }, out _));
        }
    }
}
