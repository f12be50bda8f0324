/*
 * Handlers that end visual effects. BattleEffect hides only a SpriteRenderer if one is present;
 * every other method deactivates the whole object.
 */
using UnityEngine;
using Robot;

public class EffectPlay : MonoBehaviour
{
	public void BattleEffect()
	{
		if (GetComponent<SpriteRenderer>())
		{
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public void CardEffect()
	{
		gameObject.SetActive(false);
	}

	public void PhaseEffect()
	{
		gameObject.SetActive(false);
	}

	public void LevelUpEffect()
	{
		gameObject.SetActive(false);
	}

	public void AnalyzeEffect()
	{
		gameObject.SetActive(false);
	}

	public void FaBaoEffect()
	{
		gameObject.SetActive(false);
	}
}
