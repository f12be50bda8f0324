/*
 * Scrolls a list's scroll bar to the bottom on request. ListDown arms the jump with a 0.1 s delay.
 * Update then sets the value to 1 once the bar size is below 0.9 and the value below 1, and the
 * request stays pending until that happens.
 */
using UnityEngine;

public class ListAwaysDown : MonoBehaviour
{
	UIScrollBar mUIScrollBar;
	
	float nowtime;
	
	bool isListDown = true;
	
	void Start ()
	{
		mUIScrollBar = transform.GetComponent<UIScrollBar>();
	}
	
	void Update ()
	{
		if (Time.time < nowtime)
		{
			return;
		}
		
		
		if (!isListDown)
		{
			if (mUIScrollBar.barSize >= 0.9f)
			{//不需要滚动;
				return;
			}
			if(mUIScrollBar.value < 1.0f)
			{
				mUIScrollBar.value = 1.0f;
				isListDown = true;
			}
		}
	}
	
	public void ListDown()
	{
		isListDown = false;
		nowtime = Time.time + 0.1f;
	}
	
	public void ResetSize()
	{
		mUIScrollBar.barSize = 1.0f;
		mUIScrollBar.value = 0.0f;
	}
}
