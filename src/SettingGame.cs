using UnityEngine;

public class SettingGame : MonoBehaviour {

	/// <summary>The hero the upgrade screen opens on.</summary>
	public static int typeOpenShop;
}
