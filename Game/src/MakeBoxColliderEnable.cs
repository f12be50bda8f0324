/*
 * A click turns off the BoxCollider on every instance and starts a half-second countdown on the
 * clicked one. When the countdown ends, Update turns all colliders back on except the clicked
 * object's own.
 */
using UnityEngine;

public class MakeBoxColliderEnable : MonoBehaviour 
{
		float currTime = 0f;
		
		public bool IsHit = true;
		// Use this for initialization
		void Start () 
		{
		
		}
		
		// Update is called once per frame
		void Update () 
		{
				// Only a clicked instance counts down.
				if(IsHit)
					return ;
				currTime -= Time.deltaTime;
				if(currTime <= 0f)
				{
						IsHit = true;
						MakeBoxColliderEnable[] mbce = FindObjectsOfType<MakeBoxColliderEnable>();
						foreach(MakeBoxColliderEnable temp in mbce)
						{
							temp.transform.GetComponent<BoxCollider>().enabled = true;
						}
						transform.GetComponent<BoxCollider>().enabled = false;
				}
		}
		
		public void OnClick()
		{
				currTime = 0.5f;
		IsHit = false;
				MakeBoxColliderEnable[] mbce = FindObjectsOfType<MakeBoxColliderEnable>();
				foreach(MakeBoxColliderEnable temp in mbce)
				{
						temp.transform.GetComponent<BoxCollider>().enabled = false;
				}
		}
}
