/*
 * When clicked, sends a quick-extract request for mail, and in Start registers a handler for the
 * extract-mail response on the current HomeSystem.
 */
using UnityEngine;
using UnityEngine.UI;
using com.storm.message.mail;
using Message;
using Logic;
using System.IO;

namespace Home
{
    namespace MailSystem
    {

        class MailCollect : MonoBehaviour
        {
            private HomeSystem system;

            void Start()
            {
                system = GameRoot.instance.currentGameState as HomeSystem;
                system.netMsgMap.RegisterEvent((int)MessageType.SC_EXTRACT_MAIL, onExtractMailResponse);
            }

            public void QuickCollectClick()
            {
				// Only the SYSTEM mail type is included in the request.
				Logic.MailManager.SingleMail.Request_QuickExtract(new MailMsgType[] { MailMsgType.SYSTEM });
            }

            void onExtractMailResponse(MemoryStream memStream, int length)
            {
            }
        }
    }
}
