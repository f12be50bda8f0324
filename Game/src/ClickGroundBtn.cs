// 角色点击地面之后进行寻路
using UnityEngine;

/// <summary>
///     角色点击地面之后进行寻路
/// </summary>
public class ClickGroundBtn : MonoBehaviour 
{

	// 相机
    public Camera m_Camera;

    void Start()
    {
        
    }

    void Update()
    {
        
        // Runs only on the frame the left mouse button goes down.
        if (!Input.GetMouseButtonDown(0))
            return;
		//射线
		Ray ClickRay = m_Camera.ScreenPointToRay( Input.mousePosition );
		// Mask 1<<9 limits hits to layer 9, at most 1000 units away.
		RaycastHit[] hits = Physics.RaycastAll( ClickRay, 1000, 1<<9 );;
		foreach (RaycastHit hit in hits)
		{
			// Every hit object gets OnClick, not only the nearest; objects without a handler are
			// ignored.
			hit.collider.gameObject.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}
    }
}
