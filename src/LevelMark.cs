/*
 * Shows only the child object whose list index equals UserStorage.CurLevel and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMark : MonoBehaviour {
	[SerializeField] private List<GameObject> levels;


	// Public Methods.
	public void Set() {
		for(int i=0; i<levels.Count; i++) {
			levels[i].gameObject.SetActive(false);
		}

		levels[UserStorage.CurLevel].gameObject.SetActive(true);
	}
}
