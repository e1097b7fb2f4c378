using UnityEngine;

public class UIAchievesHandler : BCDXUIBaseDialogHandler {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Dispatch goes by the selected object's name, so renaming the "BtnOK" object stops this
	/// handler from reacting.
	/// </summary>
	private void OnClick() {
		switch(UICamera.selectedObject.name) {
            case "BtnOK":
                OnBtnOK();
			break;
		}
	}
	
	public void OnBtnOK() {
        RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiAchievesHandler);
	}
}
