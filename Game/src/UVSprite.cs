/*
 * Scrolls the main texture of this renderer's material by SpeedX and SpeedY per second on each
 * enabled axis, accumulating the offsets in fields.
 */
using UnityEngine;

//UV动画
public class UVSprite : MonoBehaviour 
{
    float OffsetX=0;
    float OffsetY=0;
    public bool UseX = false;
    public bool UseY = false;
    public float SpeedX = 1f;
    public float SpeedY = 1f;
	
    void Update()
    {
        if (UseX)
        {
            OffsetX+= SpeedX*Time.deltaTime;
        }
        if (UseY)
        {
            OffsetY += SpeedY * Time.deltaTime;
        }
        renderer.material.mainTextureOffset = new Vector2(OffsetX,OffsetY );
    }
}
