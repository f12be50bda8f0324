/*
 * Its list accepts any IPacket, so other packets of either kind can be nested.
 */
namespace Common
{
    using System.Collections.Generic;

    /** 包体合集 */
    [global::System.Serializable]
    public class PK_Meta : IUserPacket
    {
        public List<IPacket> packets = new List<IPacket>();
    }

}
