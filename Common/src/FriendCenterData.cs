/*
 * Serializable friend summary: id, level, name, online flag and attack power.
 */
namespace Common
{
    using System;

    [global::System.Serializable]
    public class FriendCenterData : IData
    {
        public int _id = 0;
        public int level = 0;
        public string playername = "";
        public bool isOnline = false;
        public int AttackPower = 0;
    }
}
