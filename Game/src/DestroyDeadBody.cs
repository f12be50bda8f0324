/*
 * Removes queued corpses in batches. While DeadObjList is non-empty a 2-second timer runs. When it
 * expires every queued body is destroyed, and those whose CharacterStatus asks for it get a death
 * effect from an asset bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class DestroyDeadBody : MonoBehaviour 
{
    //需要销毁的尸体list
    [HideInInspector]
    public List<GameObject> DeadObjList = new List<GameObject>();
    //2秒后销毁
    [HideInInspector]
    public float DestroyTime = 2;


	// Update is called once per frame
	private void Update()
	{
		// The timer runs only while bodies are queued and is not reset when one arrives, so a body
		// added with 0.5 s left is gone within 0.5 s.
		if( DeadObjList.Count == 0 )
		{
			return;
		}

		DestroyTime -= Time.deltaTime;
		if( DestroyTime <= 0 )
		{
			string clipPath = Application.persistentDataPath + "/Effect_Death.assetbundle";
			AssetBundle bundleEffect = AssetBundle.CreateFromFile(clipPath);
			// Walking backwards keeps RemoveAt from shifting entries not yet visited.
			for( int i = DeadObjList.Count - 1; i >= 0; i-- )
			{
				//销毁尸体
				GameObject curObj = DeadObjList[i];
				if ( curObj != null && curObj.GetComponent<CharacterStatus>().IsShowDeathEffect)
				{
					GameObject newObj = (GameObject)Instantiate( bundleEffect.mainAsset );
					newObj.transform.position = curObj.transform.position;
				}

				DeadObjList.RemoveAt( i );
				Destroy( curObj );
			}

			// Unload(false) frees the bundle but leaves the spawned effects in place.
			bundleEffect.Unload( false );
			DestroyTime = 2;
		}
	}




}
