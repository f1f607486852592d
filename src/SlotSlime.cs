/*
 * Drives one slime slot. The object's name is parsed as the slot index into GameManager.slotSlime,
 * where 0 means empty and any other value selects the slimeType child to show. For an occupied
 * slot, timers randomly flip the slime around and show a random emotion for about two seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotSlime : MonoBehaviour
{
    public GameObject[] slimeType;
    int slotID;
    public GameObject[] emoType;

	// Use this for initialization
	void Start () {
        slotID = Int32.Parse(name);

        // Gives each slot its own interval of 4 to 14 seconds, so the slots do not emote in step.
        int rand = UnityEngine.Random.Range(4, 15);
        InvokeRepeating("PlayEmo", rand, rand);
        InvokeRepeating("RotaSlime", 3, 3);
    }

    public void PlayEmo()
    {
        int rand = UnityEngine.Random.Range(0, 3);
        // rand == 2 gives a one-in-three chance on each tick.
        if (GameManager.instance.slotSlime[slotID] != 0 && rand == 2 )
        {
            StartCoroutine(RandomEmo());
        }      
    }

    public void RotaSlime()
    {
        int rand = UnityEngine.Random.Range(0, 3);
        if (GameManager.instance.slotSlime[slotID] != 0 && rand == 2)
        {
            transform.Rotate(0, -180, 0);
        }
    }

    IEnumerator RandomEmo()
    {
        int emoTypeRand = UnityEngine.Random.Range(0, 6);
        // f climbs from 1 to 3 by frame time, which is about two seconds; emoType needs six
        // entries.
        for (float f = 1f; f < 3; f += Time.deltaTime)
        {
            emoType[emoTypeRand].SetActive(true);
            yield return null;
        }
        emoType[emoTypeRand].SetActive(false);
    }


    // Update is called once per frame
    void Update () {
		// This only activates a child; a type shown earlier stays active.
		if(GameManager.instance.slotSlime[slotID] != 0)
        {
            slimeType[GameManager.instance.slotSlime[slotID]].SetActive(true);
        }
	}
}
