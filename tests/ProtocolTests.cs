/*
 * Checks the message protocol. Message ids are CRC-32 values of the registered names, and a name
 * registered again gives id zero and keeps its first type. A message with a repeated field also
 * survives a protobuf write and read, and its unset fields read back as zero.
 */
using System.IO;
using com.msg;
using ProtoBuf;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void MessageIdIsCrc32OfTheRegisteredNameAndASecondRegistrationGivesZero()
        {
            // "123456789" is the standard CRC-32 check input, so this pins GetCRC32 to the usual
            // CRC-32.
            Assert.Equal(0xCBF43926u, CrcEncrypt.Crc32.GetCRC32("123456789"));
            Assert.Equal(CrcEncrypt.Crc32.GetCRC32("MsgCombatRank_CS"), MsgCombatRank_CS.__msg_id);
            Assert.Equal(typeof(MsgCombatRank_CS), MessageType.GetMsgType(MsgCombatRank_CS.__msg_id));

            // A second registration of a taken name, even under another type, returns 0.
            Assert.Equal(0u, MessageType.RegisterMsg<CombatPlayerRank>("MsgCombatRank_CS"));
            Assert.Equal(typeof(MsgCombatRank_CS), MessageType.GetMsgType(MsgCombatRank_CS.__msg_id));
            Assert.Null(MessageType.GetMsgType(CrcEncrypt.Crc32.GetCRC32("NoSuchMessage")));
        }

        [Fact]
        public void MessageSurvivesAProtobufRoundTripWithItsDefaults()
        {
            MsgCombatRank_CS sent = new MsgCombatRank_CS();
            sent.rank_list.Add(new CombatPlayerRank { player_id = 7, rank_num = 2 });
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize<IMessage>(stream, sent);
            // Without rewinding, Deserialize would start at the stream's end and read an empty
            // message.
            stream.Position = 0;

            MsgCombatRank_CS got = Serializer.Deserialize<MsgCombatRank_CS>(stream);
            CombatPlayerRank rank = Assert.Single(got.rank_list);
            Assert.Equal(7, rank.player_id);
            Assert.Equal(2, rank.rank_num);
            // combat_id and combat_time were never set, so they read back as zero.
            Assert.Equal(0, rank.combat_id);
            Assert.Equal(0, rank.combat_time);
        }
    }
}
