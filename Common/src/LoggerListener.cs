namespace Common
{
    /// <summary>
    /// Each constructor overwrites the static handle, so it refers to the most recently built
    /// listener.
    /// </summary>
    public abstract class LoggerListener
    {
        public static LoggerListener handle = null;

        public LoggerListener()
        {
            handle = this;
        }

        public abstract void Print(string msg);
    }
}
