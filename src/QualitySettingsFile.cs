/*
 * Keeps the quality level in PlayerPrefs through QualitySettingsParam, whose setter raises
 * OnQualityChanged. QualityAutoSetter applies the saved value on start and on each change. When
 * the value is negative, it chooses a level from memory, core count and the number of levels.
 * QualityDropdown lists one localized option per quality level and stores the picked index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QualityAutoSetter : MonoBehaviour
{
	void Start()
	{
		QualitySettingsParam.OnQualityChanged += OnQualityChanged;
		OnQualityChanged(QualitySettingsParam.SavedQualitySetting);
	}

	void OnDestroy()
	{
		QualitySettingsParam.OnQualityChanged -= OnQualityChanged;
	}

	/// <summary>
	/// Negative means automatic, which is the stored default of -1. Any other value is applied,
	/// capped at the last level.
	/// </summary>
	void OnQualityChanged(int index)
	{
		// E.g. 7 with four levels becomes 3, and -5 becomes -1.
		index = Mathf.Clamp(index, -1, QualitySettings.names.Length - 1);
		if (index >= 0)
		{
			QualitySettings.SetQualityLevel(index);
		}
		else
		{
			AutoSet();
		}
	}

	void AutoSet()
	{
		// E.g. with four levels, 8000 MB and 4 cores give level 2; on iOS the next step then
		// overrides this to the highest level.
		if (SystemInfo.systemMemorySize < 1000 || QualitySettings.names.Length == 1)
			QualitySettings.SetQualityLevel(0);
		else if (SystemInfo.processorCount < 4 || QualitySettings.names.Length == 2)
			QualitySettings.SetQualityLevel(1);
		else if (SystemInfo.processorCount < 6 || QualitySettings.names.Length == 3)
			QualitySettings.SetQualityLevel(2);
		else
			QualitySettings.SetQualityLevel(3);

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
		}

		// Saving raises the event again with the chosen non-negative level, which is applied
		// directly. Later starts therefore skip the automatic choice.
		QualitySettingsParam.SavedQualitySetting = QualitySettings.GetQualityLevel();
	}
}

public class QualityDropdown : MonoBehaviour
{
	void Start()
	{
		Dropdown dd = GetComponent<Dropdown>();
		foreach (var name in QualitySettings.names)
		{
			dd.options.Add(new Dropdown.OptionData(XLocalization.Get(name + "Quality")));
		}
		dd.value = QualitySettingsParam.SavedQualitySetting;
		dd.RefreshShownValue();
	}

	public void ChangeValue(int id)
	{
		QualitySettingsParam.SavedQualitySetting = id;
	}
}

public class QualitySettingsParam
{
	const string savedParamName = "QualitySettings";

	static int _savedQualitySetting = -1;
	public static int SavedQualitySetting
	{
		set
		{
			PlayerPrefs.SetInt(savedParamName, value);
			_savedQualitySetting = value;
			if (OnQualityChanged != null)
				OnQualityChanged(value);
		}
		get
		{
			// A negative cache counts as unread, so a stored -1 is read from PlayerPrefs again on
			// every get.
			if (_savedQualitySetting < 0)
				_savedQualitySetting = PlayerPrefs.GetInt(savedParamName, -1);
			return _savedQualitySetting;
		}
	}

	public static event Action<int> OnQualityChanged;
}
