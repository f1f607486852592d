/*
 * Rotates this object about z once at start, using the same local-clock hour bands as ColorSwitch:
 * 0 degrees from 08:00 to 16:59, -15 from 17:00 to 19:59, 185 from 20:00 to 23:59, 175 from 00:00
 * to 05:59 and 15 from 06:00 to 07:59.
 */
using UnityEngine;

public class CycleBG : MonoBehaviour {

    public Vector3 rotation;
	void Start () {
        // Each branch compares the 12-hour hh text with the culture's tt designator; when tt reads
        // neither AM nor PM, nothing matches and the inspector-set rotation is applied unchanged.
        System.DateTime CurrentTimeCal = System.DateTime.Now;
        //ยิ่ม
        if ((CurrentTimeCal.ToString("hh") == "08" || CurrentTimeCal.ToString("hh") == "09" || CurrentTimeCal.ToString("hh") == "10" || CurrentTimeCal.ToString("hh") == "11") && CurrentTimeCal.ToString("tt") == "AM")
        {
            rotation = new Vector3(0, 0, 0);
        }
        //บ่าย
        if ((CurrentTimeCal.ToString("hh") == "12" || CurrentTimeCal.ToString("hh") == "01" || CurrentTimeCal.ToString("hh") == "02" || CurrentTimeCal.ToString("hh") == "03" || CurrentTimeCal.ToString("hh") == "04") && CurrentTimeCal.ToString("tt") == "PM")
        {
            rotation = new Vector3(0, 0, 0);
        }
        //เย็น
        if ((CurrentTimeCal.ToString("hh") == "05" || CurrentTimeCal.ToString("hh") == "06" || CurrentTimeCal.ToString("hh") == "07") && CurrentTimeCal.ToString("tt") == "PM")
        {
            rotation = new Vector3(0, 0, -15);
        }
        //ค่ำ
        if ((CurrentTimeCal.ToString("hh") == "08" || CurrentTimeCal.ToString("hh") == "09" || CurrentTimeCal.ToString("hh") == "10" || CurrentTimeCal.ToString("hh") == "11") && CurrentTimeCal.ToString("tt") == "PM")
        {
            rotation = new Vector3(0, 0, 185);
        }
        //ตี
        if ((CurrentTimeCal.ToString("hh") == "12" || CurrentTimeCal.ToString("hh") == "01" || CurrentTimeCal.ToString("hh") == "02" || CurrentTimeCal.ToString("hh") == "03" || CurrentTimeCal.ToString("hh") == "04" || CurrentTimeCal.ToString("hh") == "05") && CurrentTimeCal.ToString("tt") == "AM")
        {
            rotation = new Vector3(0, 0, 175);
        }
        //เช้า
        if ((CurrentTimeCal.ToString("hh") == "06" || CurrentTimeCal.ToString("hh") == "07") && CurrentTimeCal.ToString("tt") == "AM")
        {
            rotation = new Vector3(0, 0, 15);
        }
        // eulerAngles replaces the whole rotation, so x and y come out as 0 in every band.
        transform.eulerAngles = rotation;
    }
}
