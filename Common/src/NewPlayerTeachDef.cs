/*
 * Serializable tutorial step: next step id, jump target and a value sent to the server.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class NewPlayerTeachDef : IData
	{
		public int NextID = 0;//下一步教学ID
		public int JumpID = 0;//跳到第几步的数值
		public int SendID = 0;//发向服务器成就值，现在为淘气的值
	}
}
