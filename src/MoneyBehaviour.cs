/*
 * Counts a money label toward a target: ChangeTo either sets the value at once or lets Update step
 * it at twice the gap per second, about half a second.
 */
using UnityEngine;

public class MoneyBehaviour : MonoBehaviour {

	public UILabel moneyLabel;

	private int showMoney;

	private int realMoney;

	private int speed;

	private bool run;

	void Start () {
	
	}
	
	void Update () {
		if (run) {
			// With a gap of 100 at 60 fps, change is (int)3.33 = 3; the clamp keeps at least 1 so
			// small gaps still finish.
			int change = (int)(speed * Time.deltaTime);
			change = Mathf.Clamp(change, 1, 10000);

			if (showMoney < realMoney) {
				showMoney += change;
				if (showMoney >= realMoney) {
					showMoney = realMoney;
					run = false;
				}
			} else if (showMoney > realMoney) {
				showMoney -= change;
				if (showMoney <= realMoney) {
					showMoney = realMoney;
					run = false;
				}
			}

			SetMoneyValue(showMoney);
		}
	}

	public void ChangeTo(int money, bool direct) {
		if (direct) {
			realMoney = money;
			showMoney = money;
			run = false;
			speed = 0;
			SetMoneyValue(money);
		} else {
			realMoney = money;
			speed = Mathf.Abs(realMoney - showMoney) * 2;
			run = true;
		}
	}

	private void SetMoneyValue(int value) {
		moneyLabel.text = "" + string.Format("{0:N0}", value);
	}
}
