/*
 * Stores an effect's camera-shake flag and Effect_Pos placement, both set in the inspector.
 */
using UnityEngine;

public class EffectPos : MonoBehaviour {
	public bool IsShakeCamera=false;
	public Effect_Pos curEffectPos=Effect_Pos.Effect_Body;
}
