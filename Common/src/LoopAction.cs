using System;

namespace Common
{
    /// <param name="loopCount">循环次数,开始时为0,每次执行循环自动加1</param>
    /// <returns>结束返回false,下次循环继续返回true.</returns>
    public delegate bool LoopAction(object context, Int32 loopCount);
}
