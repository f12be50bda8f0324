/*
 * Process-wide static state: one player, one guild and a friend-center list, created when the
 * class is first used.
 */
using System.Collections.Generic;
using Common;

namespace Robot
{
    public static class Hero
    {
        static public PlayerData playerData = new PlayerData();

        static public GuildData MyGuildData = new GuildData();

        static public List<FriendCenterData> MyFriendCenterList = new List<FriendCenterData>();
    }
}
