// Stand-in of the game's server (not part of the game).
using System;
using System.Collections.Generic;
using System.Linq;
using com.storm.message;
using com.storm.message.mail;
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        private readonly Dictionary<string, List<MailMsgInfo>> __mailboxes = new Dictionary<string, List<MailMsgInfo>>();
        private int __mailSeq;

        private void RegisterMail()
        {
            On<MailListRequest>(OnMailList);
            On<ReadMailRequest>(OnReadMail);
            On<ExtractMailRequest>(OnExtractMail);
            On<RemoveMailRequest>(OnRemoveMail);
        }

        /// <summary>
        /// The player's mailbox, seeded on first use with a letter and two mails with attachments.
        /// </summary>
        private List<MailMsgInfo> Mailbox(PlayerData player)
        {
            if (!__mailboxes.TryGetValue(player.playerId, out List<MailMsgInfo> mails))
            {
                __mailboxes[player.playerId] = mails = new List<MailMsgInfo>();
                AddMail(player, MailMsgType.Comm, "System", "Welcome to the garden!");
                AddMail(player, MailMsgType.Reward, "System", "A gift for your first days.", "currency#gold#500", "currency#diamond#20");
                AddMail(player, MailMsgType.Reward, "System", "Sorry for the maintenance.", "currency#gold#200", "item#1#2");
            }
            return mails;
        }

        private void AddMail(PlayerData player, MailMsgType type, string senderName, string content, params string[] attachs)
        {
            Mailbox(player).Add(new MailMsgInfo
            {
                id = (++__mailSeq).ToString(), type = type, senderName = senderName, content = content, attachs = attachs.ToList(),
                deadline = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeMilliseconds(),
            });
        }

        private void OnMailList(Session session, MailListRequest request)
        {
            session.Send((int)MessageType.SC_MAIL_LIST, new MailListResponse { mailInfos = Mailbox(session.player) });
        }

        private void OnReadMail(Session session, ReadMailRequest request)
        {
            foreach (MailMsgInfo mail in Mailbox(session.player).Where(m => m.id == request.mailId)) mail.isRead = true;
            session.Send((int)MessageType.SC_READ_MAIL, new ReadMailResponse { state = ErrorCode.OK });
        }

        /// <summary>
        /// Claims the asked mails (or, with no ids, every mail of the asked types): attachments go to the player, the
        /// mails are marked claimed and read; then pushes the new balance with the rewards gained.
        /// </summary>
        private void OnExtractMail(Session session, ExtractMailRequest request)
        {
            PlayerData player = session.player;
            List<MailMsgInfo> mails = Mailbox(player).Where(m => !m.isExtract && m.attachs.Count > 0
                && (request.mailIds.Count > 0 ? request.mailIds.Contains(m.id) : request.types.Contains(m.type))).ToList();
            var balance = new ChangeBalanceResponse();
            foreach (MailMsgInfo mail in mails)
            {
                mail.isExtract = mail.isRead = true;
                foreach (string attach in mail.attachs)
                {
                    AddReward(player, attach);
                    balance.rewards.Add(attach);
                }
            }
            Log(player.roleName + " claims mails " + string.Join(",", mails.Select(m => m.id)) + ": gold " + player.gold);
            session.Send((int)MessageType.SC_EXTRACT_MAIL, new ExtractMailResponse { state = ErrorCode.OK, mailIds = mails.Select(m => m.id).ToList() });
            balance.gold = player.gold;
            balance.diamond = player.diamond;
            session.Send((int)G2C_PROTO.CHANGE_BALANCE_RESPONSE, balance);
        }

        /// <summary>
        /// Removes the asked mails, except those still holding unclaimed attachments.
        /// </summary>
        private void OnRemoveMail(Session session, RemoveMailRequest request)
        {
            List<MailMsgInfo> mails = Mailbox(session.player);
            List<string> removed = mails.Where(m => request.mailIds.Contains(m.id) && (m.isExtract || m.attachs.Count == 0)).Select(m => m.id).ToList();
            mails.RemoveAll(m => removed.Contains(m.id));
            session.Send((int)MessageType.SC_REMOVE_MAIL, new RemoveMailResponse { mailIds = removed });
        }
    }
}
