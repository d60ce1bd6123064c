/*
 * Pays a parking reward when the Player stays inside this trigger long enough. Entering shows a
 * fill bar from zero, Update grows it each frame, and leaving hides it. Once the bar is full, 200
 * coins are added, GamePlayController refreshes and switches to TPC, RecieveParkedCar counts one
 * more car, and this checkpoint disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarCheckPoints : MonoBehaviour {
    public Image FillImage;
    public Text FillPecentage;
    bool IsStay;
    public GameObject RecieveParkedCar;
    float waitTime=150f;
    bool Once=true;
	// Use this for initialization
	void Start () {
		
	}
    private void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            IsStay = true;
           FillImage.gameObject.SetActive(true);
            FillImage.fillAmount = 0;
        }
    }
    private void OnTriggerExit(Collider Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            FillImage.gameObject.SetActive(false);
            Once = true;
            IsStay = false;
        }
    }

    // Update is called once per frame
    void Update () {
        if (IsStay)
        {
            // Adds 1/150 each frame, so the bar fills after 150 frames in the zone, about 2.5
            // seconds at 60 frames per second.
            FillImage.fillAmount += (1.0f / waitTime);
            FillPecentage.text = Mathf.RoundToInt(FillImage.fillAmount * 100) + "%";
            if (FillImage.fillAmount>=1 && Once==true)
            {
                int Coins = PlayerPrefs.GetInt("Coins");
                Coins += 200;
                PlayerPrefs.SetInt("Coins", Coins);
                GameObject.FindGameObjectWithTag("GamePlayController").GetComponent<GamePlayController>().CoinsDisPlay();
                GameObject.FindGameObjectWithTag("GamePlayController").GetComponent<GamePlayController>().SwitchToTPC();
                RecieveParkedCar.GetComponent<CarFinished>().ReiceivedParkedCars();
                FillImage.gameObject.SetActive(false);
                gameObject.SetActive(false);
                // Blocks a second payout on a later frame while the bar stays full.
                Once = false;

            }
        }
	}
}
