/*
 * Builds each social screen out of bare GameObjects, with every field its script reads wired by
 * hand. It then drives the screen through clicks and received packets and asserts on the label
 * texts and the active flags the screen leaves behind. The constructor gives every test one
 * machine and a fresh PlayerData in Hero.playerData. It also registers packets and resets the
 * static mail selection. Each test therefore depends only on what it sets up itself.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Robot;
using UnityEngine;
using Xunit;
using static Host;

// Mail, friends, chat and guild: the screens' scripts on the objects they bind, clicks as NGUI
// sends them, the server's answers through Game_RecvState.OnRecvPacket.
[Collection("statics")]
public class SocialTests : System.IDisposable
{
    readonly PlayerData p = new PlayerData();

    public SocialTests()
    {
        GlobalFuncTests.Tables();
        GlobalFunc.RegPacket();
        p.MachineDataList.Add(GlobalFunc.GetMachine(100));
        Hero.playerData = p;
        // SelectMailItem is static, so a selection left by an earlier test would otherwise carry
        // into the mail test.
        GameGlobal.SelectMailItem = null;
        GameCtrl();
    }

    public void Dispose() { Clear(); }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips inactive objects, so only rows that
    /// are switched on are read, in hierarchy order.
    /// </summary>
    static string[] Names<T>(GameObject parent, System.Func<T, UILabel> label) where T : Component
    {
        return parent.GetComponentsInChildren<T>().Select(r => label(r).text).ToArray();
    }

    /// <summary>
    /// Gold goes into slot 0 of Money. By default a mail has no gold and is unread.
    /// </summary>
    static MailData Mail(int id, string name, int gold = 0, bool read = false)
    {
        var m = new MailData { _id = id, MailName = name, IsRead = read };
        m.Money[0] = gold;
        return m;
    }

    [Fact]
    public void MailListRowsAndTakingAMail()
    {
        // Rows later found in GameGlobal.BagItems carry this prefab's MailItem, so every field the
        // script touches is bound here under its prefab name.
        var row = Engine.NewPrefab(GameGlobal.GameUIPath + "MailItem");
        row.AddComponent<UIDragScrollView>();
        var m = row.AddComponent<MailItem>();
        m.MailNameTxt = Add<UILabel>("MailNameTxt", row);
        m.SendPlayerNameTxt = Add<UILabel>("SendPlayerNameTxt", row);
        m.TimeTxt = Add<UILabel>("TimeTxt", row);
        m.GetCurrMail = Go("GetCurrMail", row);
        m.LoadMoreItem = Go("LoadMoreItem", row);
        m.LoadLessItem = Go("LoadLessItem", row);
        m.GoToPvPBtn = Go("GoToPvPBtn", row);
        m.GoToSnatchBtn = Go("GoToSnatchBtn", row);
        m.GoToPlanetBtn = Go("GoToPlanetBtn", row);
        // The attachment slot has a Background and two labels; its own labels are named Label and
        // Num.
        var slot = Go("Item", row);
        Go("Background", slot);
        Add<UILabel>("Label", slot);
        Add<UILabel>("Num", slot);
        m.Items.Add(slot);
        // A is unread and holds 100 gold. B is read and holds nothing.
        p.MyMailList.AddRange(new[] { Mail(1, "A", 100), Mail(2, "B", 0, true) });
        // Ages count calendar days: sent a minute before midnight is a day old, a minute after is today
        p.MyMailList[0].BornTime = System.DateTime.Today.AddMinutes(-1);
        p.MyMailList[1].BornTime = System.DateTime.Today.AddMinutes(1);
        // UI_Mail is added only after its children exist, because adding a component to an active
        // object runs its Awake at once.
        var ui = Go("UI_Mail");
        Add<UIScrollView>("MailUIDrag", ui);
        var offset = Add<UIGrid>("MailOffset", ui).gameObject;
        ui.AddComponent<UI_Mail>();
        Engine.RunFrame();
        // BagItems keeps pooled rows, some of them switched off, so only the active ones count as
        // shown.
        var rows = GameGlobal.BagItems.Where(g => g.activeSelf).Select(g => g.GetComponent<MailItem>()).ToArray();
        // B, sent after midnight, is listed above A, sent just before it.
        Assert.Equal(new[] { "B", "A" }, rows.Select(r => r.MailNameTxt.text));
        Assert.Equal(new[] { "今天", "1天前" }, rows.Select(r => r.TimeTxt.text));
        // rows[1] is A, the only mail with gold, and it shows its collect button.
        Assert.True(rows[1].GetCurrMail.activeSelf);

        // The row's collect button; the answer redraws that row
        rows[1].gameObject.SendMessage("GetMail");
        // The answer lists A again without gold, so the redrawn row hides its collect button.
        Recv(new PK_SelectMail_ACK { info = { Mail(1, "A"), Mail(2, "B", 0, true) } });
        Assert.False(rows[1].GetCurrMail.activeSelf);

        // Get all / delete all remember no row: the list is rebuilt
        Recv(new PK_SelectMail_ACK { info = { Mail(2, "B", 0, true), Mail(3, "C") } });
        Assert.Equal(new[] { "C", "B" }, GameGlobal.BagItems.Where(g => g.activeSelf).Select(g => g.GetComponent<MailItem>().MailNameTxt.text));

        Click("MailListShow_NoRead");
        Engine.RunFrame();
        // Only C is unread, because B was made with read set to true, so the unread filter leaves
        // one row.
        Assert.Equal(new[] { "C" }, Names<MailItem>(offset, r => r.MailNameTxt));
    }

    /// <summary>
    /// Serves both the centre-list prefab and the search result panel. The add button gets a
    /// collider and a UIButton that tweens itself, plus the Black child.
    /// </summary>
    static FriendCenterItem CenterRow(GameObject g)
    {
        var r = g.AddComponent<FriendCenterItem>();
        r.NameTxt = Add<UILabel>("NameTxt", g);
        r.LevelTxt = Add<UILabel>("LevelTxt", g);
        r.FightValue = Add<UILabel>("FightValue", g);
        r.AddBtn = Add<UITexture>("AddBtn", g).gameObject;
        r.AddBtn.AddComponent<BoxCollider>();
        r.AddBtn.AddComponent<UIButton>().tweenTarget = r.AddBtn;
        Go("Black", r.AddBtn);
        return r;
    }

    // The friend screen as UI_Friend binds it, opened on the kept friend list
    static UI_Friend FriendScreen()
    {
        // The flag is set before the screen is switched on, so that the screen opens on the kept
        // list.
        GameGlobal.IsGetFriend = true;
        var row = Engine.NewPrefab(GameGlobal.GameUIPath + "FriendItem").AddComponent<FriendItem>();
        row.NameTxt = Add<UILabel>("NameTxt", row.gameObject);
        row.mLevel = Add<UILabel>("mLevel", row.gameObject);
        row.mFightValue = Add<UILabel>("mFightValue", row.gameObject);
        row.Communite = Go("Communite", row.gameObject);
        row.DeleteBadFriend = Go("DeleteBadFriend", row.gameObject);
        var centre = Engine.NewPrefab(GameGlobal.GameUIPath + "FriendCenterItem");
        centre.AddComponent<UIDragScrollView>();
        CenterRow(centre);
        var ui = Go("UI_Friend");
        // The screen stays inactive while it is bound, so UI_Friend's Awake and OnEnable run only
        // once every field is set.
        ui.SetActive(false);
        Add<UIScrollView>("FriendUIDrag", ui);
        var offset = Add<UIGrid>("FriendOffset", ui).gameObject;
        offset.AddComponent<UITable>();
        offset.AddComponent<UIScrollView>();
        var f = ui.AddComponent<UI_Friend>();
        f.GoodFriendNum = Add<UILabel>("GoodFriendNum", ui).gameObject;
        f.TheFriendNotExist = Add<UILabel>("TheFriendNotExist", ui).gameObject;
        f.FriendItemsParent = Go("FriendItems", ui);
        f.SearchedFriend = CenterRow(Go("SearchedFriend", ui)).gameObject;
        f.SearchedFriend.SetActive(false);
        ui.SetActive(true);
        return f;
    }

    [Fact]
    public void FriendSearchShowsTheFoundPlayer()
    {
        // The search answer carries only a name. The level shown later, LV:5, can come only from
        // this kept centre list.
        Hero.MyFriendCenterList = new List<FriendCenterData> { new FriendCenterData { _id = 9, playername = "Bob", level = 5 } };
        var f = FriendScreen();
        // The name typed into the search box.
        Add<UILabel>("GoodFriendNameTxt", f.gameObject).text = "Bob";
        Click("SerchFiend");
        Recv(new PK_SerchFriend_ACK { FriendName = "Bob" });
        var found = f.SearchedFriend.GetComponent<FriendCenterItem>();
        // A found player shows the search panel and hides the friend list.
        Assert.Equal((true, false), (f.SearchedFriend.activeSelf, f.FriendItemsParent.activeSelf));
        Assert.Equal(("Bob", "LV:5"), (found.NameTxt.text, found.LevelTxt.text));
    }

    [Fact]
    public void StrangerRowsShowPlayersAndTheFriendListComesBack()
    {
        // Ann is a friend, with userId 8 matching her centre entry _id 8. Cid, with id 9, is not.
        p.MyFriendList.Add(new FriendData { userId = 8, name = "Ann" });
        Hero.MyFriendCenterList = new List<FriendCenterData>
        {
            new FriendCenterData { _id = 8, playername = "Ann" },
            new FriendCenterData { _id = 9, playername = "Cid", isOnline = true },
        };
        var offset = FriendScreen().transform.Find("FriendOffset").gameObject;
        Click("SelectStrangerFriend");
        Engine.RunFrame();
        // The stranger list leaves out Ann because she is already a friend, which leaves only Cid.
        Assert.Equal(new[] { "Cid" }, Names<FriendCenterItem>(offset, r => r.NameTxt));
        // The stranger view is reopened on every pass, so each back button is tried from the same
        // state.
        foreach (var back in new[] { "SelectGoodFriend", "BackFriendCenter" })
        {
            Click("SelectStrangerFriend");
            Click(back);
            Engine.RunFrame();
            Assert.Equal(new[] { "Ann" }, Names<FriendItem>(offset, r => r.NameTxt));
        }
    }

    [Fact]
    public void ClearChatEmptiesTheShownChannel()
    {
        var slot = Engine.NewPrefab(GameGlobal.GameUIPath + "ChatSlot").AddComponent<ChatSlot>();
        slot.nTalker = Add<UILabel>("nTalker", slot.gameObject);
        slot.nTalkInfo = Add<UILabel>("nTalkInfo", slot.gameObject);
        slot.nTalkerHead = Go("nHead", Go("nSide", slot.gameObject));
        slot.mTalker = Add<UILabel>("mTalker", slot.gameObject);
        slot.mTalkInfo = Add<UILabel>("mTalkInfo", slot.gameObject);
        slot.mTalkerHead = Go("mHead", Go("mSide", slot.gameObject));
        var ui = Go("UI_Chat");
        Add<UIScrollBar>("ChatBar", ui).gameObject.AddComponent<ListAwaysDown>();
        Add<UIScrollView>("ChatUIDrag", ui);
        var offset = Add<UIGrid>("ChatOffset", ui).gameObject;
        Engine.RunFrame();
        ui.AddComponent<UI_Chat>();
        // One automatic message on the General channel.
        Recv(new PK_ChatList { ChatList = { new ChatItem { channel = ChatChannel.General, talker = "Dan", text = "hi" } }, IsAuto = true });
        // The message lands in the n-side text label of its slot.
        Assert.Equal(new[] { "hi" }, Names<ChatSlot>(offset, s => s.nTalkInfo));
        Click("ClearChatList");
        // After the clear, no active slot is left under the grid.
        Assert.Empty(Names<ChatSlot>(offset, s => s.nTalkInfo));
    }

    [Fact]
    public void GuildJoinAndLeaveChangeTheKeptGuild()
    {
        p._id = 5;
        Hero.MyGuildData = new GuildData();
        Hero.MyGuildData.MemberList.Add(new GuildMemberData { UserID = 6 });
        // The joining member is the player, id 5, so the player's GuildID becomes 7 and the member
        // is added. Kicking 6 then leaves only 5.
        Recv(new PK_GuildJoinMember_CMD { JoinGuildID = 7, JoinMemberData = new GuildMemberData { UserID = 5 } });
        Recv(new PK_GuildKickMember_CMD { KickUserID = 6 });
        Assert.Equal(7, p.GuildID);
        Assert.Equal(new[] { 5 }, Hero.MyGuildData.MemberList.Select(m => m.UserID));
        // When the player is the one who leaves, both the guild id and the member list are
        // cleared.
        Recv(new PK_GuildExit_CMD { ExitUserID = 5 });
        Assert.Equal((0, 0), (p.GuildID, Hero.MyGuildData.MemberList.Count));
        // A dismiss names no user, yet it resets GuildID to 0.
        p.GuildID = 8;
        Recv(new PK_GuildDismiss_CMD());
        Assert.Equal(0, p.GuildID);
    }

    [Fact]
    public void LeaderPromotesAMemberAndTheListShowsTheNewRank()
    {
        // The player, id 8, is the Master, so the promote action is offered on the other row.
        p._id = 8;
        Hero.MyGuildData = new GuildData();
        Hero.MyGuildData.MemberList.Add(new GuildMemberData { UserID = 8, memberType = GuildMemberType.Master, MachineDefID = 100 });
        Hero.MyGuildData.MemberList.Add(new GuildMemberData { UserID = 10, memberType = GuildMemberType.member, MachineDefID = 100 });
        On<MemberListItem>(Engine.NewPrefab(GameGlobal.GameUIPath + "MemberListItem"), true, true).HeadIcon.AddComponent<UISprite>();
        var list = Add<UIGrid>("MemberListOffset").gameObject;
        GameGlobal.UpdateMemberList();
        // Index 1 is member 10, the second entry of MemberList. The promote click only asks for
        // confirmation; running CurConfirmFunc sends the command.
        list.GetComponentsInChildren<MemberListItem>()[1].OnClickPositionUp();
        GameGlobal.CurConfirmFunc();
        var cmd = Sent<PK_GuildChangeMemberType_CMD>().Single();
        Assert.Equal((10, GuildMemberType.elder), (cmd.OtherUserID, cmd.ChangeType));

        // The sent command is fed back as the server's broadcast. The next frame redraws both rank
        // labels, the master's and now the elder's.
        Recv(cmd);
        Engine.RunFrame();
        Assert.Equal(new[] { "会长", "长老" }, list.GetComponentsInChildren<MemberListItem>().Select(r => r.Position.GetComponent<UILabel>().text));
    }
}
