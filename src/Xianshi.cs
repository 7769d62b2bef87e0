/*
 * Each frame, shows TestTime's current fuel against the stored MAX_FUEL. While fuel is below that
 * maximum, it also shows the time to the next unit, and it clears the countdown once fuel reaches
 * the maximum. Button handlers add, spend or save fuel through TestTime.instence. GoumaiBtn locks
 * the two buttons until Fafangwupin or Goumaishibai unlocks them.
 */
using UnityEngine;
using UnityEngine.UI;
public class Xianshi : MonoBehaviour {
	public static Xianshi instence;
	public Text ranliao;
	public Text ranliao2;
	public Text daojishi;
	public Text daojishi2;
	private int prevFuel;
	public Button goumaiBtn;
	public Button fanhuiBtn;
			
			// Use this for initialization
			void Start () {
		instence = this;
		// Start reads TestTime.instence, so TestTime must be initialised first.
		prevFuel = TestTime.instence.Fuel;
			}
			
			// Update is called once per frame
			void Update () {
						FuelProgressUpdate ();
			}
			
			void FuelProgressUpdate() {
		int fuelcishu = TestTime.instence.Fuel;
		if (ranliao) {

			// Reads MAX_FUEL from PlayerPrefs, which Ranliaoshangxian keeps in step with TestTime.
			ranliao.text = fuelcishu + "/" + PlayerPrefs.GetInt("MAX_FUEL").ToString();
				}
		if (ranliao2) {

			ranliao2.text = fuelcishu + "/" + PlayerPrefs.GetInt("MAX_FUEL").ToString();
				}
				if (prevFuel != fuelcishu) {
						prevFuel = fuelcishu;
				}
		if (fuelcishu >= PlayerPrefs.GetInt("MAX_FUEL")) {
			if(daojishi != null)
				daojishi.text="";
			if(daojishi2 != null)
				daojishi2.text="";
									

		} else {
			if(daojishi != null)
				daojishi.text=TestTime.instence.NextFuelLevel.Minutes+":"+TestTime.instence.NextFuelLevel.Seconds.ToString("d2");
			if(daojishi2 != null)
				daojishi2.text=TestTime.instence.NextFuelLevel.Minutes+":"+TestTime.instence.NextFuelLevel.Seconds.ToString("d2");

				}


				}
	
			public void Payranliao() {
		TestTime.instence.IncreseFuel(5);
				TestTime.instence.Saves ();
				// Besides adding 5 and saving, this notifies Btnchuanzhi.instencve.
				Btnchuanzhi.instencve.Shipinxiaoshi ();
			}
			public void Fafangwupin() {
				TestTime.instence.IncreseFuel (5);
				TestTime.instence.Saves ();
				goumaiBtn.enabled=true;
				fanhuiBtn.enabled=true;
			}
			public void Goumaishibai() {
				
				goumaiBtn.enabled=true;
				fanhuiBtn.enabled=true;
			}
			public void GoumaiBtn() {
				Debug.Log ("0");
				// Disabling the Button components blocks clicks until a result handler re-enables
				// them.
				goumaiBtn.enabled=false;
				fanhuiBtn.enabled=false;
			}
			public void Xiaohao() {
				TestTime.instence.DecreaseFuel (false);
				TestTime.instence.Saves ();
			}
	//血量上限提升
	public void Ranliaoshangxian() {
		// The raised limit is saved under the same key that the display reads.
		TestTime.instence.MAX_FUEL++;
		PlayerPrefs.SetInt ("MAX_FUEL", TestTime.instence.MAX_FUEL);
		print (PlayerPrefs.GetInt ("MAX_FUEL"));
	}
}
