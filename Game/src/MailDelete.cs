/*
 * Holds the MailItem tied to this delete button.
 */
using UnityEngine;

public class MailDelete : MonoBehaviour {
    public MailItem curMailItem;

    void OnClick() {
        if (null == curMailItem) {
            return;
        }
	}
}
