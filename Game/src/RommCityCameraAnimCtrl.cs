/*
 * Each public method clears one Animator bool parameter on this object, such as 0-1 or 2-0, and
 * the Animator is fetched again on every call.
 */
using UnityEngine;

public class RommCityCameraAnimCtrl : MonoBehaviour
{
    public void RoomCityCameraAnim_0()
    {
        this.gameObject.GetComponent<Animator>().SetBool("0-1", false);
    }
    public void RoomCityCameraAnim_1()
    {
        this.gameObject.GetComponent<Animator>().SetBool("1-0", false);
    }
    public void RoomCityCameraAnim_2()
    {
        this.gameObject.GetComponent<Animator>().SetBool("0-2", false);
    }
    public void RoomCityCameraAnim_3()
    {
        this.gameObject.GetComponent<Animator>().SetBool("2-0", false);
    }
}
