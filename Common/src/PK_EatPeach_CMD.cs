namespace Common
{
    using System;

	/// <summary> 吃蟠桃 </summary>
	[global::System.Serializable]
	public class PK_EatPeach_CMD : IUserPacket
	{
	}

}
