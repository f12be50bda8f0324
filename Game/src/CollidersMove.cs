using UnityEngine;


//碰撞体移动
public class CollidersMove : MonoBehaviour 
{
     public int speed = 5;

    // Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Moves to the left along local X at speed units per second, without stopping.
        this.transform.Translate(-speed * Time.deltaTime, 0, 0);
	}
}
