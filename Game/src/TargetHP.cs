/*
 * Inspector references for a target's HP display: background, MP bar, the target itself and
 * six-slot Slider_Hp and Slider_DHp arrays.
 */
using UnityEngine;

public class TargetHP : MonoBehaviour {
    public GameObject bg;
    public GameObject Mp_bar;
    public GameObject curTarget;
    public GameObject[] Slider_Hp = new GameObject[6];
    public GameObject[] Slider_DHp = new GameObject[6];
}
