/*
 * When the leaf leaves this trigger, activates the linked wind gust and fires it.
 */
using UnityEngine;

public class WindArea : MonoBehaviour {

	public Wind WindInstance;

	private void OnTriggerExit2D(Collider2D other) {
		if (other.CompareTag("Leaf")) {
			if (WindInstance != null) {
				WindInstance.gameObject.SetActive(true);
				WindInstance.Fire();
			}
		}
	}
}
