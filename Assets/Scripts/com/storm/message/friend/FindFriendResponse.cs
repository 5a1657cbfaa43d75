/*
 * Search reply: an ErrorCode state plus AddFriendMsgInfo entries, in a list created empty, so no
 * result reads as zero entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class FindFriendResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public List<AddFriendMsgInfo> friendInfos = new List<AddFriendMsgInfo>();
    }
}
