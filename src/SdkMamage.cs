/*
 * Keeps a daily allowance of star rewards and handles string callbacks from the Android side.
 * Awake stores the singleton and the last saved day. Start resets the allowance to 5 when the day
 * of the month has changed, and otherwise reloads the saved allowance. SetAdNum asks the Android
 * activity to show an ad for values 1 or 2, and JavaAwardStar grants 5 stars, spends one allowance
 * and updates the reward UI.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SdkMamage:MonoBehaviour {
	public static SdkMamage _instance;
	public static int adnum;//积分墙参数

	public static int xingxingNum=5;
	public static int MainSceneNum ; // 插屏广告参数标记
	public static int MapSelectSceneNum;//插屏广告标记
	int day;
	void Awake(){
		_instance = this;
		day = PlayerPrefs.GetInt ("day");
	}
    	
	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key and days run from 1 to 31, so the first
		// run always takes the reset branch.
		if (day != DateTime.Now.Day) {
			day = DateTime.Now.Day;

			PlayerPrefs.SetInt ("day", day);

			xingxingNum = 5;
			PlayerPrefs.SetInt ("xingxingNum", xingxingNum);
			print ("新的一天");

		} else {
			xingxingNum=PlayerPrefs.GetInt("xingxingNum");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//设置积分墙参数值
	public void SetAdNum(string str)
	{
		// int.Parse throws on non-numeric input, before any ad request is made.
		adnum=int.Parse(str);
		print("Unity广告参数："+adnum);
		print ("测试adNum=" + adnum);

		//Unity加载界面调用插屏
		if (adnum==1||adnum==2)
		{
			// Any failure in the Java call, including running outside Android, is caught and only
			// logged.
			try {
				//创建新的 AndroidJavaClass 实例，  
				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					//AndroidJavaClass 实例的静态属性 currentActivity 是获取的 JNI 对象句柄，可以用于调用Java中的相关方法  
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						//调用 MainActivity.java 类中的方法  
						jo.Call ("ShowInsertAd", "1");
					}
				}
			} catch (Exception e) {
				Debug.Log ("安卓调用异常：" + e.Message);
			}

			print ("加载界面弹出插屏");
		}
	}
	/// <summary>
	/// Collect Stars the java call back
	/// </summary>
	/// <param name="str">String.</param>
	public void JavaAwardStar(string str)
    {
        // Stars and the remaining allowance are both saved, then flushed to disk by
        // PlayerPrefs.Save at the end.
        GlobalVariables.numberOfStars += 5;
        PlayerPrefs.SetInt("StarsNumber", GlobalVariables.numberOfStars);
		xingxingNum--;
		PlayerPrefs.SetInt("xingxingNum", xingxingNum);
		TimeReward._instance.rewardTextHolder.text = xingxingNum.ToString();
		// When the allowance reaches zero or less, the star button is hidden.
		if(xingxingNum<=0)
		{
			TimeReward._instance.StarButtonObj.SetActive(false);
		}
		print("奖励星星方法回调成功");
		PlayerPrefs.Save();
    }
}
