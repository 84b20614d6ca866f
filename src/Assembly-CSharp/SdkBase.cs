/*
 * Base for platform SDK bridges. Each virtual method only writes a debug log, so calls on a plain
 * SdkBase do nothing else. SdkForAndroid overrides every method to reach the Android activity, and
 * SDK_Manager holds one instance and calls through it.
 */
using UnityEngine;


public class SdkBase  {

	public virtual void showBannerStatic(){
		Debug.Log ("zhizhen SdkBase showBannerStatic()");
	}

	public virtual void showInsertStatic(){
		Debug.Log ("zhizhen SdkBase showInsertStatic()");
	}

	public virtual void showNativeStatic(){
		Debug.Log ("zhizhen SdkBase showNativeStatic()");
	}

	public virtual void showNativeHallStatic(){
		Debug.Log ("zhizhen SdkBase showNativeHallStatic()");

	}

	public virtual void showVideoStatic(){
		Debug.Log ("zhizhen SdkBase showVideoStatic()");
	}
		

	public virtual void closeBannerStatic(){
		Debug.Log ("zhizhen SdkBase closeBannerStatic()");
	}

	public virtual void onPressBack(){
		Debug.Log ("zhizhen SdkBase onPressBack()");
	}

	public virtual void getModuleFlag(){
		Debug.Log ("zhizhen SdkBase getModuleFlag()");
	}

	public virtual void sendEvent(string eventMsg){
		Debug.Log ("SdkBase sendEvent()");
	}

	public virtual void payPlatform(string orderID,string pName,string param,int money,int flag){
		Debug.Log ("zhizhen SdkBase payPlatform()");
	}

	public virtual void login(){
		Debug.Log ("zhizhen SdkBase login()");
	}


}
