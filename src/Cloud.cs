/*
 * Gives a cloud a random whole-number scale from 1 to 5 per axis, slides it along x at speed per
 * second, and destroys it once it passes x = ±5.5.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

    public float speed;

	void Start () {
        transform.localScale = new Vector3(Random.Range(1, 6), Random.Range(1, 6));
	}
	void Update () {
        transform.Translate(speed * Time.deltaTime, 0, 0);
        if (transform.position.x <= -5.5 || transform.position.x >= 5.5)
        {
            Destroy(gameObject); //clear ช่อง
        }
    }
}
