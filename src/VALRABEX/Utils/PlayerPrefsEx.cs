/*
 * Wraps PlayerPrefs with typed getters and setters for int, float, string, bool and DateTime.
 * Every getter first stores its default when the key is absent, and every setter calls
 * PlayerPrefs.Save at once.
 */
using UnityEngine;
using System;
using System.Globalization;

namespace VALRABEX.Utils
{
	public class PlayerPrefsEx
	{
		/// <summary>
		/// Writing the default for an absent key makes later HasKey checks true and persists that
		/// default.
		/// </summary>
		public static int GetInt(string _name, int _defaultValue = 0)
		{
			if(!PlayerPrefs.HasKey(_name))
			{
				SetInt(_name, _defaultValue);
			}
			// Formatting with "{0}" yields the same key string as _name.
			return PlayerPrefs.GetInt(string.Format("{0}", _name), _defaultValue);
		}

		public static void SetInt(string _name, int _value)
		{
			PlayerPrefs.SetInt(string.Format("{0}", _name), _value);
			PlayerPrefs.Save();
		}

		public static float GetFloat(string _name, float _defaultValue = 0.0f)
		{
			if(!PlayerPrefs.HasKey(_name))
			{
				SetFloat(_name, _defaultValue);
			}
			return PlayerPrefs.GetFloat(string.Format("{0}", _name), _defaultValue);
		}

		public static void SetFloat(string _name, float _value)
		{
			PlayerPrefs.SetFloat(string.Format("{0}", _name), _value);
			PlayerPrefs.Save();
		}

		public static string GetString(string _name, string _defaultValue = "")
		{
			if(!PlayerPrefs.HasKey(_name))
			{
				SetString(_name, _defaultValue);
			}
			return PlayerPrefs.GetString(string.Format("{0}", _name), _defaultValue);
		}

		public static void SetString(string _name, string _value)
		{
			PlayerPrefs.SetString(string.Format("{0}", _name), _value);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Stored as 1 or 0; any other stored integer reads as false.
		/// </summary>
		public static bool GetBool(string _name, bool _defaultValue = false)
		{
			if(!PlayerPrefs.HasKey(_name))
			{
				SetBool(_name, _defaultValue);
			}
			return PlayerPrefs.GetInt(string.Format("{0}", _name), _defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string _name, bool _value)
		{
			PlayerPrefs.SetInt(string.Format("{0}", _name), _value ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static DateTime GetDateTime(string _name, DateTime _defaultValue)
		{			
			// The round trip uses the invariant culture both ways, so a change of the device's
			// language or region between them does not change the date.
			return DateTime.Parse(GetString(_name, _defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Uses the invariant format that GetDateTime parses, matching how GameManager stores its
		/// time.
		/// </summary>
		public static void SetDateTime(string _name, DateTime _value)
		{
			SetString(_name, _value.ToString(CultureInfo.InvariantCulture));
		}
	}

}
