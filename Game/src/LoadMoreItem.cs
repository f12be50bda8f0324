using UnityEngine;

/// <summary>
/// Follows Target's world position on every frame; it stays still while Target is null.
/// </summary>
public class LoadMoreItem : MonoBehaviour {
    public GameObject Target;

	// Update is called once per frame
	void Update () {
        if (Target == null) {
            return;
        }

        this.transform.position = Target.transform.position;
	}
}
