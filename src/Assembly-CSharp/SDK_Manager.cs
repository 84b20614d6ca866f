/*
 * Scene-level front for the platform SDK. Awake stores the instance in the static property and
 * creates the Android implementation. Each forwarding method then calls the matching SdkBase
 * method, so those calls work only after Awake has run. IsShowADButton shows or hides the ad
 * button panel and records the flag in KeyWord.
 */
using UnityEngine;

public class SDK_Manager : MonoBehaviour {

	private static SDK_Manager _instance;

	public static SDK_Manager instance{
		get{ 
			return _instance;
		}
		set{ 
			_instance = value;
		}
	}


	private SdkBase sdk;


	public GameObject ADButtonPanel;

	void Awake() {
		_instance = this;

		sdk = new SdkForAndroid ();
	}

	public void ShowBanner(){
		sdk.showBannerStatic ();
	}
	public void ShowInsert(){
		sdk.showInsertStatic ();
	}
	public void ShowNative(){
		sdk.showNativeStatic ();
	}
	public void ShowNativeHall(){
		sdk.showNativeHallStatic ();
	}

	public void ShowVideoStatic(){
		sdk.showVideoStatic ();
	}

	public void CloseBanner(){
		sdk.closeBannerStatic ();
	}
		

	public void OnPressBack(){
		sdk.onPressBack ();
	}
		

	public void GetModuleFlag(){
		sdk.getModuleFlag ();
	}

	public void SendEvent(){
	}

	public void PayPlatform(){
	}


	public void Login(){
		sdk.login ();
	}


	/// <summary>
	/// 是否显示广告按钮面板
	/// </summary>
	public void IsShowADButton(string isOrNot = "1"){
		Debug.Log ("zhizhen isOrNot == " + isOrNot);
		// Only the exact string "1" shows the panel; any other value hides it.
		if(isOrNot == "1"){
			ADButtonPanel.SetActive(true);
		}else{
			ADButtonPanel.SetActive(false);
		}
		KeyWord.instance.isShowOrNot = isOrNot;
	}

}
