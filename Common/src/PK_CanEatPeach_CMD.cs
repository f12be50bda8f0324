namespace Common
{
    using System;

	/// <summary> 蟠桃是否可吃 </summary>
	[global::System.Serializable]
	public class PK_CanEatPeach_CMD : IUserPacket
	{
	}

}
