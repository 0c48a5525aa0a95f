/*
 * Shows a consent dialog, the first child of this object, until the player accepts; on each later
 * launch it starts analytics and ads with consent. Declining starts ads without consent for this
 * run only.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class ConsentScript : MonoBehaviour
{
	public string PrivacyPolicyLink; 
	public string TermConditionsLink;
	GameObject dialog;
	string TempPrivacyPolicyLink="http://www.studio.example/privacy-policy/";
	
	public void Start(){
		
		dialog = transform.GetChild (0).gameObject;
		// Only Yes stores the flag, so after No the dialog appears again on the next start.
		if(PlayerPrefs.GetInt("IsFirsttime",0)==0){

			// An unset inspector link falls back to the built-in one.
			if (PrivacyPolicyLink == string.Empty) 
			{
				PrivacyPolicyLink = TempPrivacyPolicyLink;
			}
			dialog.SetActive (true);
		} else{
			
			dialog.SetActive (false);
			ConsoliAds.Instance.initialize(true);
			
			GameAnalytics.Initialize ();
			AdmobBigBannerAd.Instance.m_consent = true;
		}
	}
	
	public void openPrivacyPolicy(){

		Application.OpenURL (PrivacyPolicyLink);
	}
	
	public void openTermPolicy(){

		Application.OpenURL (TermConditionsLink);
	}
	
	public void No(){
		
		ConsoliAds.Instance.initialize (false);
		AdmobBigBannerAd.Instance.m_consent = false;
		dialog.SetActive (false);
	}
	
	public void Yes(){
		
		PlayerPrefs.SetInt ("IsFirsttime", 1);
		
		GameAnalytics.Initialize ();
		
		AdmobBigBannerAd.Instance.m_consent = true;
		ConsoliAds.Instance.initialize (true);

		dialog.SetActive (false);
	}
}
