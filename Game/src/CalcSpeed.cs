/// <summary>
/// Records one arm's speed at one path node.
/// </summary>
public class CalcSpeed
{
    public int MachienID;       // 机械手编号
    public int RobotIndex;      // 当前结点编号
    public double RobotSpeed;   // 机械手当前结点的速度
}
