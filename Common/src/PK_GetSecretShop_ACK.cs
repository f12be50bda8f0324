/*
 * Serializable reply with the secret shop refresh time and index list, mirroring fields in
 * ActivityData.
 */
namespace Common
{
    using System;
	using System.Collections.Generic;

	/// <summary> 神秘商店 </summary>
	[global::System.Serializable]
	public class PK_GetSecretShop_ACK : IUserPacket
	{
        public DateTime SecretShopTime = DateTime.MinValue;//神秘商店刷新时间
        public List<int> ShopIndexList = new List<int>();//神秘商店列表
	}

}
