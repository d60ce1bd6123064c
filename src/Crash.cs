/*
 * Drains a damage meter while levels 24 to 30 are loaded: each collision with anything not tagged
 * Terrain or TPC lowers the fill, updates the percentage text and fails the level once the fill
 * runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Crash : MonoBehaviour {
	public Image FillImage;
	public Text FillPecentage;
	bool once=true;
	void Start () {

		if(Application.loadedLevel >=24 && Application.loadedLevel <=30){

			 FillImage = GameObject.FindGameObjectWithTag("CrashFillAmount").GetComponent<Image>();
			 FillPecentage = GameObject.FindGameObjectWithTag("CrashText").GetComponent<Text>();
			FillImage.fillAmount = 1;
			FillPecentage.text = "100%";
			
	}
	}
	
	void OnCollisionEnter (Collision col) {
		if(col.gameObject.tag!="Terrain" && col.gameObject.tag!="TPC"){
			Debug.Log(col.gameObject.name);
				Debug.Log("collide");
				if(Application.loadedLevel >=24 && Application.loadedLevel <=30){
					Debug.Log(Application.loadedLevel);
					// Each hit removes 0.35, so from full the fill goes 1 to 0.65 (65%), then 0.3
					// (30%), and the third hit reaches zero or below.
					FillImage.fillAmount = FillImage.fillAmount-0.35f;
					FillPecentage.text =  Mathf.RoundToInt(FillImage.fillAmount * 100) + "%";

					if(FillImage.fillAmount<=0 && once){
						GameObject.FindGameObjectWithTag("GamePlayController").GetComponent<GamplayManuManager>().LevelFailed();

						once = false;
					}
				}
		}
	}
}
