/*
 * Android bridge: the constructor looks up the current activity once through UnityPlayer's static
 * currentActivity field and keeps it. Each override writes a log line and then, through Call,
 * invokes the Java method of the same name on that activity. Call skips the call when the activity
 * is null and turns any exception into a warning, so a missing or failing Java method does not
 * stop the game.
 */
using UnityEngine;
using System;
public class SdkForAndroid : SdkBase {
	private AndroidJavaClass jc;
	private AndroidJavaObject jo;

	public SdkForAndroid(){
		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
	}

	/// <summary>
	/// Passes funcName and args to AndroidJavaObject.Call on the stored activity, and catches and
	/// logs any exception as a warning.
	/// </summary>
	private void Call(string funcName,params object[] args){
		try {
			if ( jo != null ) {
				jo.Call (funcName, args);
			}
		} catch (Exception e) {
			Debug.LogWarning ( e.Message );
		}
	}

	public override void showBannerStatic(){
		Debug.Log ("zhizhen SdkForAndroid showBannerStatic()");
		Call ("showBannerStatic");
	}

	public override void showInsertStatic(){
		Debug.Log ("zhizhen SdkForAndroid showInsertStatic()");

		Call ("showInsertStatic");
	}

	public override void showNativeStatic(){
		Debug.Log ("zhizhen SdkForAndroid showNativeStatic()");
		Call ("showNativeStatic");
	}

	public override void showNativeHallStatic(){
		Debug.Log ("zhizhen SdkForAndroid showNativeHallStatic()");
		Call ("showNativeHallStatic");

	}

	public override void showVideoStatic(){
		Debug.Log ("zhizhen SdkForAndroid showVideoStatic()");
		Call ("showVideoStatic");

	}
		

	public override void closeBannerStatic(){
		Debug.Log ("zhizhen SdkForAndroid closeBannerStatic()");
		Call ("closeBannerStatic");
	}

	public override void onPressBack(){
		Debug.Log ("zhizhen SdkForAndroid onPressBack()");
		Call ("onPressBack");
	}

	public override void getModuleFlag(){
		Debug.Log ("zhizhen SdkForAndroid getModuleFlag()");
		Call ("getModuleFlag");
	}

	public override void sendEvent(string eventMsg){
		Debug.Log ("zhizhen SdkForAndroid sendEvent()");
		Call ("sendEvent");
	}

	public override void payPlatform(string orderID,string pName,string param,int money,int flag){
		Debug.Log ("zhizhen SdkForAndroid payPlatform()");
		Call ("payPlatform");
	}

	public override void login(){
		Debug.Log ("zhizhen SdkForAndroid login()");
		Call ("login");

	}

}
