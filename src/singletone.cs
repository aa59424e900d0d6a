/*
 * Holds game-wide settings and timing in one lazily created instance and measures how long the
 * game was away. Check_lasttime_GM saves the current time as seconds since a fixed reference
 * moment; Check_time_GM later reads it back and writes the gap, kept within 0 to 100000 seconds,
 * into h.script._world.Interval.
 */
using System;
using UnityEngine;

//---------------------
//data  class        //
//not Monobehavior     //
//---------------------
public class singletone
{
    private static singletone instance;

    public int lang_num;
    public int first_time;
    public int ending_complete;
    public int BGM_onoff;
    public int effect_sound_onoff;
    public int BGM_num;
    public int On_tutorial;
    public long Lastplaytime;
    public static singletone Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new singletone();
            }
            return instance;
        }
    }

    /// <summary>
    /// Private, so Instance is the only way to get the object.
    /// </summary>
    private singletone()
    {
    }

    //게임 종료시 시간 기록
    public void Check_lasttime_GM()
    {
        TimeSpan elapsedTime = System.DateTime.Now - new DateTime(2017, 1, 1, 0, 0, 0);
        Lastplaytime = (int)elapsedTime.TotalSeconds;

        SecurityPlayerPrefs.SetString("Last_playtime_GM", Lastplaytime.ToString());
        SecurityPlayerPrefs.Save();
    }

    //게임 접속시 시간 산정
    public void Check_time_GM()
    {
        TimeSpan elapsedTime = System.DateTime.Now - new DateTime(2017, 1, 1, 0, 0, 0);
        long temp = (int)elapsedTime.TotalSeconds;

        // A missing key reads as 0, meaning no earlier time was saved, and Interval becomes 0.
        Lastplaytime = Int64.Parse(SecurityPlayerPrefs.GetString("Last_playtime_GM", "0"));

        //process time over
        if (Lastplaytime.Equals(0))
        {
            h.script._world.Interval = 0;
            return;
        }
        else
        {
            // E.g. saved 1000 and now 5000 gives 4000 seconds; a gap over 100000 becomes 100000,
            // and a clock set back gives a negative gap that becomes 0.
            h.script._world.Interval = temp - Lastplaytime;
            //if-> max. over
            if (h.script._world.Interval > 100000)
                h.script._world.Interval = 100000;
            //resume or minus time.. correction logic
            if (h.script._world.Interval < 0)
                h.script._world.Interval = 0;
        }
    }
}
