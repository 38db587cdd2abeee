/*
 * Rings a bell from a twenty-entry table of daily times and moves a highlight to the current
 * period. Start picks a schedule label from the weekday, updateTimes fills the hour and minute
 * arrays for that label and writes ten range labels, and resetPeriod finds the last entry already
 * passed. Each frame FixClock turns the system clock into seconds since midnight in fullTime.
 * checkTimes then compares the next entry with it, plays the AudioSource shortly before that entry
 * and calls resetPeriod once it is reached. Releasing the mouse rebuilds the table if the schedule
 * label has changed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Script : MonoBehaviour
{
    private AudioSource sounds;
    /// <summary>
    /// Entry 2k is the start and 2k+1 the end of period k+1, and the times must ascend for
    /// resetPeriod and checkTimes to track them.
    /// </summary>
    int[] currentTimesHours = new int[20];
    int[] currentTimesMins = new int[20];
    public Text[] text;
    public Toggle[] toggles;
    public Toggle toggleForce;
    public Slider Sliderdelay;
    public Text sliderText;
    public Text scheduleType;
    public Text SystemTime;
    /// <summary>
    /// Seconds since midnight, set by FixClock; for example, 8:02:05 is 28925.
    /// </summary>
    public int fullTime;
    public double period;
    /// <summary>
    /// Last table entry already reached, or -1 before the first; checkTimes always watches entry
    /// index + 1.
    /// </summary>
    public int index;
    public TextMesh debugText;
    private string lastScheduleType;
    public Transform highlight;

    private void Awake()
    {
        // With vSync on, Unity ignores targetFrameRate, so it is turned off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }
    // Start is called before the first frame update
    void Start()
    {
        // fullTime must be set before resetPeriod compares the table against it.
        FixClock();

        sounds = gameObject.GetComponent<AudioSource>();
        // DayOfWeek names are English enum names; Saturday and Sunday fall to the last branch,
        // which updateTimes has no table for.
        if (System.DateTime.Now.DayOfWeek.ToString() == "Monday" || System.DateTime.Now.DayOfWeek.ToString() == "Tuesday" || System.DateTime.Now.DayOfWeek.ToString() == "Thursday" || System.DateTime.Now.DayOfWeek.ToString() == "Friday")
        {
            scheduleType.text = "Hybrid Schedule";
        } 
        else if (System.DateTime.Now.DayOfWeek.ToString() == "Wednesday")
        {
            scheduleType.text = "Full remote Schedule";
        }
        else
        {
            scheduleType.text = "Learn to Spell";
        }
        // The arrays must be filled before resetPeriod searches them.
        updateTimes();
        resetPeriod();
    }

    // Update is called once per frame
    void Update()
    {
        FixClock();
        checkTimes();

        if (Input.GetMouseButton(0))
        {
            // While the button is held, the label follows the slider live.
            sliderText.text = Sliderdelay.value + " second delay";
        } 
        else if (Input.GetMouseButtonUp(0))
        {
            sliderText.text = Sliderdelay.value + " second delay";
            // lastScheduleType holds the label as it was at the end of the previous frame, so only
            // a change since then rebuilds the table.
            if (!scheduleType.text.Equals(lastScheduleType))
            {
                updateTimes();
                resetPeriod();
            }
        }
        lastScheduleType = scheduleType.text;
    }

    /// <summary>
    /// Whole minutes only; 8:02 gives 8*3600 + 2*60 = 28920.
    /// </summary>
    public int secondsAtTime(int hour, int minute)
    {
        return hour * 60 * 60 + minute * 60;
    }

    public void checkTimes()
    {
        debugText.text = index + " " + (index + 1);
        // At 19 there is no next entry, and index + 1 would run past the 20-entry arrays.
        if (index != 19)
        {
            // The slider value is truncated to whole seconds. With the entry at 8:02 (28920) and a
            // delay of 3, timeNext matches when fullTime is 28916, so the bell rings at 8:01:56.
            int timeNext = fullTime + (int) Sliderdelay.value + 1;
            int timeNextForce = fullTime + 1;
            int nextTime = secondsAtTime(currentTimesHours[index + 1], currentTimesMins[index + 1]);
            // Update runs many times in the matching whole second, so Play is called only while the
            // bell is not already sounding.
            if (toggles[index + 1].isOn && nextTime == timeNext && !sounds.isPlaying)
            {
                sounds.Play();
            }
            // The force toggle also rings exactly one second before the entry, whatever the slider
            // says.
            if (toggles[index + 1].isOn && toggleForce.isOn && nextTime == timeNextForce && !sounds.isPlaying)
            {
                sounds.Play();
            }
            // resetPeriod moves index onto this entry, so from the next frame the test watches the
            // following one.
            if (nextTime == fullTime)
            {
                resetPeriod();
            }
        }
    }

    public void FixClock()
    {
        int hour = System.DateTime.Now.Hour;
        int min = System.DateTime.Now.Minute;
        int sec = System.DateTime.Now.Second;
        fullTime = secondsAtTime(hour, min) + sec;
        // Converts to a 12-hour display: hour 0 shows 12, 12 shows 12 and 13 shows 1.
        SystemTime.text = ((hour + 11) % 12 + 1) + ":" + min.ToString("00") + ":" + sec.ToString("00");
    }

    public void resetPeriod()
    {
        // These defaults stand when fullTime is before the first entry.
        period = 0;
        index = -1;
        for (int i = 0; i < 20; i++)
        {
            // Entries must be in ascending time order; the loop keeps the last boundary already
            // reached, so before the first entry index stays -1 (the first entry is the next
            // boundary) and period stays 0.
            if (fullTime >= secondsAtTime(currentTimesHours[i], currentTimesMins[i]))
            {
                debugText.text = i.ToString();
                index = i;
                // Maps each start/end pair to one period: i = 0 gives ceil(0.5) = 1, i = 1 gives
                // ceil(1) = 1, i = 2 gives ceil(1.5) = 2.
                period = Mathf.Ceil(i/2f + .5f);
            }
        }
        // Only y changes. Period 1 puts the highlight at 2.966, period 2 at about 2.189, and
        // period 0 at about 3.743.
        highlight.transform.position = new Vector3(highlight.transform.position.x, (float) (-0.776714285714 * (period - 1) + 2.966), highlight.transform.position.z);
    }

    public void updateTimes()
    {
        // If the label matches neither branch, the arrays keep their previous values (all zero at
        // first launch), and the labels below are rewritten from them.
        if (scheduleType.text.Equals("Hybrid Schedule"))
        {
            //hybrid
            currentTimesHours[0] = 7;
            currentTimesMins[0] = 28;
            currentTimesHours[1] = 8;
            currentTimesMins[1] = 2;
            currentTimesHours[2] = 8;
            currentTimesMins[2] = 7;
            currentTimesHours[3] = 8;
            currentTimesMins[3] = 37;
            currentTimesHours[4] = 8;
            currentTimesMins[4] = 42;
            currentTimesHours[5] = 9;
            currentTimesMins[5] = 12;
            currentTimesHours[6] = 9;
            currentTimesMins[6] = 17;
            currentTimesHours[7] = 9;
            currentTimesMins[7] = 47;
            currentTimesHours[8] = 9;
            currentTimesMins[8] = 52;
            currentTimesHours[9] = 10;
            currentTimesMins[9] = 22;
            currentTimesHours[10] = 10;
            currentTimesMins[10] = 27;
            currentTimesHours[11] = 10;
            currentTimesMins[11] = 57;
            currentTimesHours[12] = 11;
            currentTimesMins[12] = 2;
            currentTimesHours[13] = 11;
            currentTimesMins[13] = 32;
            currentTimesHours[14] = 11;
            currentTimesMins[14] = 37;
            currentTimesHours[15] = 12;
            currentTimesMins[15] = 7;
            currentTimesHours[16] = 12;
            currentTimesMins[16] = 12;
            currentTimesHours[17] = 12;
            currentTimesMins[17] = 42;
            currentTimesHours[18] = 12;
            currentTimesMins[18] = 47;
            currentTimesHours[19] = 13;
            currentTimesMins[19] = 17;
        }
        else if (scheduleType.text.Equals("Full remote Schedule"))
        {
            //full remote
            currentTimesHours[0] = 9;
            currentTimesMins[0] = 30;
            currentTimesHours[1] = 10;
            currentTimesMins[1] = 00;
            currentTimesHours[2] = 10;
            currentTimesMins[2] = 05;
            currentTimesHours[3] = 10;
            currentTimesMins[3] = 35;
            currentTimesHours[4] = 10;
            currentTimesMins[4] = 40;
            currentTimesHours[5] = 11;
            currentTimesMins[5] = 10;
            currentTimesHours[6] = 11;
            currentTimesMins[6] = 15;
            currentTimesHours[7] = 11;
            currentTimesMins[7] = 45;
            currentTimesHours[8] = 11;
            currentTimesMins[8] = 50;
            currentTimesHours[9] = 12;
            currentTimesMins[9] = 20;
            currentTimesHours[10] = 12;
            currentTimesMins[10] = 25;
            currentTimesHours[11] = 12;
            currentTimesMins[11] = 55;
            currentTimesHours[12] = 13;
            currentTimesMins[12] = 00;
            currentTimesHours[13] = 13;
            currentTimesMins[13] = 30;
            currentTimesHours[14] = 13;
            currentTimesMins[14] = 35;
            currentTimesHours[15] = 14;
            currentTimesMins[15] = 05;
            currentTimesHours[16] = 14;
            currentTimesMins[16] = 10;
            currentTimesHours[17] = 14;
            currentTimesMins[17] = 40;
            // 99:99 is 362340 seconds, which fullTime (at most 86399) can never equal or pass, so
            // these two entries never ring and index stops at 17.
            currentTimesHours[18] = 99;
            currentTimesMins[18] = 99;
            currentTimesHours[19] = 99;
            currentTimesMins[19] = 99;
        }
        // Each text[k] shows entries 2k and 2k+1 as one range; (h - 1) % 12 + 1 turns 13 into 1
        // and keeps 12 as 12.
        text[0].text = ((currentTimesHours[0] - 1) % 12 + 1) + ":" + currentTimesMins[0].ToString("00") + " - " + ((currentTimesHours[1] - 1) % 12 + 1) + ":" + currentTimesMins[1].ToString("00");
        text[1].text = ((currentTimesHours[2] - 1) % 12 + 1) + ":" + currentTimesMins[2].ToString("00") + " - " + ((currentTimesHours[3] - 1) % 12 + 1) + ":" + currentTimesMins[3].ToString("00");
        text[2].text = ((currentTimesHours[4] - 1) % 12 + 1) + ":" + currentTimesMins[4].ToString("00") + " - " + ((currentTimesHours[5] - 1) % 12 + 1) + ":" + currentTimesMins[5].ToString("00");
        text[3].text = ((currentTimesHours[6] - 1) % 12 + 1) + ":" + currentTimesMins[6].ToString("00") + " - " + ((currentTimesHours[7] - 1) % 12 + 1) + ":" + currentTimesMins[7].ToString("00");
        text[4].text = ((currentTimesHours[8] - 1) % 12 + 1) + ":" + currentTimesMins[8].ToString("00") + " - " + ((currentTimesHours[9] - 1) % 12 + 1) + ":" + currentTimesMins[9].ToString("00");
        text[5].text = ((currentTimesHours[10] - 1) % 12 + 1) + ":" + currentTimesMins[10].ToString("00") + " - " + ((currentTimesHours[11] - 1) % 12 + 1) + ":" + currentTimesMins[11].ToString("00");
        text[6].text = ((currentTimesHours[12] - 1) % 12 + 1) + ":" + currentTimesMins[12].ToString("00") + " - " + ((currentTimesHours[13] - 1) % 12 + 1) + ":" + currentTimesMins[13].ToString("00");
        text[7].text = ((currentTimesHours[14] - 1) % 12 + 1) + ":" + currentTimesMins[14].ToString("00") + " - " + ((currentTimesHours[15] - 1) % 12 + 1) + ":" + currentTimesMins[15].ToString("00");
        text[8].text = ((currentTimesHours[16] - 1) % 12 + 1) + ":" + currentTimesMins[16].ToString("00") + " - " + ((currentTimesHours[17] - 1) % 12 + 1) + ":" + currentTimesMins[17].ToString("00");
        text[9].text = ((currentTimesHours[18] - 1) % 12 + 1) + ":" + currentTimesMins[18].ToString("00") + " - " + ((currentTimesHours[19] - 1) % 12 + 1) + ":" + currentTimesMins[19].ToString("00");
    }

    
}
