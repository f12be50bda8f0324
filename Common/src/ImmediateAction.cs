namespace Common
{
    /// <summary>
    /// Runs once with its context; unlike LoopAction and PersistAction, it returns nothing.
    /// </summary>
    public delegate void ImmediateAction(object context);
} // namespace Common
