using System;

namespace Common
{
    /// <param name="runTime">已运行的时间</param>
    /// <returns>运行完成返回true,运行持续返回false.</returns>
    public delegate bool PersistAction(object context, Single runTime);
} // namespace Common
