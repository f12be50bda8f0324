/*
 * Moves a projectile toward its target each frame. When the projectile's trigger meets that
 * target, the attacker's AttackEvent fires, the A_Attack_03 animation plays and the turn passes to
 * the next player. If the target disappears first, the turn still passes and the projectile is
 * removed. Battle skipping suppresses the turn change in both cases.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public bool IsShake = false;
	public float speed = 10;
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public Vector3 targetPos = Vector3.zero; 
	[HideInInspector]
	public float distanceToTarget;

	void Update () 
	{
		if(target == null)
		{
			if (GameGlobal.IsSkipBattle == false) {
				GameGlobal.SetGameState("TurnNextPlayer");
			}
            Destroy(gameObject);
            return;
		}
	 	transform.LookAt(targetPos);
		// Ratio of remaining distance to distanceToTarget, capped at 1, used as an upward pitch in
		// degrees. For example, 5 of 10 units left gives 0.5, so the nose tilts up half a degree.
		float heightCorrection = Mathf.Min(1, Vector3.Distance(transform.position, targetPos)/ distanceToTarget );
		transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp( -heightCorrection, -42, 42), 0 ,0);
		float distance = Vector3.Distance(transform.position, target.transform.position); 
		
		// Capping the step at the distance to the target's current position keeps a fast bullet
		// from passing it in one frame.
		transform.Translate(Vector3.forward * Mathf.Min(speed* Time.deltaTime, distance));
		if(target == null)
		{
			if (GameGlobal.IsSkipBattle == false) {
				GameGlobal.SetGameState("TurnNextPlayer");
			}
            Destroy(gameObject);
		}
	}

    void OnTriggerEnter(Collider other)
    {
		// With no attacker or no selected weapon, hits are ignored and the bullet keeps flying.
		if(GameGlobal.AttackObj == null || GameGlobal.AttackObj.GetComponent<CharacterStatus>().WeaponSelect == null) {
			return;
		}
        if(target == other.gameObject)
        {
			GameGlobal.AttackObj.GetComponent<CharacterStatus>().AttackEvent();
			GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03", false);
			if (GameGlobal.IsSkipBattle == false) {
				GameGlobal.SetGameState("TurnNextPlayer");
			}
            Destroy(gameObject); 
        }
    }
	
	public void UpdateItem() {
		
	}
}
