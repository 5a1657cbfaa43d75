/*
 * Asks for the states of several players: cmd defaults to 31021 and playerIds lists them, starting
 * as an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UpdatePlayerStateRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31021;
        [ProtoMember(2)] public List<string> playerIds = new List<string>();
    }
}
