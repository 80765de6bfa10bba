/*
 * Static typed wrappers over Unity PlayerPrefs and over binary files in persistentDataPath. For
 * each preference enum, the member's ToString name is the PlayerPrefs key, so renaming a member
 * loses its stored value while reordering members does not. Each LOCAL_DISK_DATA member names a
 * .bin file, optionally with an object name appended, that is written and read with
 * BinaryFormatter. Disk errors are caught and logged and come back as false or null rather than as
 * exceptions.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Stores and reads player preferences and data saved on the local disk
/// </summary>
public partial class SavedData : object {	
	/// <summary>
	/// Keys are looked up by name, not by numeric value.
	/// </summary>
	public enum INT_PREF
	{
		PREF_ENERGY_TIMESTAMP ,
		PREF_ENERGY ,
		PREF_FIRSTTIME_USER ,
		PREF_DAILYBONUS_DAY ,
		PREF_BONUSPOWER_GIFT ,
		PREF_ISMUSIC ,
		PREF_ISAUDIO,
		PREF_POWER_PRECISION ,
		PREF_POWER_SLOWTIME ,
		PREF_POWER_RELOAD ,
		PREF_POWER_TARGET ,
		PREF_USED_COINS ,
		PREF_USED_DIAMONDS ,
		PREF_USED_PRECISION ,
		PREF_USED_SLOWTIME ,
		PREF_USED_RELOAD ,
		PREF_USED_TARGET ,
		PREF_HEADSHOT_COP ,
		PREF_HEADSHOT_ROUGUE ,
		PREF_HEADSHOT_AGENT ,
		PREF_GUYS_BASHED ,
		PREF_KILLED_HOSTAGES ,
		PREF_SAVED_HOSTAGES ,
		PREF_KILLEDBY_COP ,
		PREF_KILLEDBY_ROUGUE ,
		PREF_KILLEDBY_AGENT ,
		PREF_KILLED_ENEMYTOTAL,
		PREF_LOGGED_IN,
		PREF_NORMAL_SUCCESS,
		PREF_BOSS_SUCCESS,
		PREF_THROW_OBJECT,
		PREF_NOTIFY_USER,
		PREF_DAILY_USER,
		PREF_BIRTHDAY,
		PREF_MISSIONWIN_COUNT,
		PREF_DAILY_CONSECUTIVE,
		PREF_LAUNCH_TIMESTAMP,
		PREF_LAUNCH_DATE,
		PREF_GOOGLE_PLAYSERVICES_LOGIN_CANCEL,
		PREF_FIRST_CHAR_PROMO,
		PREF_SECOND_CHAR_PROMO,
		PREF_WINCOUNT_DAIMONDBONUS,
		PREF_LANG_ID,
		PREF_HEYZAP_ADFREE,
		PREF_IOS_PREMIUM_USER
	}
	
	public enum STR_PREF
	{
		PREF_DAILY_MISSION,
		PREF_ISRATE,
		PREF_CURRENT_ADNETWORK
	}
	
	
	/// <summary>
	/// Each member becomes a file name under persistentDataPath.
	/// </summary>
	public enum LOCAL_DISK_DATA
	{
		LOCAL_TIMESTAMPS,
		LOCAL_SAVEDB,
		LOCAL_UNIQUE_QUESTION_LIST,
		LOCAL_NOTIFICATION_LIST,
		LOCAL_LEADERBOARD_MINIGAME_SCORE
	}
		
	public static void StoreData( INT_PREF prefId , int value_)
	{
		PlayerPrefs.SetInt(prefId.ToString(),value_);
		// Only this overload flushes at once; float and string values stay pending until
		// PlayerPrefs is saved again.
		PlayerPrefs.Save ();
	}
	
	public static void StoreData( FLOAT_PREF prefId , float value_)
	{
		PlayerPrefs.SetFloat(prefId.ToString(),value_);
	}
	
	public static void StoreData( STR_PREF prefId , string value_)
	{
		PlayerPrefs.SetString(prefId.ToString(),value_);
	}

	public static bool StoreData( LOCAL_DISK_DATA dataId , object o)
	{
		try
		{
			// For example, LOCAL_SAVEDB maps to <persistentDataPath>/LOCAL_SAVEDB.bin.
			// FileMode.Create truncates any existing file.
			string filepath = Application.persistentDataPath+"/"+dataId.ToString()+".bin";
			var bf = new BinaryFormatter();
			Stream file = new FileStream(filepath,FileMode.Create,FileAccess.Write,FileShare.ReadWrite);
			bf.Serialize(file,o);
			file.Close();
			return true;
		}
		catch(Exception ex)
		{
			// Any exception, in path, stream or serialization, is reported as false.
			Debug.LogError("LOCAL_DISK_DATA:"+dataId+"write Error:"+ex.ToString());
			return false;
		}
	}
	public static bool StoreData( LOCAL_DISK_DATA dataId ,string objName, object o)
	{
		try
		{
			// objName is appended directly, so LOCAL_TIMESTAMPS with "Timer" gives
			// LOCAL_TIMESTAMPSTimer.bin. This gives each object its own file under one id.
			string filepath = Application.persistentDataPath+"/"+dataId.ToString()+string.Empty+objName+".bin";
			var bf = new BinaryFormatter();
			Stream file = new FileStream(filepath,FileMode.Create,FileAccess.Write,FileShare.ReadWrite);
			bf.Serialize(file,o);
			file.Close();
			return true;
		}
		catch(Exception ex)
		{
			// This overload logs with Debug.Log, not LogError.
			Debug.Log("LOCAL_DISK_DATA:"+dataId+"write Error:"+ex.ToString());
			return false;
		}
	}
	
	public static int GetData( INT_PREF prefId  )
	{
		// A missing key returns PlayerPrefs' default: 0 here, 0f for floats and an empty string
		// for strings.
		return PlayerPrefs.GetInt(prefId.ToString());
	}
	
	public static float GetData( FLOAT_PREF prefId  )
	{
		return PlayerPrefs.GetFloat(prefId.ToString());
	}
	
	public static string GetData( STR_PREF prefId  )
	{
		return PlayerPrefs.GetString(prefId.ToString());
	}

	/// <summary>
	/// Returns null when the file is missing or cannot be deserialized, so callers must null-check
	/// before casting.
	/// </summary>
	public static object GetData( LOCAL_DISK_DATA dataId)
	{
		try
		{
			object o;
			string filepath = Application.persistentDataPath+"/"+dataId.ToString()+".bin";
			
			Stream file = new FileStream(filepath,FileMode.Open,FileAccess.Read,FileShare.Read);
			var bf = new BinaryFormatter();
			o = bf.Deserialize(file);
			file.Close();
			
			return o;
		}
		catch(Exception ex)
		{
			Debug.LogError("LOCAL_DISK_DATA:"+dataId+"read Error:"+ex.ToString());
			return null;
		}
	}
	
	public static object GetData( LOCAL_DISK_DATA dataId ,string objName)
	{
		try
		{
			object o;
			// Builds the same path as the objName overload of StoreData, so the two pair up.
			string filepath = Application.persistentDataPath+"/"+dataId.ToString()+string.Empty+objName+".bin";

			Stream file = new FileStream(filepath,FileMode.Open,FileAccess.Read,FileShare.Read);
			var bf = new BinaryFormatter();
			o = bf.Deserialize(file);
			file.Close();
			
			return o;
		}
		catch(Exception ex)
		{
			Debug.Log("LOCAL_DISK_DATA:"+dataId+"read Error:"+ex.ToString());
			return null;
		}
	}
	
	public static int GetDataWithDefaultValues( INT_PREF prefId  , int defaultValue)
	{
		// defaultValue is returned only when the key is absent, not when a stored value is zero.
		return PlayerPrefs.GetInt(prefId.ToString() , defaultValue);
	}
	
	public static float GetDataWithDefaultValues( FLOAT_PREF prefId  , float defaultValue)
	{
		return PlayerPrefs.GetFloat(prefId.ToString() , defaultValue);
	}
	
	public static string GetDataWithDefaultValues( STR_PREF prefId  , string defaultValue)
	{
		return PlayerPrefs.GetString(prefId.ToString() , defaultValue);
	}
}
