/*
 * Each time it is enabled, shows the stat's stored value through NumberToString. When isTime is
 * set, every frame replaces that text with days, hours, minutes and seconds, adding the time
 * played since StatisticsController last saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatValue : MonoBehaviour
{

    public Text uitext;
    public string code;
    public bool isTime = false;
    float secondsInMinute = 60;
    float secondsInHour = 60 * 60;
    float secondsInDay = 60 * 60 * 24;


    // Use this for initialization
    void OnEnable()
    {

        // For time stats this text lasts only until the next Update overwrites it.
        uitext.text = NumberToString.instance.Convert(StatisticsController.instance.getStatValue(code));
    }

    void Update()
    {
        if (isTime)
        {
            // Saved total plus seconds not yet saved; e.g. 90061 s shows "1 d 1 h 1 m 1 s".
            var time = (float) StatisticsController.instance.getStatValue(code) + Time.time - StatisticsController.instance.savedTime;
            var days = Mathf.Floor(time / secondsInDay);
            var daysMod = time % secondsInDay;
            var hours = Mathf.Floor(daysMod / secondsInHour);
            // Taking time modulo an hour gives the same result as daysMod modulo an hour, because
            // a day is a whole number of hours.
            var hoursMod = time % secondsInHour;
            var minutes = Mathf.Floor(hoursMod / secondsInMinute);
            var seconds = Mathf.Floor(time % secondsInMinute);

            uitext.text = days + " d " + hours + " h " + minutes + " m " + seconds + " s";
        }
    }

}
