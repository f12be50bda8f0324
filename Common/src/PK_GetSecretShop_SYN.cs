namespace Common
{
    using System;

	/// <summary> 神秘商店 </summary>
	[global::System.Serializable]
	public class PK_GetSecretShop_SYN : IUserPacket
	{
	}

}
