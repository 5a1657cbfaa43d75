/*
 * Tests union creation, union mail and head-icon selection against a HomeServer loaded from a
 * temporary players file. That file holds one account, "bee", which owns heads "1" and "2". Each
 * test logs in with MailTests.Home, clicks through the UI by hierarchy path and waits on
 * message-box text or on player state; the finally blocks reset the engine and stop the server.
 */
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UnionTests
    {
        const string WINDOW = "GameRoot/UIRoot/Layer2/CreateTeamUIWindow(Clone)/";
        const string TEAM = "GameRoot/UIRoot/Layer1/FriendUIPanel(Clone)/TeamUIWidget(Clone)/";

        static HomeServer Server()
        {
            string file = Path.GetTempFileName();
            // The player starts with head "1" and owns only heads "1" and "2", which the head test
            // depends on.
            File.WriteAllText(file, "[{ \"account\": \"bee\", \"playerId\": \"20001\", \"roleName\": \"Bee\", \"level\": 1, \"head\": \"1\", \"headList\": [\"1\", \"2\"] }]");
            return new HomeServer(file);
        }

        [Fact]
        public void CreateUnionRefusesEmptyNameThenShowsTheUnionAndItsMailReachesTheMailbox()
        {
            HomeServer server = Server();
            try
            {
                GameRoot root = MailTests.Home(server, "bee");
                EngineHost.Click("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_Friend");
                MailTests.Run(0.1f);
                EngineHost.Click("GameRoot/UIRoot/Layer1/FriendUIPanel(Clone)/Team");
                MailTests.Run(0.1f);
                EngineHost.Click(TEAM + "obj_NoTeam/Btn_Create");
                MailTests.Run(0.1f);
                // Pressing create with no name typed leaves the window open and sets no unionId.
                EngineHost.Click(WINDOW + "obj_Creat/Btn_Creat");
                MailTests.Run(0.5f);
                Assert.NotNull(EngineHost.Find(WINDOW.TrimEnd('/')));
                Assert.Null(root.gamePlayer.unionId);

                EngineHost.Type(WINDOW + "inp_Name", "Bees");
                // After the name is typed and Btn_RightCup is clicked, create succeeds: the team
                // panel shows "Bees", the window closes, the player's union title becomes 3 and
                // the no-union view is hidden.
                EngineHost.Click(WINDOW + "Btn_RightCup");
                EngineHost.Click(WINDOW + "obj_Creat/Btn_Creat");
                Assert.Equal("Bees", MailTests.Until(TEAM + "txt_Name", "Bees"));
                Assert.Null(EngineHost.Find(WINDOW.TrimEnd('/')));
                Assert.Equal(3, root.gamePlayer.untionTitle);
                Assert.False(EngineHost.Find(TEAM + "obj_NoTeam").activeSelf);

                EngineHost.Click(TEAM + "obj_Team/Btn_Mail");
                MailTests.Run(0.1f);
                EngineHost.Type("GameRoot/UIRoot/Layer2/TeamMailUIWindow(Clone)/inp_Desc", "Meet at noon");
                EngineHost.Click("GameRoot/UIRoot/Layer2/TeamMailUIWindow(Clone)/Btn_Send");
                // The sender waits until the "Union mail sent" message appears before leaving the
                // friend panel.
                Assert.Equal("Union mail sent", MailTests.Until("GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg", "Union mail sent"));
                EngineHost.Click("GameRoot/UIRoot/Layer1/FriendUIPanel(Clone)/Back");
                MailTests.OpenMail();
                Transform mails = null;
                // The wait lasts until the mail list holds four entries; the union mail is the
                // fourth (child 3), with the typed text and the sender name "Bee".
                MailTests.Run(3, () => (mails = EngineHost.Find("GameRoot/UIRoot/Layer3/MailUIPanel(Clone)/tran_LeftParent").transform).childCount == 4);
                Assert.Equal("Meet at noon", mails.GetChild(3).GetComponent<MailUIItem>().mailInfo.content);
                Assert.Equal("Bee", mails.GetChild(3).GetComponent<MailUIItem>().txt_Name.text);
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void PickingAnOwnedHeadChangesThePlayersHeadAndAnUnownedOneIsRefused()
        {
            HomeServer server = Server();
            try
            {
                GameRoot root = MailTests.Home(server, "bee");
                EngineHost.Click("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_HeadIcon");
                MailTests.Run(0.5f);
                Transform items = EngineHost.Find("GameRoot/UIRoot/Layer1/HeadIconPanel(Clone)/obj_Parent").transform;
                // Clicking the item at child index 2 gives the not-owned message, and the head
                // stays unchanged.
                items.GetChild(2).GetComponent<HeadIconUIItem>().OnClick();
                Assert.Equal("You do not own this head", MailTests.Until("GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg", "You do not own this head"));
                items.GetChild(1).GetComponent<HeadIconUIItem>().OnClick();
                // The item at child index 1 sets the head to "2"; the panel then closes and the
                // main panel's head sprite becomes Art/RoleIcon/2.
                MailTests.Run(3, () => root.gamePlayer.HeadImg == "2");
                Assert.Null(EngineHost.Find("GameRoot/UIRoot/Layer1/HeadIconPanel(Clone)"));
                Assert.Equal("Art/RoleIcon/2", EngineHost.Find("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerTopUI/Img_Head").GetComponent<UnityEngine.UI.Image>().sprite.name);
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }
    }
}
