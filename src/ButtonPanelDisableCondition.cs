using UnityEngine;

public class ButtonPanelDisableCondition : MonoBehaviour {

	//index of the panels to disable that contains this object
	public int[] DisablePanels;
	//index for the active panel to boolean condition
	public int ActivePanelCondition;

	/// <summary>
	/// Panels are disabled only while ActivePanelCondition is in the active list; otherwise the
	/// click does nothing.
	/// </summary>
	public void ButtonClick(){
		if (GUIManager.instance.activePanels.Contains (ActivePanelCondition)) {
			for (int x = 0; x < DisablePanels.Length; x++) {
				GUIManager.instance.DisablePanel (DisablePanels[x]);
			}
		}
	}

}
