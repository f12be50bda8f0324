namespace Common
{
    using System;

	/// <summary> 重置神秘商店 </summary>
	[global::System.Serializable]
	public class PK_ResetSecretShop_CMD : IUserPacket
	{
	}

}
