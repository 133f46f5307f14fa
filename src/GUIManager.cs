using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the menu panels by index and keeps the list of those shown.
/// </summary>
public class GUIManager : MonoBehaviour {
    public static GUIManager instance;

    public GameObject[] Panels;
    public List<int> activePanels = new List<int>();

    void Awake() {
        instance = this;
    }

    public void EnablePanel(int index) {
        Panels[index].SetActive(true);
        if (!activePanels.Contains(index)) {
            activePanels.Add(index);
        }
    }

    public void DisablePanel(int index) {
        Panels[index].SetActive(false);
        activePanels.Remove(index);
    }

    public void DisableActivePanels() {
        foreach (int index in activePanels.ToArray()) {
            DisablePanel(index);
        }
    }
}
