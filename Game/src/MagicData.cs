using UnityEngine;

/// <summary>
/// A queued magic skill: which skill, and the unit that uses it.
/// </summary>
public class MagicData
{
	public int MagicSkillId;
	public GameObject UseMagicObj;
}
