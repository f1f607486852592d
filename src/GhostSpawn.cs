/*
 * Chooses a ghost spawn interval from the local hour, then spawns on that interval. A spawner
 * instantiates only when its spawnWayPoint matches GameManager.spawnWay, which GhostMove flips
 * after each ghost, so spawners with opposite settings take turns.
 */
using System;
using UnityEngine;

public class GhostSpawn : MonoBehaviour
{
    public GameObject Ghost;
    public float SpawnRate;
    public bool spawnWayPoint;

    private void Start()
    {
        DateTime CurTime = DateTime.Now;

        // "hh" is the 12-hour clock, so "06" matches both 6 AM and 6 PM, and later blocks
        // overwrite earlier ones. The net result is 180 s from 6:00 AM to 6:59 PM and 90 s from
        // 7:00 PM to 5:59 AM; the fourth block overrides the second for the AM hours from 12 to 5.
        if (CurTime.ToString("hh") == "06" || CurTime.ToString("hh") == "07" || CurTime.ToString("hh") == "08" || CurTime.ToString("hh") == "09" ||
            CurTime.ToString("hh") == "10" || (CurTime.ToString("hh") == "11" && CurTime.ToString("tt") == "AM"))
        {
            SpawnRate = 180;
        }
        if (CurTime.ToString("hh") == "12" || CurTime.ToString("hh") == "01" || CurTime.ToString("hh") == "02" || CurTime.ToString("hh") == "03" ||
            CurTime.ToString("hh") == "04" || CurTime.ToString("hh") == "05" || (CurTime.ToString("hh") == "06" && CurTime.ToString("tt") =="PM"))
        {
            SpawnRate = 180;
        }
        if ((CurTime.ToString("hh") == "07" || CurTime.ToString("hh") == "08" || CurTime.ToString("hh") == "09" || CurTime.ToString("hh") == "10" ||
            CurTime.ToString("hh") == "11") && CurTime.ToString("tt") == "PM")
        {
            SpawnRate = 90;
        }
        if ((CurTime.ToString("hh") == "12" || CurTime.ToString("hh") == "01" || CurTime.ToString("hh") == "02" || CurTime.ToString("hh") == "03" ||
            CurTime.ToString("hh") == "04" || CurTime.ToString("hh") == "05") && CurTime.ToString("tt") == "AM")
        {
            SpawnRate = 90;
        }

        // The first spawn comes after one interval. The interval is fixed once at Start and does
        // not follow the clock later.
        InvokeRepeating("RandSpawn", SpawnRate, SpawnRate);
    }

    void RandSpawn()
    {
        if (GameManager.instance.spawnWay && spawnWayPoint)
        {
            Instantiate(Ghost);
        }
        else if (GameManager.instance.spawnWay == false && spawnWayPoint == false)
        {
            Instantiate(Ghost);
        }
    }
}
