/*
 * Routes client events through the states in stateStack: GUI, packet and mouse events stop at the
 * first state whose handler returns true, while fixed update reaches every state.
 */
namespace Common
{
    public class ClientStateMachine : StateMachine<ClientState>
    {
        public void OnGUI()
        {
            // ToArray takes a copy before the loop, so a handler that pushes or pops states
            // doesn't change which states this pass visits.
            foreach (ClientState state in stateStack.ToArray())
            {
                if (state.OnGUI())
                    break;
            }
        }

        public void OnFixedUpdate()
        {
            foreach (ClientState state in stateStack.ToArray())
                state.OnFixedUpdate();
        }

        public void OnPacket(IPacket packet)
        {
            foreach (ClientState state in stateStack.ToArray())
            {
                if (state.OnPacket(packet))
                    break;
            }
        }

        public void OnMouseClick(int button)
        {
            foreach (ClientState state in stateStack.ToArray())
            {
                if (state.OnMouseClick(button))
                    break;
            }
        }
    }
}
