using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Counts down secondsTillAd once per real second, then hides itself and shows an ad if one is
/// ready.
/// </summary>
public class AdPrepare : MonoBehaviour
{
    public Text countdown;
    private float second = 1; //second the timer is counting, float will help with accuracy to adjust it is always going at 1
    public string adUnitId = null;
    public int secondsTillAd = 4;
    void Start()
    {
        countdown.text = secondsTillAd.ToString(); //Adjusts the countdown timer to display the number of seconds
    }
    void Update()
    {

        second -= Time.deltaTime; //Runs every frame, gets amount time it takes the pc to run frame in seconds


        if (second <= 0) /* When the milisecond counting (uses Time.deltaTime) goes to less than or equal 0, one second has passed and the actual second count var can be run,
					this allows it to be closer to working like a stop watch*/
        {
            // Adding one rather than resetting keeps the overshoot, so a frame ending at -0.02
            // starts the next second at 0.98.
            second++;
            secondsTillAd--;
            countdown.text = secondsTillAd.ToString();

            if (secondsTillAd <= 0)
            {
                // Disabling stops Update, so the ad is attempted only once; if none is ready, none
                // is shown.
                gameObject.SetActive(false);
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }

            }
        }

    }
}
