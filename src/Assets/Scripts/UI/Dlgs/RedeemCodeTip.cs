/*
 * Handles a code-entry popup: each enable clears the input and hides the warning, OK with an empty
 * entry shows the warning for 120 frames, and Close deactivates the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedeemCodeTip : MonoBehaviour {

	public InputField inputField;

	[Header("提示框")]
	public GameObject tip;
	bool showTip;
	int time = 0;
	 
	// Use this for initialization
	void OnEnable () {

		tip.SetActive(false);
		time = 0;
		showTip = false;
		inputField.textComponent.text = string.Empty;
		inputField.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		if (showTip) {
			time++;

			// Counted in frames, not seconds, so how long the warning stays up depends on the
			// frame rate.
			if (time >= 120) {
				time = 0;
				tip.SetActive(false);
				showTip = false;
			}

		}
		
	}
	public void OnClickList(GameObject obj){
		AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (obj.name)
        {
            case "CloseBtn":
                this.gameObject.SetActive(false);
                break;
            case "OKBtn":
                Debug.Log("发送....");
                Send();
                break;

        }

    }

	public void Send(){
		// Emptiness is judged from the displayed text component, not from inputField.text.
		if (inputField.textComponent.text == string.Empty) {
			
			Debug.Log("输入为空...");
			tip.SetActive (true);
			time = 0;
			showTip = true;
			return;
		}
		Debug.Log(inputField.textComponent.text);


	}

}
