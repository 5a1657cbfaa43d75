// Stand-in of the game's server (not part of the game).
using System.Collections.Generic;
using System.Linq;
using com.storm.message;
using com.storm.message.friend;
using com.storm.message.mail;

namespace GameServer
{
    public partial class HomeServer
    {
        private readonly Dictionary<string, UnionDetailMsgInfo> __unions = new Dictionary<string, UnionDetailMsgInfo>();

        private void RegisterUnion()
        {
            On<CreateUnionRequest>(OnCreateUnion);
            On<UnionDetailRequest>(OnUnionDetail);
            On<UnionPublishMailRequest>(OnUnionPublishMail);
        }

        /// <summary>
        /// A player with no union creates one and leads it; a leader's request changes the union (not its name).
        /// </summary>
        private void OnCreateUnion(Session session, CreateUnionRequest request)
        {
            PlayerData player = session.player;
            if (string.IsNullOrEmpty(player.unionId))
            {
                player.unionId = "U" + (__unions.Count + 1);
                player.untionTitle = 3;
                __unions[player.unionId] = new UnionDetailMsgInfo { name = request.name };
                Log(player.roleName + " creates union " + player.unionId + " " + request.name);
            }
            if (player.untionTitle == 3)
            {
                UnionDetailMsgInfo union = __unions[player.unionId];
                union.desc = request.desc;
                union.headId = request.headId;
                union.addType = request.addType;
                union.limitCup = request.limitCup;
            }
            session.Send(31026, new CreateUnionResponse { state = ErrorCode.OK, unionId = player.unionId });
        }

        private void OnUnionDetail(Session session, UnionDetailRequest request)
        {
            __unions.TryGetValue(request.unionId ?? "", out UnionDetailMsgInfo union);
            session.Send((int)G2C_PROTO.UNION_DETAIL_RESPONSE, new UnionDetailResponse { state = ErrorCode.OK, unionInfo = union });
        }

        /// <summary>
        /// Puts a letter from the sender into the mailbox of every member of the sender's union.
        /// </summary>
        private void OnUnionPublishMail(Session session, UnionPublishMailRequest request)
        {
            string unionId = session.player.unionId;
            if (!string.IsNullOrEmpty(unionId))
            {
                foreach (PlayerData member in __players.Values.Where(p => p.unionId == unionId))
                    AddMail(member, MailMsgType.Comm, session.player.roleName, request.content);
            }
            session.Send(31045, new UnionPublishMailResponse { state = string.IsNullOrEmpty(unionId) ? ErrorCode.UNION_NOT_JOINED : ErrorCode.OK });
        }
    }
}
