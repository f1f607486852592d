/*
 * Picks a tint from the local clock once at start. Day covers 08:00 to 16:59, evening covers 17:00
 * to 19:59 and 06:00 to 07:59, and night covers 20:00 to 05:59. The tint goes either to this
 * object's Camera background, with clear flags forced to a solid color when isCam is true, or to
 * its UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSwitch : MonoBehaviour {

    public Color day, night, evening; // ตัวแปร จาก color
    public Color m;
    public bool isCam;
    Camera camera;

    void Start() {
        if (isCam)
        {
            camera = GetComponent<Camera>();
            camera.clearFlags = CameraClearFlags.Color;
        }
		// hh is the 12-hour hour and tt is the AM/PM designator of the current culture; if tt
		// reads neither AM nor PM, no branch matches and m keeps its inspector value.
		System.DateTime dt = System.DateTime.Now; // คำสั่ง DataTime.Now 
        // ยิ่ม
        if ((dt.ToString("hh") == "08" || dt.ToString("hh") == "09" || dt.ToString("hh") == "10" || dt.ToString("hh") == "11") && dt.ToString("tt") == "AM")
        {
			m = day;
        }
        //บ่าย
        if ((dt.ToString("hh") == "12" || dt.ToString("hh") == "01" || dt.ToString("hh") == "02" || dt.ToString("hh") == "03" || dt.ToString("hh") == "04") && dt.ToString("tt") == "PM")
        {
			m = day;
        }
        //เย็น
        if ((dt.ToString("hh") == "05" || dt.ToString("hh") == "06" || dt.ToString("hh") == "07") && dt.ToString("tt") == "PM")
        {
			m = evening;
        }
        //ค่ำ
        if ((dt.ToString("hh") == "08" || dt.ToString("hh") == "09" || dt.ToString("hh") == "10" || dt.ToString("hh") == "11") && dt.ToString("tt") == "PM")
        {
			m = night;
        }
        //ตี
        if ((dt.ToString("hh") == "12" || dt.ToString("hh") == "01" || dt.ToString("hh") == "02" || dt.ToString("hh") == "03" || dt.ToString("hh") == "04" || dt.ToString("hh") == "05") && dt.ToString("tt") == "AM")
        {
			m = night;
        }
        //เช้า
        if ((dt.ToString("hh") == "06" || dt.ToString("hh") == "07") && dt.ToString("tt") == "AM") 
        {
			m = evening;
		}
        if (isCam == false)
        {
            GetComponent<Image>().color = m;
        }
        else
        {
            camera.backgroundColor = m;
        }
    }
}
