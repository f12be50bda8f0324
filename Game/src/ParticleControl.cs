/*
 * Sets the render queue of this renderer's material to RenderQueue on Start and again on each
 * enable, so the value is reapplied after the object is reactivated.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour 
{
    Material curMaterial;
    public int RenderQueue = 3000;

	void OnEnable () 
    {
        ShowShaderQueue();
	}

    void Start()
    {
        ShowShaderQueue();
    }

    private void ShowShaderQueue()
    {
        if (this.renderer == null)
        {
            return;
        }

        curMaterial = this.renderer.material;

        if (curMaterial == null)
        {
            return;
        }

        curMaterial.renderQueue = RenderQueue;
    }	
}
