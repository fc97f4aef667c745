/*
 * Parses the clicked choice's child Text as an integer and checks it against the popup's answer;
 * the popup hides either way, and only a match opens the url.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentGatePopupBtn : MonoBehaviour {

	public void OnBtnClick(){
		Text answerText = GetComponentInChildren<Text>();
		if(answerText){
			int result = int.Parse(answerText.text);
			if(ParentGatePopup.instance.checkResult(result)){
				ParentGatePopup.instance.hidePopup();
				ParentGatePopup.instance.openUrl();  
			}else{
				ParentGatePopup.instance.hidePopup();
			}
		}
	}

	public void OnCloseBtnClick(){
		ParentGatePopup.instance.hidePopup();
	}
}
