/*
 * Serves localized UI text through static getters that read "lang" on every access. A language
 * change therefore shows up on the next read, with 0 or a missing key giving English and any other
 * value Russian.
 */
using UnityEngine;

public class Strings : MonoBehaviour {
	public static string loading {
		get {
			if(PlayerPrefs.GetInt("lang", 0) == 0)
				return "Loading...";
			else return "Загрузка...";
		}
	}

	public static string farm_hint_1 {
		get {
			if(PlayerPrefs.GetInt("lang", 0) == 0)
				return "Press TAB to see the current task" + System.Environment.NewLine + "Hold Shift to run";
			else return "Нажмите TAB чтобы посмотреть текущее задание" + System.Environment.NewLine + "Нажмите Shift чтобы бежать";
		}
	}

	public static string task {
		get {
			if(PlayerPrefs.GetInt("lang", 0) == 0)
			   return "Current task: ";
			else return "Задание: ";
		}
	}

	public static string hint {
		get {
			if(PlayerPrefs.GetInt("lang", 0) == 0)
				return "Hint: ";
			else return "Подсказка: ";
		}
	}

	public static string kills {
		get {
			if(PlayerPrefs.GetInt("lang", 0) == 0)
				return "Kills: ";
			else return "Убийства: ";
		}
	}
}
