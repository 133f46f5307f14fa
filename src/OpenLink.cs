/*
 * Opens the Link URL through Application.OpenURL whenever ButtonClick is invoked.
 */
using UnityEngine;

public class OpenLink : MonoBehaviour {

	public string Link;

	public void ButtonClick(){
		Application.OpenURL (Link);
	}

}
