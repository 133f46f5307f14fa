/*
 * Handles a button click through GUIManager. It first closes panels, either every active one or
 * each index in DisablePanels, and then opens each index in EnablePanels.
 */
using UnityEngine;

public class ButtonPanelController : MonoBehaviour {
    public int[] EnablePanels;
    public int[] DisablePanels;
    public bool DisabelAllPanels;

    public void ButtonClick() {
        if (DisabelAllPanels) {
            GUIManager.instance.DisableActivePanels();
        }
        else {
            for (int i = 0; i < DisablePanels.Length; i++) {
                GUIManager.instance.DisablePanel(DisablePanels[i]);
            }
        }

        for (int i = 0; i < EnablePanels.Length; i++) {
            GUIManager.instance.EnablePanel(EnablePanels[i]);
        }
    }
}
