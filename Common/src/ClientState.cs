/*
 * Base for client states: every hook does nothing by default, and the bool hooks return false so
 * ClientStateMachine passes the event on.
 */
namespace Common
{
    public abstract class ClientState : State
    {
        public virtual bool OnGUI()
        {
            return false;
        }

        public virtual void OnFixedUpdate()
        {
        }

        public virtual bool OnMouseClick(int button)
        {
            return false;
        }

        public virtual bool OnPacket(IPacket packet)
        {
            return false;
        }
    }
}
